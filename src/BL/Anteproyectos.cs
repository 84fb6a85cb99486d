/*
 * Business rules for anteproyectos: counting visits per dependencia, projected reads, changes to
 * authorization, and saving with attached files. Each method opens its own short-lived Repository
 * for each entity inside a using block, so calls and methods share no state. Methods that act for
 * the logged-in user follow the same order. First they turn the session's MIRSession user name
 * into a Usuario code. Next they find the Dependencia where that code is titular (for
 * authorization) or enlace (for listing and saving), and only then touch Anteproyecto rows.
 * Guardar writes the anteproyecto and reconciles its file rows inside one TransactionScope.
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
    /// <summary>
    /// Has no fields, so an instance holds nothing between calls and can be created per use.
    /// </summary>
    public class Anteproyectos
    {
        /// <summary>
        /// Increments the visit counter of a dependencia and creates its row on the first visit.
        /// Among the rows for the code it picks the one with the fewest Visitas. With rows of 3 and
        /// 7 visits, only the 3 becomes 4; with no row, a new one starts at 1.
        /// </summary>
        public void DependenciaVisita(short codigoDependencia)
        {
            using (Repository<DependenciaVisita> repository = new Repository<DependenciaVisita>())
            {
                var visitas = repository.Filter(x => x.CodigoDependencia == codigoDependencia).OrderBy(x => x.Visitas).FirstOrDefault();
                if (visitas == null)
                {
                    visitas = new DependenciaVisita();
                    visitas.CodigoDependencia = codigoDependencia;
                    visitas.Visitas = 1;
                    repository.Create(visitas);
                }
                else
                {
                    visitas.Visitas = (short)(visitas.Visitas + 1);
                    // The selector passed to Update finds the stored row by its primary Codigo,
                    // not by CodigoDependencia.
                    repository.Update(visitas, x => x.First(y => y.Codigo == visitas.Codigo));
                }

            }
        }

        /// <summary>
        /// Returns every visit row, projected by the caller's selector; this method applies no
        /// filter and no ordering.
        /// </summary>
        public List<DependenciaVisitaDTO> ObtenerVisitas(System.Linq.Expressions.Expression<Func<DependenciaVisita, DependenciaVisitaDTO>> select)
        {
            List<DependenciaVisitaDTO> list = new List<DependenciaVisitaDTO>();
            using (Repository<DependenciaVisita> repository = new Repository<DependenciaVisita>())
            {
               

                list = repository.Filter<DependenciaVisitaDTO>(select);
            }

            return list;
        }

        /// <summary>
        /// Returns every comment row, projected through the caller's selector; nothing is filtered,
        /// counted or sorted here, so any ranking is up to the caller.
        /// </summary>
        public List<AnteproyectoComentarioDTO> MasComentados( System.Linq.Expressions.Expression<Func<AnteproyectoComentario, AnteproyectoComentarioDTO>> select)
        {
            List<AnteproyectoComentarioDTO> list = new List<AnteproyectoComentarioDTO>();
            using (Repository<AnteproyectoComentario> repository = new Repository<AnteproyectoComentario>())
            {


                list = repository.Filter<AnteproyectoComentarioDTO>(select);
            }

            return list;
        }

        /// <summary>
        /// Changes only the Autorizado flag of a stored anteproyecto, after checking that the
        /// session user may do so; every other field in item is ignored. Each failed check throws
        /// AIRException before the update runs.
        /// </summary>
        public void ActualizarEstatus(AnteproyectoDTO item)
        {
            // Requires an HTTP session holding MIRSession. The user found by that name is used
            // without a null check, so the name must match a Usuario.
            string usuarioLogueado = HttpContext.Current.Session["MIRSession"].ToString();
            short idusuario = 0;

            using (var repositoryUsuario = new Repository<Usuario>())
            {
                var usuario = repositoryUsuario.Retrieve(x => x.UsuarioNombre == usuarioLogueado);
                idusuario = usuario.Codigo;
            }

            using (var repositoryDepen = new Repository<Dependencia>())
            {
                // The user must be titular of some dependencia; without one the call stops here,
                // whatever the kind of trámite.
                var dependencia = repositoryDepen.Retrieve(x => x.CodigoUsuarioTitular == idusuario);
                if (dependencia == null)
                {
                    throw new AIRException("Solo UMAR y Titular  de esta dependencia pueden interactuar en este proceso");
                }

             
                

                // Anteproyecto trámites need a DependenciaUMR row for the titular's dependencia.
                // Example: the titular of dependencia 12 passes when a DependenciaUMR row for 12
                // exists; without that row the call throws.
                if (item.TipoTramite == (short)Enumeradores.Tramite.Anteproyecto)
                {
                    using (var repositoryUmar = new Repository<DependenciaUMR>())
                    {
                        if(dependencia != null)
                        {
                            var umar = repositoryUmar.Retrieve(x => x.CodigoDependencia == dependencia.Codigo);
                            if (umar == null)
                            {
                                throw new AIRException("Solo el UMAR tiene permiso de realizar esta acción");
                            }
                        }
                        

                    }

                }
                else
                {
                    // For other trámites, a dependencia that has DependenciaUMR entries is
                    // rejected outright. One without them may act only on anteproyectos whose
                    // CodigoDependencia equals its own Codigo.
                    var depeTitular = repositoryDepen.Retrieve(x => x.CodigoUsuarioTitular == idusuario);
                    if(depeTitular != null)
                    {
                        if (depeTitular.DependenciaUMR.Count == 0)
                        {
                            using (var repositoryAnt = new Repository<Anteproyecto>())
                            {
                                // The anteproyecto is read here only to compare its owning
                                // dependencia; the update below reloads it in a separate
                                // repository.
                                var anteproyecto = repositoryAnt.Retrieve(x => x.Codigo == item.Codigo);

                                if (depeTitular.Codigo != anteproyecto.CodigoDependencia)
                                {
                                    throw new AIRException("Solo Titular de esta Dependencia tienen permiso de realizar esta acción");
                                }
                            }
                        }
                        else
                        {
                            throw new AIRException("Solo Titular de esta Dependencia tienen permiso de realizar esta acción");
                        }
                    }
                   

                }


            }

            // Reached only after every check has passed; reloads the row by item.Codigo and copies
            // the flag onto it.
            using (var repositoryAnt = new Repository<Anteproyecto>())
            {
                var itemSave = repositoryAnt.Retrieve(x => x.Codigo == item.Codigo);
                itemSave.Autorizado =  item.Autorizado;

                repositoryAnt.Update(itemSave, x => x.First(y => y.Codigo == itemSave.Codigo));
            }

        }

        /// <summary>
        /// Lists the anteproyectos of the dependencia where the session user is enlace. When the
        /// user is enlace of no dependencia the code falls back to 0, so only rows with
        /// CodigoDependencia 0 are returned.
        /// </summary>
        public List<AnteproyectoDTO> Filter(System.Linq.Expressions.Expression<Func<Anteproyecto, AnteproyectoDTO>> select)
        {
            string usuarioLogueado = HttpContext.Current.Session["MIRSession"].ToString();
            List<AnteproyectoDTO> list = new List<AnteproyectoDTO>();
            short idusuario = 0;
            short codigoDependencia = 0;

            using (var repositoryUsuario = new Repository<Usuario>())
            {
                var usuario =  repositoryUsuario.Retrieve(x => x.UsuarioNombre == usuarioLogueado);
                idusuario = usuario.Codigo;
            }

            using (var repository = new Repository<Dependencia>())
            {
                var dependencia = repository.Retrieve(x => x.CodigoUsuarioEnlace == idusuario);
                codigoDependencia = (dependencia == null) ? (short)0 : dependencia.Codigo;
            }

            using (var repositoryAnt = new Repository<Anteproyecto>())
            {
                 list = repositoryAnt.Filter<AnteproyectoDTO>(x => x.CodigoDependencia == codigoDependencia, select);
            }

            return list;
        }

        /// <summary>
        /// Lists anteproyectos open for public consultation, with no user check. Only the first
        /// related AIR is tested: it must have ConsultaPublica true and an Estatus of published,
        /// either with or without anteproyecto.
        /// </summary>
        public List<AnteproyectoDTO> FilterPublicados(System.Linq.Expressions.Expression<Func<Anteproyecto, AnteproyectoDTO>> select)
        {
            List<AnteproyectoDTO> list = new List<AnteproyectoDTO>();
            using (var repositoryAnt = new Repository<Anteproyecto>())
            {
                list = repositoryAnt.Filter<AnteproyectoDTO>(x => x.AIR.FirstOrDefault().ConsultaPublica == true && (x.AIR.FirstOrDefault().Estatus == (short)Enumeradores.EstatusAIR.PublicadoConAnteproyecto ||  x.AIR.FirstOrDefault().Estatus == (short)Enumeradores.EstatusAIR.PublicadoSinAnteproyecto),select);
            }

            return list;
        }

        /// <summary>
        /// Uses the same user-to-dependencia lookup as Filter and adds Autorizado == true, so
        /// unauthorized drafts are left out.
        /// </summary>
        public List<AnteproyectoDTO> ObtenerAutorizados(System.Linq.Expressions.Expression<Func<Anteproyecto, AnteproyectoDTO>> select)
        {
            string usuarioLogueado = HttpContext.Current.Session["MIRSession"].ToString();
            List<AnteproyectoDTO> list = new List<AnteproyectoDTO>();
            short idusuario = 0;
            short codigoDependencia = 0;

            using (var repositoryUsuario = new Repository<Usuario>())
            {
                var usuario = repositoryUsuario.Retrieve(x => x.UsuarioNombre == usuarioLogueado);
                idusuario = usuario.Codigo;
            }

            using (var repository = new Repository<Dependencia>())
            {
                var dependencia = repository.Retrieve(x => x.CodigoUsuarioEnlace == idusuario);
                codigoDependencia = (dependencia == null) ? (short)0 : dependencia.Codigo;
            }

            using (var repositoryAnt = new Repository<Anteproyecto>())
            {
                list = repositoryAnt.Filter<AnteproyectoDTO>(x => x.Autorizado == true && x.CodigoDependencia == codigoDependencia, select);
            }

            return list;
        }

        /// <summary>
        /// Projects a single anteproyecto by Codigo. The DTO created first is replaced by whatever
        /// Retrieve returns, including when nothing matches.
        /// </summary>
        public AnteproyectoDTO ObtenerPorID(short id, System.Linq.Expressions.Expression<Func<Anteproyecto, AnteproyectoDTO>> select)
        {
            AnteproyectoDTO item = new AnteproyectoDTO();
            using (var repositoryAnte = new Repository<Anteproyecto>())
            {
                item = repositoryAnte.Retrieve(x => x.Codigo == id, select);
            }

            return item;
        }

        /// <summary>
        /// Creates or updates an anteproyecto for the session user's dependencia, syncs its files
        /// and returns the saved Codigo. Only an enlace may save, and an existing row must belong
        /// to that enlace's dependencia.
        /// </summary>
        public int Guardar(AnteproyectoDTO item)
        {
            string usuarioLogueado = HttpContext.Current.Session["MIRSession"].ToString();
            short idusuario = 0;
            int result = 0;
            short codigoDependencia = 0;


            using (var repositoryUsuario = new Repository<Usuario>())
            {
                var usuario = repositoryUsuario.Retrieve(x => x.UsuarioNombre == usuarioLogueado);
                idusuario = usuario.Codigo;
            }

            using (var repository = new Repository<Dependencia>())
            {
                var dependencia = repository.Retrieve(x => x.CodigoUsuarioEnlace == idusuario);
                codigoDependencia = (dependencia == null) ? (short)0 : dependencia.Codigo;
                if (dependencia == null)
                {
                    throw new AnteproyectoException("Solo el enlace Puede Realizar guardado de Anteproyecto");
                }
            }

            // Everything inside the scope commits only when scope.Complete runs at the end. An
            // exception from either the anteproyecto write or the file writes leaves both
            // uncommitted.
            using (TransactionScope scope = new TransactionScope())
            {
                using (var repositoryAnt = new Repository<Anteproyecto>())
                {
                    var folioInt = 0;
                    try
                    {
                        // The next Codigo is one above the current maximum. Max throws on an empty
                        // sequence, and the catch turns that into 0, so the first anteproyecto
                        // gets Codigo 1.
                        folioInt = repositoryAnt.Filter<AnteproyectoDTO>(x => new AnteproyectoDTO { Codigo = x.Codigo }).Max(x => x.Codigo);
                    }
                    catch
                    {
                        folioInt = 0;
                    }
                    Anteproyecto itemSave = repositoryAnt.Retrieve(x => x.Codigo == item.Codigo);

                    // Saving over another dependencia's row is refused; a Codigo with no stored
                    // row is treated as a new anteproyecto instead.
                    if (itemSave != null && itemSave.CodigoDependencia != codigoDependencia)
                    {
                        throw new AnteproyectoException("Solo el enlace de esta Dependencia tiene permiso de realizar esta acción");
                    }

                    bool esNuevo = itemSave == null;
                    if (esNuevo)
                    {
                        itemSave = new Anteproyecto();
                    }

                    itemSave.Titulo = item.Titulo;
                    itemSave.Resumen = item.Resumen;
                    itemSave.Agradecimientos = item.Agradecimientos;
                    itemSave.Autores = item.Autores;
                    itemSave.Bibliografia = item.Bibliografia;
                    itemSave.Conclusion = item.Conclusion;
                    itemSave.Introduccion = item.Introduccion;
                    itemSave.Justificacion = item.Justificacion;
                    itemSave.ObjetoEstudio = item.ObjetoEstudio;
                    itemSave.PlanteamientoProblema = item.PlanteamientoProblema;
                    // Solo el titular o la UMAR autorizan, con ActualizarEstatus.
                    itemSave.Autorizado = !esNuevo && itemSave.Autorizado;
                    // Set on every save; for an existing row it equals the stored value, because
                    // of the ownership check above.
                    itemSave.CodigoDependencia = codigoDependencia;
                    

                    if (esNuevo)
                    {
                        // The caller's Folio acts as a prefix and the new code is appended to it.
                        // With a prefix of ANT- and a maximum Codigo of 41, the row gets Folio
                        // ANT-42 and Codigo 42.
                        itemSave.Folio = item.Folio + (folioInt + 1).ToString();
                        itemSave.Codigo = (short)(folioInt + 1);
                        
                        repositoryAnt.Create(itemSave);
                        // Written back so that the file rows below are linked to the newly
                        // assigned code.
                        item.Codigo = itemSave.Codigo;
                    }
                    else
                    {
                        repositoryAnt.Update(itemSave, x => x.First(y => y.Codigo == itemSave.Codigo));
                    }

                    result = itemSave.Codigo;
                }


                /* Archivos */
                using (var repositoryArch = new Repository<ArchivoAnteproyecto>())
                {
                    // Files are matched to stored rows by ArchivoNombre, not by Codigo;
                    // item.Archivos must not be null.
                    var savedArchivos = repositoryArch.Filter(x => x.CodigoAnteproyecto == item.Codigo);

                    foreach (var det in item.Archivos)
                    {
                        var savedDet = savedArchivos.FirstOrDefault(x => x.ArchivoNombre == det.ArchivoNombre);
                        if (savedDet == null)
                        {
                            savedDet = new ArchivoAnteproyecto();
                            savedDet.Archivo = det.Archivo;
                            savedDet.ArchivoNombre = det.ArchivoNombre;
                            savedDet.CodigoAnteproyecto = item.Codigo;
                            repositoryArch.Create(savedDet);
                        }
                        else
                        {
                            // A null Archivo keeps the stored content, so the caller can resend a
                            // name without its data and leave that file unchanged.
                            savedDet.Archivo = det.Archivo == null ? savedDet.Archivo : det.Archivo;
                            repositoryArch.Update(savedDet, x => x.First(y => y.Codigo == savedDet.Codigo));
                        }
                    }

                    // Stored files whose names are absent from item.Archivos are deleted, so the
                    // list sent in replaces the whole set; an empty list removes every file of the
                    // anteproyecto.
                    foreach (var eliminar in savedArchivos)
                    {
                        if (item.Archivos.FirstOrDefault(x => x.ArchivoNombre == eliminar.ArchivoNombre) == null)
                        {
                            repositoryArch.Delete(eliminar);
                        }
                    }
                }
                scope.Complete();
            }

            return result;
        }

    }
}
