/*
 * Lists, reads and saves Cargo catalogue entries, each call opening and disposing its own
 * repository and projecting through a caller-supplied expression.
 */
namespace BL
{
    using DAL;
    using Entities;
    using Entities.DTO;
    using Exceptions;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Web;

    public class Cargos
    {
        public List<CargoDTO> Filter(Expression<Func<Cargo, CargoDTO>> select)
        {
            List<CargoDTO> itemList = new List<CargoDTO>();

            using (Repository<Cargo> repository = new Repository<Cargo>())
            {
                itemList = repository.Filter(select);
            }

            return itemList;
        }

        public CargoDTO ObtenerPorID(Int16 id, Expression<Func<Cargo, CargoDTO>> select)
        {
            CargoDTO item = new CargoDTO();

            using (Repository<Cargo> repository = new Repository<Cargo>())
            {
                // The pre-allocated CargoDTO is discarded and replaced by whatever Retrieve
                // returns for the matching Codigo.
                item = repository.Retrieve(x => x.Codigo == id, select);
            }

            return item;
        }

        public void Guardar(CargoDTO item)
        {

            // Only an empty Descripcion raises CargoException; a null Descripcion or Nombre throws
            // NullReferenceException here or when it is uppercased below.
            if (item.Descripcion.Length == 0)
                throw new CargoException("Proporcione la descripción");
            using (Repository<Cargo> repository = new Repository<Cargo>())
            {

                // This is an upsert keyed on Codigo: an unknown code creates a new Cargo, and a
                // known one is overwritten.
                Cargo itemEntity = repository.Retrieve(x => x.Codigo == item.Codigo);

                bool isNew = itemEntity == null;
                if (isNew)
                {
                    itemEntity = new Cargo();
                }

                // Names and descriptions are stored uppercase, so "jefe" is saved as "JEFE".
                itemEntity.Nombre = item.Nombre.ToUpper();

                itemEntity.Descripcion = item.Descripcion.ToUpper();


                if (isNew)
                {
                    repository.Create(itemEntity);
                }
                else
                {

                    // The stored row is located again by Codigo for the update.
                    repository.Update(itemEntity, x => x.First(y => y.Codigo == itemEntity.Codigo));
                }
            }

        }
    }
}
