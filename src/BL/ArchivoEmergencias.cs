/*
 * Returns the files attached to one emergencia, projected into DTOs by a selector supplied by the
 * caller.
 */
using DAL;
using Entities;
using Entities.DTO;
using System;
using System.Collections.Generic;

namespace BL
{
    public class ArchivoEmergencias
    {
        /// <summary>
        /// Matching is on CodigEmergencia, so id is the code of the parent emergencia, not of a
        /// file.
        /// </summary>
        public List<ArchivoEmergenciaDTO> ObtenerMultiplesPorID(int id, System.Linq.Expressions.Expression<Func<ArchivoEmergencia, ArchivoEmergenciaDTO>> select)
        {
            List<ArchivoEmergenciaDTO> list = new List<ArchivoEmergenciaDTO>();
            using (var repositoryAnte = new Repository<ArchivoEmergencia>())
            {
                list = repositoryAnte.Filter<ArchivoEmergenciaDTO>(x => x.CodigoEmergencia == id, select);
            }

            return list;
        }

    }
}
