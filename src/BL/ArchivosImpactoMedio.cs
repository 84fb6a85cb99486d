/*
 * Returns the files attached to one impacto medio record, projected into DTOs by a selector
 * supplied by the caller.
 */
using DAL;
using Entities;
using Entities.DTO;
using System;
using System.Collections.Generic;

namespace BL
{
    public class ArchivosImpactoMedio
    {
        /// <summary>
        /// Matching is on CodigoImpactoMedio, so id is the code of the parent record, not of a
        /// file.
        /// </summary>
        public List<ArchivoImpactoMedioDTO> ObtenerMultiplesPorID(int id, System.Linq.Expressions.Expression<Func<ArchivoImpactoMedio, ArchivoImpactoMedioDTO>> select)
        {
            List<ArchivoImpactoMedioDTO> list = new List<ArchivoImpactoMedioDTO>();
            using (var repositoryImp = new Repository<ArchivoImpactoMedio>())
            {
                list = repositoryImp.Filter<ArchivoImpactoMedioDTO>(x => x.CodigoImpactoMedio == id, select);
            }

            return list;
        }

    }
}
