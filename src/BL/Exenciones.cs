/*
 * Manages exemption requests tied to an anteproyecto: listing and reading them, saving their
 * answers and attached files, and setting their authorization flag. Both write methods first turn
 * the MIRSession session value into a Usuario code. They then find the Dependencia in which that
 * user holds a role: Guardar needs the enlace and ActualizarEstatus the titular. Each compares
 * that dependency with the anteproyecto's owner before writing and throws ExencionException on a
 * mismatch. Guardar writes the exemption and its file list inside one TransactionScope, so a
 * failure before Complete rolls both back.
 */
using DAL;
using Entities;
using Entities.DTO;
using Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net.Mail;
using System.Transactions;

namespace BL
{
    public class Exenciones
    {
        public List<ExencionDTO> Filter(System.Linq.Expressions.Expression<Func<Exencion, ExencionDTO>> select)
        {
            var db = new List<ExencionDTO>();
            using (Repository<Exencion> repository = new Repository<Exencion>())
            {
                db = repository.Filter(select);
            }

            return db;
        }
        /// <summary>
        /// Changes only the autorizado flag of a stored exemption. The caller must be titular of a
        /// dependency that has no DependenciaUMR entries and that owns the anteproyecto. The stored
        /// record's anteproyecto must also match item's, so an item cannot reach another
        /// anteproyecto's exemption through its Codigo. These checks and the update run without a
        /// TransactionScope.
        /// </summary>
        public void ActualizarEstatus(ExencionDTO item)
        {
            // Requires a MIRSession value in the current HTTP session; its text is matched against
            // UsuarioNombre.
            string usuarioLogueado = HttpContext.Current.Session["MIRSession"].ToString();
            short idusuario = 0;
            using (var repository = new Repository<Usuario>())
            {
                var usuario = repository.Retrieve(x => x.UsuarioNombre == usuarioLogueado);
                idusuario = usuario.Codigo;
            }


            using (var repository = new Repository<Dependencia>())
            {

                // A null result means the user is titular of no dependency.
                var dependencia = repository.Retrieve(x => x.CodigoUsuarioTitular == idusuario);

                if (dependencia == null)
                {
                    //No es Titular de esta dependencia
                    throw new ExencionException("Solo Titular de esta Dependencia tienen permiso de realizar esta acción");
                }

                if (dependencia != null)
                {
                    //Titular de esta dependencia

                    if (dependencia.DependenciaUMR.Count == 0)
                    {
                        //No es titular de UMR
                        using (var repositoryA = new Repository<Anteproyecto>())
                        {
                            // Titulars of a dependency that has DependenciaUMR entries are
                            // rejected in the else branch; otherwise the anteproyecto must belong
                            // to the titular's own dependency.
                            var anteproyecto = repositoryA.Retrieve(x => x.Codigo == item.CodigoAnteproyecto);
                            if (dependencia.Codigo != anteproyecto.CodigoDependencia)
                            {
                                throw new ExencionException("Solo Titular de esta Dependencia tienen permiso de realizar esta acción");
                            }
                        }


                    }
                    else
                    {
                        //Es titular de UMR
                        throw new ExencionException("Solo Titular de esta Dependencia tienen permiso de realizar esta acción");

                    }
                }

            }


            using (var repository = new Repository<Exencion>())
            {
                // The stored record is what gets saved, so only autorizado changes even if item
                // carries other edited fields.
                var itemSave = repository.Retrieve(x => x.Codigo == item.Codigo);
                if (itemSave.CodigoAnteproyecto != item.CodigoAnteproyecto)
                {
                    throw new ExencionException("Solo Titular de esta Dependencia tienen permiso de realizar esta acción");
                }
                itemSave.autorizado = item.autorizado;

                repository.Update(itemSave, x => x.First(y => y.Codigo == itemSave.Codigo));
            }


        }

        /// <summary>
        /// Creates or updates the exemption identified by item.Codigo and returns its Codigo. The
        /// caller must be enlace of the dependency that owns item.CodigoAnteproyecto, and an
        /// existing exemption must already belong to that anteproyecto.
        /// </summary>
        public int Guardar(ExencionDTO item)
        {
            string usuarioLogueado = HttpContext.Current.Session["MIRSession"].ToString();
            int result = 0;
            short idusuario = 0;
            short codigoDependencia = 0;
            using (var repository = new Repository<Usuario>())
            {
                var usuario = repository.Retrieve(x => x.UsuarioNombre == usuarioLogueado);
                idusuario = usuario.Codigo;
            }


            using (var repository = new Repository<Dependencia>())
            {
                var dependencia = repository.Retrieve(x => x.CodigoUsuarioEnlace == idusuario);
                codigoDependencia = dependencia == null ? (short)0 : dependencia.Codigo;

                // Valida que el usuario actual sea el Enlace de la dependencia que solicita la exencion.
                if (dependencia == null)
                {
                    throw new ExencionException("Solo el enlace Puede Realizar Acciones de Guardado de Exencion");
                }

            }

            using (var repository = new Repository<Anteproyecto>())
            {
                var anteproyecto = repository.Retrieve(x => x.Codigo == item.CodigoAnteproyecto);

                if (anteproyecto.CodigoDependencia != codigoDependencia)
                {
                    throw new ExencionException("Solo el enlace de esta Dependencia tiene permiso de realizar esta acción");
                }
            }



            // The exemption and file changes commit together only when Complete is reached; an
            // ExencionException thrown inside leaves the scope uncompleted.
            using (var transaction = new TransactionScope())
            {
                using (var repository = new Repository<Exencion>())
                {
                    var itemSave = repository.Retrieve(x => x.Codigo == item.Codigo);
                    bool crear = itemSave == null;
                    if (crear)
                    {
                        itemSave = new Exencion();
                    }
                    else if (itemSave.CodigoAnteproyecto != item.CodigoAnteproyecto)
                    {
                        throw new ExencionException("Solo el enlace de esta Dependencia tiene permiso de realizar esta acción");
                    }

                    // autorizado is then derived from the stored row, false for a new one, and is
                    // never taken from item.
                    itemSave.CodigoAnteproyecto = item.CodigoAnteproyecto;
                    itemSave.pregunta1 = item.pregunta1;
                    itemSave.pregunta2 = item.pregunta2;
                    itemSave.publicacion = item.publicacion;
                    // Solo el titular autoriza, con ActualizarEstatus.
                    itemSave.autorizado = !crear && itemSave.autorizado;


                    if (crear)
                    {
                        repository.Create(itemSave);
                        // Copying the generated key back into item lets the file query and the new
                        // file rows below use it.
                        item.Codigo = itemSave.Codigo;
                    }
                    else
                    {
                        repository.Update(itemSave, x => x.First(y => y.Codigo == itemSave.Codigo));
                    }

                    result = itemSave.Codigo;
                }

                using (var repository = new Repository<ArchivoExencion>())
                {
                    // Stored files are read once before any change, so files created in the loop
                    // below are never candidates for the deletion pass.
                    var dbDetalle = repository.Filter(x => x.CodigoExencion== item.Codigo);

                    // Files are matched by ArchivoNombre. Example: stored a and b, incoming b with
                    // null Archivo and c: c is created, b keeps its stored content, a is deleted.
                    foreach (var det in item.Archivos)
                    {
                        var savedDet = dbDetalle.FirstOrDefault(x => x.ArchivoNombre == det.ArchivoNombre);
                        if (savedDet == null)
                        {
                            savedDet = new ArchivoExencion();
                            savedDet.Archivo = det.Archivo;
                            savedDet.ArchivoNombre = det.ArchivoNombre;
                            savedDet.CodigoExencion = item.Codigo;
                            repository.Create(savedDet);
                        }
                        else
                        {
                            // A null incoming Archivo keeps the stored content; the row is updated
                            // either way.
                            savedDet.Archivo = det.Archivo == null ? savedDet.Archivo : det.Archivo;
                            repository.Update(savedDet, x => x.First(y => y.Codigo == savedDet.Codigo));
                        }

                    }

                    foreach (var eliminar in dbDetalle)
                    {
                        if (item.Archivos.FirstOrDefault(x => x.ArchivoNombre == eliminar.ArchivoNombre) == null)
                        {
                            repository.Delete(eliminar);
                        }
                    }
                }

                // Se completa la transaccion. 
                transaction.Complete();
                return result;
            }        
        }

        /// <summary>
        /// Projects the exemption whose Codigo equals id; the empty DTO created first is replaced
        /// by whatever Retrieve returns.
        /// </summary>
        public ExencionDTO ObtenerPorID(short id, System.Linq.Expressions.Expression<Func<Exencion, ExencionDTO>> select)
        {
            var db = new ExencionDTO();
            using (Repository<Exencion> repository = new Repository<Exencion>())
            {
                db = repository.Retrieve( x => x.Codigo == id, select);
            }

            return db;
        }
    }
}
