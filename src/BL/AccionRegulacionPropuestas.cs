/*
 * Reads and writes AccionRegulacionPropuesta rows through the generic Repository, and each method
 * opens and disposes its own repository. The three filter methods share one pattern: they match
 * CodigoAir and Tipotramite, plus one questionnaire column each, against CodigoCuestionario, and
 * project rows with the caller's expression. DropTablas deletes by primary key, and Guardar
 * upserts a list of DTOs field by field.
 */
using DAL;
using Entities;
using Entities.DTO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BL
{
    public class AccionRegulacionPropuestas
    {


        /// <summary>
        /// Matches on the alto impacto questionnaire column; the returned list is whatever Filter
        /// yields, since the empty list created first is overwritten.
        /// </summary>
        public List<AccionRegulacionPropuestaDTO> FilterAltoImpacto(short id, short Tipotramite, short CodigoCuestionario, System.Linq.Expressions.Expression<Func<AccionRegulacionPropuesta, AccionRegulacionPropuestaDTO>> select)
        {
            var result = new List<AccionRegulacionPropuestaDTO>();
            using (Repository<AccionRegulacionPropuesta> rep = new Repository<AccionRegulacionPropuesta>())
            {
                result = rep.Filter<AccionRegulacionPropuestaDTO>(x => x.CodigoAir == id && x.CodigoCuestionarioAltoimpacto == CodigoCuestionario && x.Tipotramite == Tipotramite, select);
            }
            return result;
        }
        /// <summary>
        /// Matches on the moderado impacto column instead; for example, id 5, Tipotramite 2 and
        /// CodigoCuestionario 3 return rows with CodigoAir 5, Tipotramite 2 and
        /// CodigoCuestionarioModeradoImpacto 3.
        /// </summary>
        public List<AccionRegulacionPropuestaDTO> FilterModeradoImpacto(short id, short Tipotramite, short CodigoCuestionario, System.Linq.Expressions.Expression<Func<AccionRegulacionPropuesta, AccionRegulacionPropuestaDTO>> select)
        {
            var result = new List<AccionRegulacionPropuestaDTO>();
            using (Repository<AccionRegulacionPropuesta> rep = new Repository<AccionRegulacionPropuesta>())
            {
                result = rep.Filter<AccionRegulacionPropuestaDTO>(x => x.CodigoAir == id && x.CodigoCuestionarioModeradoImpacto == CodigoCuestionario && x.Tipotramite == Tipotramite, select);
            }
            return result;
        }

        /// <summary>
        /// Same pattern as the two filters above, keyed on CodigoCuestionarioEmergencia.
        /// </summary>
        public List<AccionRegulacionPropuestaDTO> FilterEmergencia(short id, short Tipotramite, short CodigoCuestionario, System.Linq.Expressions.Expression<Func<AccionRegulacionPropuesta, AccionRegulacionPropuestaDTO>> select)
        {
            var result = new List<AccionRegulacionPropuestaDTO>();
            using (Repository<AccionRegulacionPropuesta> rep = new Repository<AccionRegulacionPropuesta>())
            {
                result = rep.Filter<AccionRegulacionPropuestaDTO>(x => x.CodigoAir == id && x.CodigoCuestionarioEmergencia == CodigoCuestionario && x.Tipotramite == Tipotramite, select);
            }
            return result;
        }
        /// <summary>
        /// The argument is compared with Codigo, the row key, not with CodigoAir; when no row
        /// matches, the loop body never runs and nothing is deleted.
        /// </summary>
        public void DropTablas(short item)
        {
            using (Repository<AccionRegulacionPropuesta> rep = new Repository<AccionRegulacionPropuesta>())
            {
                foreach (var Tabla in rep.Filter(x => x.Codigo == item))
                {
                    rep.Delete(Tabla);
                }

            }

        }
        /// <summary>
        /// Upserts every DTO in the list, in order, within one repository.
        /// </summary>
        public void Guardar(List<AccionRegulacionPropuestaDTO> item)
        {
            using (Repository<AccionRegulacionPropuesta> rep = new Repository<AccionRegulacionPropuesta>())
            {
                foreach (var Tabla in item)
                {
                    // A null result means no stored row has this key, and a fresh entity is built
                    // instead.
                    var itemSave = rep.Retrieve(x => x.Codigo == Tabla.Codigo);
                    if (itemSave == null) itemSave = new AccionRegulacionPropuesta();

                    // Every field is copied unconditionally, so null or empty DTO values overwrite
                    // stored ones; Codigo is never copied.
                    itemSave.Accion = Tabla.Accion;
                    itemSave.CodigoCuestionarioAltoimpacto = Tabla.CodigoCuestionarioAltoimpacto;
                    itemSave.CodigoCuestionarioEmergencia = Tabla.CodigoCuestionarioEmergencia;
                    itemSave.CodigoCuestionarioModeradoImpacto = Tabla.CodigoCuestionarioModeradoImpacto;
                    itemSave.Tipotramite = Tabla.Tipotramite;
                    itemSave.CodigoAir = Tabla.CodigoAir;
                    itemSave.NombredelTramite = Tabla.NombredelTramite;
                    itemSave.Tipo = Tabla.Tipo;
                    itemSave.Vigencia = Tabla.Vigencia;
                    itemSave.MedioDePresentacion = Tabla.MedioDePresentacion;
                    itemSave.Requisitos = Tabla.Requisitos;
                    itemSave.Poblacion = Tabla.Poblacion;
                    itemSave.Ficta = Tabla.Ficta;
                    itemSave.Plazo = Tabla.Plazo;
                    itemSave.Homoclave = Tabla.Homoclave;
                    itemSave.Justificacion = Tabla.Justificacion;

                    // A fresh entity keeps Codigo 0, so it is created with a new key even when the
                    // DTO carried a nonzero Codigo that matched nothing.
                    if (itemSave.Codigo == 0)
                    {
                       rep.Create(itemSave);
                    }
                    else
                    {
                        rep.Update(itemSave, x => x.First(y => y.Codigo == itemSave.Codigo));
                    }
                }

            }
        }
    }
}
