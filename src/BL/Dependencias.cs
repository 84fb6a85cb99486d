/*
 * Catalogue operations for Dependencia and its DependenciaUMR designation. Dependencies can be
 * looked up by Codigo, titular user, link user or Secretaria, and DependenciaUMR rows by
 * dependency or by their own Codigo, each projected through a caller expression.
 * Guardar(DependenciaDTO) upserts a dependency and stores its text uppercase.
 * Guardar(DependenciaUMRDTO) keeps a single DependenciaUMR row fixed at Codigo 1, so choosing a
 * new UMAR dependency replaces the previous one.
 */
namespace BL
{
    using System;
    using System.Collections.Generic;
    using System.Security.Cryptography;
    using System.Linq;
    using DAL;
    using Entities;
    using Entities.DTO;
    using System.Linq.Expressions;
    using Exceptions;

    public class Dependencias
    {
        public List<DependenciaDTO> Filter(Expression<Func<Dependencia, DependenciaDTO>> select)
        {
            List<DependenciaDTO> itemList = new List<DependenciaDTO>();

            using (Repository<Dependencia> repository = new Repository<Dependencia>())
            {
                itemList = repository.Filter(select);
            }

            return itemList;
        }

        public void Guardar(DependenciaDTO item)
        {
            // Only an empty Descripcion raises DependenciaException; a null Descripcion or Nombre
            // throws NullReferenceException instead.
            if (item.Descripcion.Length == 0)
                throw new DependenciaException("Proporcione la descripción");
            using (Repository<Dependencia> repository = new Repository<Dependencia>())
            {

                // This is an upsert keyed on Codigo: an unknown code creates a Dependencia, and a
                // known one is overwritten.
                Dependencia itemEntity = repository.Retrieve(x => x.Codigo == item.Codigo);

                bool isNew = itemEntity == null;
                if (isNew)
                {
                    itemEntity = new Dependencia();
                }

                // Name and description are uppercased, while the Secretaria, link-user and titular
                // codes are copied exactly as given.
                itemEntity.Nombre = item.Nombre.ToUpper();
                itemEntity.CodigoSecretaria = item.CodigoSecretaria;
                itemEntity.Descripcion = item.Descripcion.ToUpper();
                itemEntity.CodigoUsuarioEnlace = item.CodigoUsuarioEnlace;
                itemEntity.CodigoUsuarioTitular = item.CodigoUsuarioTitular;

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

        public DependenciaDTO ObtenerPorID(Int16 id, Expression<Func<Dependencia, DependenciaDTO>> select)
        {
            DependenciaDTO item = new DependenciaDTO();
            using (Repository<Dependencia> repository = new Repository<Dependencia>())
            {
                item = repository.Retrieve(x => x.Codigo == id, select);
            }
            return item;
        }

        /// <summary>
        /// The id here is a Usuario code, not a Dependencia code; the method returns the
        /// Dependencia whose titular is that user.
        /// </summary>
        public DependenciaDTO dependenciatitular(Int16 id, Expression<Func<Dependencia, DependenciaDTO>> select)
        {
            DependenciaDTO item = new DependenciaDTO();
            using (Repository<Dependencia> repository = new Repository<Dependencia>())
            {
                item = repository.Retrieve(x => x.CodigoUsuarioTitular == id, select);
            }
            return item;
        }   
        
        /// <summary>
        /// The id here is a Usuario code; the method returns the Dependencia whose link user is
        /// that user.
        /// </summary>
        public DependenciaDTO dependenciaenlace(Int16 id, Expression<Func<Dependencia, DependenciaDTO>> select)
        {
            DependenciaDTO item = new DependenciaDTO();
            using (Repository<Dependencia> repository = new Repository<Dependencia>())
            {
                item = repository.Retrieve(x => x.CodigoUsuarioEnlace == id, select);
            }
            return item;
        }

        /// <summary>
        /// The id is a Dependencia code; the result is that dependency's DependenciaUMR row, or
        /// whatever Retrieve gives when it has none.
        /// </summary>
        public DependenciaUMRDTO dependenciaumr(Int16 id, Expression<Func<DependenciaUMR, DependenciaUMRDTO>> select)
        {
            DependenciaUMRDTO item = new DependenciaUMRDTO();
            using (Repository<DependenciaUMR> repository = new Repository<DependenciaUMR>())
            {
                item = repository.Retrieve(x => x.CodigoDependencia == id, select);
            }
            return item;
        }

        /// <summary>
        /// This overload of ObtenerPorID is picked by the DependenciaUMR select type, and its id is
        /// the DependenciaUMR row's own Codigo.
        /// </summary>
        public DependenciaUMRDTO ObtenerPorID(Int16 id, Expression<Func<DependenciaUMR, DependenciaUMRDTO>> select)
        {
            DependenciaUMRDTO item = new DependenciaUMRDTO();
            using (Repository<DependenciaUMR> repository = new Repository<DependenciaUMR>())
            {
                item = repository.Retrieve(x => x.Codigo == id, select);
            }
            return item;
        }

        public List<DependenciaDTO> ObtenerPorSecretaria(Int16 id, Expression<Func<Dependencia, DependenciaDTO>> select)
        {
            List<DependenciaDTO> item = new List<DependenciaDTO>();
            using (Repository<Dependencia> repository = new Repository<Dependencia>())
            {
                // Returns all dependencies that belong to the given Secretaria.
                item = repository.Filter(x => x.CodigoSecretaria == id, select);
            }
            return item;
        }

        public void Guardar(DependenciaUMRDTO item)
        {
            // A CodigoDependencia of 0 is treated as "no dependency selected".
            if (item.CodigoDependencia == 0)
                throw new DependenciaException("Seleccione una dependencia");
            using (Repository<DependenciaUMR> repository = new Repository<DependenciaUMR>())
            {

                // The lookup always uses Codigo 1, so at most one DependenciaUMR row is kept, and
                // saving replaces which dependency it points to.
                DependenciaUMR itemEntity = repository.Retrieve(x => x.Codigo == 1);

                bool isNew = itemEntity == null;
                if (isNew)
                {
                    itemEntity = new DependenciaUMR();
                   
                }

                // The key is forced to 1 on create as well, so a new row lands on the same
                // singleton code.
                itemEntity.Codigo = 1;
                itemEntity.CodigoDependencia = item.CodigoDependencia;    

                if (isNew)
                {
                    repository.Create(itemEntity);
                }
                else
                {

                    // The update finds the row by the fixed Codigo 1 set above.
                    repository.Update(itemEntity, x => x.First(y => y.Codigo == itemEntity.Codigo));
                }
            }
        }
    }
}
