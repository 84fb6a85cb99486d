/*
 * Business logic for periodic update questionnaires (ActualizacionPeriodica) that belong to an
 * AIR. The write methods Guardar and ActualizarEstatus first read the user name stored in the HTTP
 * session under "MIRSession" and resolve it to a Usuario. They then check that user's Dependencia
 * role against the AIR's Anteproyecto.CodigoDependencia before changing anything: Guardar requires
 * the enlace user, ActualizarEstatus the titular. Guardar stores the answers and synchronizes
 * attached files inside one TransactionScope. ObtenerTodosPorAirID follows a chain of AIR records
 * linked through AIRpadre.
 */
using DAL;
using Entities;
using Entities.DTO;
using Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Web;

namespace BL
{
    public class ActualizacionPeriodicas
    {
        /// <summary>
        /// Returns whatever Retrieve yields for the CodigoAir match; the DTO created first is
        /// overwritten.
        /// </summary>
        public ActualizacionPeriodicaDTO ObtenerPorAirID(short id, System.Linq.Expressions.Expression<Func<ActualizacionPeriodica, ActualizacionPeriodicaDTO>> select)
        {
            var result = new ActualizacionPeriodicaDTO();
            using (Repository<ActualizacionPeriodica> r = new Repository<ActualizacionPeriodica>())
            {
                result = r.Retrieve<ActualizacionPeriodicaDTO>(x => x.CodigoAir == id, select);
            }
            return result;
        }


        /// <summary>
        /// Walks descendants one link at a time. For example, with id 10, AIR 12 has AIRpadre 10
        /// and AIR 15 has AIRpadre 12, and no AIR has AIRpadre 15, so the result is [12, 15]. If
        /// nothing has AIRpadre 10, the result is an empty list. The loop stops only when Retrieve
        /// returns null.
        /// </summary>
        public List<AIRDTO> ObtenerTodosPorAirID(short id, System.Linq.Expressions.Expression<Func<AIR, AIRDTO>> select)
        {
            var result = new List<AIRDTO>();
            var resultactualizado = new AIRDTO();
            using (Repository<AIR> r = new Repository<AIR>())
            {
                resultactualizado = r.Retrieve<AIRDTO>(x =>x.AIRpadre==id, select);

                while (resultactualizado != null)
                {
                    result.Add(resultactualizado);
                    resultactualizado = r.Retrieve<AIRDTO>(x => x.AIRpadre == resultactualizado.Codigo, select);
                }
            }
            return result;
        }


        /// <summary>
        /// Changes only Autorizado. The user must be titular of a Dependencia that has no
        /// DependenciaUMR entries and that owns the AIR, and the stored record must belong to
        /// item.CodigoAir. Every failed check throws ExencionException with the same message.
        /// </summary>
        public void ActualizarEstatus(ActualizacionPeriodicaDTO item)
        {

            // Needs a live HTTP context whose session holds the user name; the Usuario is found by
            // UsuarioNombre.
            string usuarioLogueado = HttpContext.Current.Session["MIRSession"].ToString();


            short idusuario = 0;
            using (Repository<Usuario> ru = new Repository<Usuario>())
            {
                var usuario = ru.Retrieve(x => x.UsuarioNombre == usuarioLogueado);
                idusuario = usuario.Codigo;
            }

            using (Repository<Dependencia> rd = new Repository<Dependencia>())
            {
                var resultDependencia = rd.Retrieve(x => x.CodigoUsuarioTitular == idusuario);

                if (resultDependencia == null)
                {
                    throw new ExencionException("Solo Titular de esta Dependencia tienen permiso de realizar esta acción");
                }

                if (resultDependencia != null)
                {
                    // A dependency with any DependenciaUMR entries is rejected even when it owns
                    // the AIR.
                    if (resultDependencia.DependenciaUMR.Count == 0)
                    {
                        using (Repository<AIR> ra = new Repository<AIR>())
                        {
                            var air = ra.Retrieve(x => x.Codigo == item.CodigoAir);

                            if (resultDependencia.Codigo != air.Anteproyecto.CodigoDependencia)
                            {
                                throw new ExencionException("Solo Titular de esta Dependencia tienen permiso de realizar esta acción");
                            }
                        }

                    }
                    else
                    {
                        throw new ExencionException("Solo Titular de esta Dependencia tienen permiso de realizar esta acción");
                    }
                }

            }


            using (Repository<ActualizacionPeriodica> r = new Repository<ActualizacionPeriodica>())
            {
                var itemSave = r.Retrieve(x => x.Codigo == item.Codigo);
                // The ownership check ran against item.CodigoAir, so the stored record must belong
                // to that same AIR; otherwise the caller could change the status of a record under
                // another AIR.
                if (itemSave.CodigoAir != item.CodigoAir)
                {
                    throw new ExencionException("Solo Titular de esta Dependencia tienen permiso de realizar esta acción");
                }
                itemSave.Autorizado = item.Autorizado;

                r.Update(itemSave, x => x.First(y => y.Codigo == itemSave.Codigo));
            }
        }




        /// <summary>
        /// Finds the AIR with TipoTramite 4 whose CodigoTramite equals item.CodigoTramite. It then
        /// treats that same CodigoTramite as the key of an ActualizacionPeriodica and points that
        /// record's CodigoAir at the AIR found. No session or role check happens here.
        /// </summary>
        public void ActualizarCodigoAir(AIRDTO item)
        {
            using (Repository<AIR> rp = new Repository<AIR>())
            {
                var resultAir = rp.Retrieve(x => x.TipoTramite == 4 && x.CodigoTramite == item.CodigoTramite);
                using (Repository<ActualizacionPeriodica> r = new Repository<ActualizacionPeriodica>())
                {
                    var itemSave = r.Retrieve(x => x.Codigo == item.CodigoTramite);
                    itemSave.CodigoAir = resultAir.Codigo;
                    r.Update(itemSave, x => x.First(y => y.Codigo == itemSave.Codigo));
                }
            }
        }
        /// <summary>
        /// Returns the key of the saved questionnaire. The identity comes from the session, and
        /// only the Dependencia whose enlace is that user may save.
        /// </summary>
        public int Guardar(ActualizacionPeriodicaDTO item, string user)

        {
            short idCodigoActualizacion = 0;

            string usuarioLogueado = HttpContext.Current.Session["MIRSession"].ToString();


            short idusuario = 0;
            short codigoDependenciaEnlace = 0;
            using (Repository<Usuario> ru = new Repository<Usuario>())
            {
                var usuario = ru.Retrieve(x => x.UsuarioNombre == usuarioLogueado);
                idusuario = usuario.Codigo;
            }

            using (Repository<Dependencia> rd = new Repository<Dependencia>())
            {
                var resultDependencia = rd.Retrieve(x => x.CodigoUsuarioEnlace == idusuario);

                // This holds 0 only when no Dependencia matched, and that case throws on the next
                // line, so later code always sees a real dependency code.
                codigoDependenciaEnlace = resultDependencia == null ? (short)0 : resultDependencia.Codigo;
                if (resultDependencia == null)
                {
                    throw new ActualizacionException("Solo el enlace Puede Realizar Acciones de Guardado de Cuestionarios de Actualizacion");
                }
            }


            using (Repository<AIR> ra = new Repository<AIR>())
            {
                var result = ra.Retrieve(x => x.Codigo == item.CodigoAir);

                // The AIR's Anteproyecto must belong to the enlace's own dependency.
                if (result.Anteproyecto.CodigoDependencia != codigoDependenciaEnlace)
                {
                    throw new ActualizacionException("Solo el enlace de esta Dependencia tiene permiso de realizar esta acción");
                }
            }
            // The questionnaire upsert and the file sync share this scope. Any exception before
            // Complete disposes it uncommitted, so work on enlisted connections is rolled back
            // together.
            using (var tc = new TransactionScope())
            {
                using (Repository<ActualizacionPeriodica> r = new Repository<ActualizacionPeriodica>())
                {
                    var itemSave = r.Retrieve(x => x.Codigo == item.Codigo);
                    if (itemSave == null) itemSave = new ActualizacionPeriodica();
                    else if (itemSave.CodigoAir != item.CodigoAir)
                    {
                        throw new ActualizacionException("Solo el enlace de esta Dependencia tiene permiso de realizar esta acción");
                    }

                    // Solo el titular autoriza, con ActualizarEstatus.
                    itemSave.Autorizado = itemSave.Codigo != 0 && itemSave.Autorizado;
                    // For an existing row this value already equals item.CodigoAir because of the
                    // check above; only new rows take it from the request here.
                    itemSave.CodigoAir = item.CodigoAir;
                    // All fifty answers are copied as sent, so null values clear stored answers.
                    itemSave.pregunta1 = item.pregunta1;
                    itemSave.pregunta2 = item.pregunta2;
                    itemSave.pregunta3 = item.pregunta3;
                    itemSave.pregunta4 = item.pregunta4;
                    itemSave.pregunta5 = item.pregunta5;
                    itemSave.pregunta6 = item.pregunta6;
                    itemSave.pregunta7 = item.pregunta7;
                    itemSave.pregunta8 = item.pregunta8;
                    itemSave.pregunta9 = item.pregunta9;
                    itemSave.pregunta10 = item.pregunta10;
                    itemSave.pregunta11 = item.pregunta11;
                    itemSave.pregunta12 = item.pregunta12;
                    itemSave.pregunta13 = item.pregunta13;
                    itemSave.pregunta14 = item.pregunta14;
                    itemSave.pregunta15 = item.pregunta15;
                    itemSave.pregunta16 = item.pregunta16;
                    itemSave.pregunta17 = item.pregunta17;
                    itemSave.pregunta18 = item.pregunta18;
                    itemSave.pregunta19 = item.pregunta19;
                    itemSave.pregunta20 = item.pregunta20;
                    itemSave.pregunta21 = item.pregunta21;
                    itemSave.pregunta22 = item.pregunta22;
                    itemSave.pregunta23 = item.pregunta23;
                    itemSave.pregunta24 = item.pregunta24;
                    itemSave.pregunta25 = item.pregunta25;
                    itemSave.pregunta26 = item.pregunta26;
                    itemSave.pregunta27 = item.pregunta27;
                    itemSave.pregunta28 = item.pregunta28;
                    itemSave.pregunta29 = item.pregunta29;
                    itemSave.pregunta30 = item.pregunta30;
                    itemSave.pregunta31 = item.pregunta31;
                    itemSave.pregunta32 = item.pregunta32;
                    itemSave.pregunta33 = item.pregunta33;
                    itemSave.pregunta34 = item.pregunta34;
                    itemSave.pregunta35 = item.pregunta35;
                    itemSave.pregunta36 = item.pregunta36;
                    itemSave.pregunta37 = item.pregunta37;
                    itemSave.pregunta38 = item.pregunta38;
                    itemSave.pregunta39 = item.pregunta39;
                    itemSave.pregunta40 = item.pregunta40;
                    itemSave.pregunta41 = item.pregunta41;
                    itemSave.pregunta42 = item.pregunta42;
                    itemSave.pregunta43 = item.pregunta43;
                    itemSave.pregunta44 = item.pregunta44;
                    itemSave.pregunta45 = item.pregunta45;
                    itemSave.pregunta46 = item.pregunta46;
                    itemSave.pregunta47 = item.pregunta47;
                    itemSave.pregunta48 = item.pregunta48;
                    itemSave.pregunta49 = item.pregunta49;
                    itemSave.pregunta50 = item.pregunta50;





                    // Creation is chosen only for the fresh entity made above. The key read from
                    // itemSave after Create is written back into item and links the file rows
                    // below.
                    if (itemSave.Codigo == 0)
                    {
                        r.Create(itemSave);
                        item.Codigo = itemSave.Codigo;
                    }
                    else
                    {
                        r.Update(itemSave, x => x.First(y => y.Codigo == itemSave.Codigo));
                    }

                    idCodigoActualizacion = itemSave.Codigo;
                }


                using (Repository<ArchivoActualizacion> ract = new Repository<ArchivoActualizacion>())
                {
                    // Existing files are loaded once and matched by ArchivoNombre, not by key.
                    var resultarchivoactualizacion = ract.Filter(x => x.CodigoActualizacion == idCodigoActualizacion);

                    foreach (var det in item.Archivos)
                    {
                        ArchivoActualizacion savedDet = resultarchivoactualizacion.FirstOrDefault(x => x.ArchivoNombre == det.ArchivoNombre);
                        if (savedDet == null)
                        {
                            savedDet = new ArchivoActualizacion();
                            savedDet.Archivo = det.Archivo;
                            savedDet.ArchivoNombre = det.ArchivoNombre;
                            savedDet.CodigoActualizacion = idCodigoActualizacion;
                            ract.Create(savedDet);
                        }
                        else
                        {
                            // A null Archivo keeps the stored content, so resending only the name
                            // leaves the file unchanged.
                            savedDet.Archivo = det.Archivo == null ? savedDet.Archivo : det.Archivo;

                            ract.Update(savedDet, x => x.First(y => y.Codigo == savedDet.Codigo));
                        }
                    }

                    // Stored files whose name is absent from the request are deleted. For example,
                    // stored a.pdf and b.pdf with a request of a.pdf and c.pdf update a, create c
                    // and delete b.
                    foreach (var eliminar in resultarchivoactualizacion)
                    {
                        if (item.Archivos.FirstOrDefault(x => x.ArchivoNombre == eliminar.ArchivoNombre) == null)
                        {
                            ract.Delete(eliminar);
                        }
                    }
                }


                // Without this call the scope rolls back on dispose, discarding both the
                // questionnaire and the file changes.
                tc.Complete();
            }
            // For a new questionnaire, this is the key assigned at creation, which also ends up in
            // item.Codigo.
            return idCodigoActualizacion;
        }
    }
}
