/*
 * Read-only queries over the file rows of anteproyectos. Each method projects entities into DTOs
 * through a selector supplied by the caller and disposes its repository before returning.
 */
using DAL;
using Entities;
using Entities.DTO;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace BL
{
    public class ArchivoAnteproyectos
    {
        /// <summary>
        /// Returns every file row of every anteproyecto, with no filter.
        /// </summary>
        public List<ArchivoAnteproyectoDTO> Filter(Expression<Func<ArchivoAnteproyecto, ArchivoAnteproyectoDTO>> select)
        {
            List<ArchivoAnteproyectoDTO> list = new List<ArchivoAnteproyectoDTO>();
            using (var repositoryAnte = new Repository<ArchivoAnteproyecto>())
            {
                list = repositoryAnte.Filter<ArchivoAnteproyectoDTO>(select);
            }

            return list;
        }

        /// <summary>
        /// Returns all files whose CodigoAnteproyecto equals id.
        /// </summary>
        public List<ArchivoAnteproyectoDTO> ObtenerMultiplesPorID(int id, Expression<Func<ArchivoAnteproyecto, ArchivoAnteproyectoDTO>> select)
        {
            List<ArchivoAnteproyectoDTO> list = new List<ArchivoAnteproyectoDTO>();
            using (var repositoryAnte = new Repository<ArchivoAnteproyecto>())
            {
                list = repositoryAnte.Filter<ArchivoAnteproyectoDTO>(x => x.CodigoAnteproyecto == id, select);
            }

            return list;
        }

        /// <summary>
        /// The id is compared with CodigoAnteproyecto, not with the file's own Codigo, so this
        /// yields a single file of that anteproyecto, as chosen by Retrieve.
        /// </summary>
        public ArchivoAnteproyectoDTO ObtenerPorID(short id, System.Linq.Expressions.Expression<Func<ArchivoAnteproyecto, ArchivoAnteproyectoDTO>> select)
        {
            ArchivoAnteproyectoDTO item = new ArchivoAnteproyectoDTO();
            using (var repositoryAnte = new Repository<ArchivoAnteproyecto>())
            {
                item = repositoryAnte.Retrieve(x => x.CodigoAnteproyecto == id, select);
            }

            return item;
        }
    }
}
