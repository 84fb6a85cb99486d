/*
 * Returns the files attached to one alto impacto record, projected into DTOs by a selector
 * supplied by the caller.
 */
using DAL;
using Entities;
using Entities.DTO;
using System;
using System.Collections.Generic;

namespace BL
{
    public class ArchivosAltoImpacto
    {
        /// <summary>
        /// Matching is on CodigoAltoImpacto, so id is the code of the parent record, not of a file.
        /// </summary>
        public List<ArchivoAltoImpactoDTO> ObtenerMultiplesPorID(int id, System.Linq.Expressions.Expression<Func<ArchivoAltoImpacto, ArchivoAltoImpactoDTO>> select)
        {
            List<ArchivoAltoImpactoDTO> list = new List<ArchivoAltoImpactoDTO>();
            using (var repositoryAlt = new Repository<ArchivoAltoImpacto>())
            {
                list = repositoryAlt.Filter<ArchivoAltoImpactoDTO>(x => x.CodigoAltoImpacto == id, select);
            }

            return list;
        }

    }
}
