/*
 * Reads states and the municipalities of one state, each call opening and disposing its own
 * Repository and projecting entities to DTOs with a caller-supplied selector, so only the returned
 * list outlives the repository.
 */
using System;
using System.Collections.Generic;
using DAL;
using Entities.DTO;
using Entities;
using System.Linq.Expressions;

namespace BL
{
    public class Estados
    {
        public List<EstadoDTO> FilterEstado(Expression<Func<Estado, EstadoDTO>> select)
        {
            var db = new List<EstadoDTO>();
            using (Repository<Estado> repository = new Repository<Estado>())
            {
               db= repository.Filter(select);
            }
            return db;
        }

        public List<MunicipioDTO> FilterMunicipio(byte idEstado, Expression<Func<Municipio, MunicipioDTO>> select)
        {
            var db = new List<MunicipioDTO>();
            using (Repository<Municipio> repository = new Repository<Municipio>())
            {
                // Only rows whose CodigoEstado equals idEstado are projected.
                db = repository.Filter<MunicipioDTO>(x => x.CodigoEstado == idEstado, select);
            }
            return db;
        }
    }
}
