/*
 * Lists, reads and saves Secretaria records through the generic repository, turning entities into
 * SecretariaDTO through expressions the caller supplies. Guardar upserts by Codigo and stores the
 * name and description in upper case.
 */
using Entities;
using Entities.DTO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BL
{
    public class Secretarias
    {
        //Metodo para listar Secretarias
        public List<SecretariaDTO> Filter(System.Linq.Expressions.Expression<Func<Secretaria, SecretariaDTO>> select)
        {
            List<SecretariaDTO> items = new List<SecretariaDTO>();
            using (DAL.Repository<Entities.Secretaria> db = new DAL.Repository<Entities.Secretaria>())
            {
                items = db.Filter(select);
            }
            return items;
        }

        //Método para obtener Secretaria por codigo
        public SecretariaDTO ObtenerPorID(short id, System.Linq.Expressions.Expression<Func<Secretaria, SecretariaDTO>> select)
        {
            SecretariaDTO item = new SecretariaDTO();
            using (DAL.Repository<Entities.Secretaria> db = new DAL.Repository<Entities.Secretaria>())
            {
                item = db.Retrieve(x => x.Codigo == id, select);
            };
            return item;
        }

        //Método para guardar Secretarias
        public void Guardar(SecretariaDTO item)
        {
            // An empty Descripcion is rejected before any database access; Nombre has no such
            // check here.
            if(item.Descripcion.Length == 0)    { throw new Exceptions.SecretariaException("Proporcione la descripción"); }

            using (DAL.Repository<Entities.Secretaria> db = new DAL.Repository<Entities.Secretaria>())
            {
                // Any Codigo with no matching row leads to creating a new Secretaria instead of
                // failing.
                var itemSave = db.Retrieve(x => x.Codigo == item.Codigo);
                bool esNuevo = itemSave == null;

                if (esNuevo)
                {
                    itemSave = new Entities.Secretaria();
                }

                // ToUpper uses the current culture, so for example "secretaría" is stored as
                // "SECRETARÍA".
                itemSave.Nombre = item.Nombre.ToUpper();
                itemSave.Descripcion = item.Descripcion.ToUpper();

                if (esNuevo)   // if the object is new
                {
                    db.Create(itemSave);
                }
                else                    // if object already exists
                {
                    db.Update(itemSave, x => x.First(y => y.Codigo == itemSave.Codigo));
                }
            }
        }
    }
}
