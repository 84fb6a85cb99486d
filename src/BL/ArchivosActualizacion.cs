/*
 * Returns the files attached to one actualización, projected into DTOs by a selector supplied by
 * the caller.
 */
using DAL;
using Entities;
using Entities.DTO;
using System;
using System.Collections.Generic;

namespace BL
{
    public class ArchivosActualizacion
    {
        /// <summary>
        /// Matching is on CodigoActualizacion, so id is the code of the parent actualización, not
        /// of a file.
        /// </summary>
        public List<ArchivoActualizacionDTO> ObtenerMultiplesPorID(int id, System.Linq.Expressions.Expression<Func<ArchivoActualizacion, ArchivoActualizacionDTO>> select)
        {
            List<ArchivoActualizacionDTO> list = new List<ArchivoActualizacionDTO>();
            using (var repositoryActu = new Repository<ArchivoActualizacion>())
            {
                list = repositoryActu.Filter<ArchivoActualizacionDTO>(x => x.CodigoActualizacion == id, select);
            }

            return list;
        }

    }
}
