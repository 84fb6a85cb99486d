/*
 * Returns every ArmadoPreguntaCuestionario row projected through the caller's select expression,
 * with no filter, using a repository that is opened and disposed within the call.
 */
namespace BL
{
    using DAL;
    using Entities;
    using Entities.DTO;
    using Exceptions;
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;

    public class Cuestionarios
    {
        public List<CuestionarioDTO> ObtenerCuestionario(
            Expression<Func<ArmadoPreguntaCuestionario, CuestionarioDTO>> select)
        {
            List<CuestionarioDTO> item = new List<CuestionarioDTO>();

            using (Repository<ArmadoPreguntaCuestionario> repository = new Repository<ArmadoPreguntaCuestionario>())
            {
                item = repository.Filter(select);
            }

            return item;
        }
    }
}
