/*
 * Read-only queries over the file rows of exenciones. Each method projects entities into DTOs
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
    public class ArchivosExenciones
    {
        /// <summary>
        /// Returns every exención file row, with no filter.
        /// </summary>
        public List<ArchivoExencionDTO> Filter(Expression<Func<ArchivoExencion, ArchivoExencionDTO>> select)
        {
            List<ArchivoExencionDTO> list = new List<ArchivoExencionDTO>();
            using (var repositoryArch = new Repository<ArchivoExencion>())
            {
                list = repositoryArch.Filter<ArchivoExencionDTO>(select);
            }

            return list;
        }

        /// <summary>
        /// Returns the files whose CodigoExencion equals id, that is, the files of one parent
        /// exención.
        /// </summary>
        public List<ArchivoExencionDTO> ObtenerMultiplesPorID(int id, Expression<Func<ArchivoExencion, ArchivoExencionDTO>> select)
        {
            List<ArchivoExencionDTO> list = new List<ArchivoExencionDTO>();
            using (var repositoryArch = new Repository<ArchivoExencion>())
            {
                list = repositoryArch.Filter<ArchivoExencionDTO>(x => x.CodigoExencion == id, select);
            }

            return list;
        }

    }
}
