/*
 * Saves an emergency questionnaire answer for an anteproyecto and keeps its attached files matched
 * to the incoming list. Guardar first turns the session user into a Usuario code. It then requires
 * that code to be the enlace of some Dependencia, and requires the target anteproyecto to belong
 * to that Dependencia. Each failed check throws EmergenciaException before anything is written.
 * The answer upsert and the file sync then run inside one TransactionScope, so they commit
 * together, and ObtenerPorAnteproyecto reads an answer back through a projection the caller
 * supplies.
 */
using Entities;
using Entities.DTO;
using Exceptions;
using System;
using System.Linq;
using System.Transactions;
using System.Web;

namespace BL
{
    public class RespuestasEmergencia
    {

        /// <summary>
        /// Returns the Codigo of the saved answer. When a new row is created it also writes that
        /// Codigo back into item.Codigo, which the file sync below depends on.
        /// </summary>
        public int Guardar(RespuestaEmergenciaDTO item, string user)
        {
            // The user name comes from the web session, so this needs an active HttpContext with
            // this session entry set.
            string usuarioLogueado = HttpContext.Current.Session["MIRSession"].ToString();
            short idusuario = 0;
            int codigoRespuesta = 0;
            short codigoEnlaceLogueado = 0;
            #region Data Validation 

            #region validar codigo de usuario enlace

            using (DAL.Repository<Entities.Usuario> db = new DAL.Repository<Entities.Usuario>())
            {
                var usuario = db.Retrieve(x => x.UsuarioNombre == usuarioLogueado);
                idusuario = usuario.Codigo;
            }
            #endregion
            #region validar autotizacion enlace
            using (DAL.Repository<Entities.Dependencia> db = new DAL.Repository<Entities.Dependencia>())
            {
                var dependencia = db.Retrieve(x => x.CodigoUsuarioEnlace == idusuario);
                // Zero is only a placeholder here, because a null dependencia throws on the next
                // line; later code always sees a real Dependencia code.
                codigoEnlaceLogueado = (dependencia == null) ? (short)0 : dependencia.Codigo;
                if (dependencia == null)
                {
                    throw new EmergenciaException("Solo el enlace Puede Realizar guardado de Emergencia");
                }
            }
            #endregion
            #region determinar si el codigo de anteproyecto pertenece a la dependencia del usuario
            using (DAL.Repository<Entities.Anteproyecto> db = new DAL.Repository<Entities.Anteproyecto>())
            {
                // Because of the null-conditional, a missing anteproyecto compares null with the
                // short code, which is unequal. An unknown CodigoAnteproyecto is therefore
                // rejected the same way as one owned by another Dependencia.
                if (db.Retrieve(x => x.Codigo == item.CodigoAnteproyecto)?.CodigoDependencia != codigoEnlaceLogueado)
                {
                    throw new EmergenciaException("Solo el enlace de esta Dependencia tiene permiso de realizar esta acción");
                }
            }
            #endregion
            #endregion

            using (var scope = new TransactionScope())
            {
                #region RespuestasEmergencia
                using (DAL.Repository<Entities.RespuestaEmergencia> db = new DAL.Repository<Entities.RespuestaEmergencia>())
                {
                    // The lookup uses the answer's own Codigo, and a Codigo with no matching row
                    // takes the create path.
                    var itemSave = db.Retrieve(x => x.Codigo == item.Codigo);
                    bool esNuevo = itemSave == null;

                    if (esNuevo)
                    {
                        itemSave = new Entities.RespuestaEmergencia();
                    }
                    else if (itemSave.CodigoAnteproyecto != item.CodigoAnteproyecto)
                    {
                        throw new EmergenciaException("Solo el enlace de esta Dependencia tiene permiso de realizar esta acción");
                    }

                    itemSave.CodigoAnteproyecto = item.CodigoAnteproyecto;

                    // Only the question properties listed here are copied from the DTO.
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
                    itemSave.pregunta24 = item.pregunta24;
                    itemSave.pregunta25 = item.pregunta25;
                    itemSave.pregunta26 = item.pregunta26;
                    itemSave.pregunta27 = item.pregunta27;
                    
                    if (esNuevo)   // if the object is new
                    {
                        db.Create(itemSave);
                        // The Codigo set on itemSave after Create is copied back because the file
                        // section below filters and links files by item.Codigo.
                        item.Codigo = itemSave.Codigo;

                    }
                    else                    // if object already exists
                    {
                        db.Update(itemSave, x => x.First(y => y.Codigo == itemSave.Codigo));

                    }
                    codigoRespuesta = itemSave.Codigo;
                }
                #endregion
                #region ArchivoEmergencia
                using (DAL.Repository<Entities.ArchivoEmergencia> db = new DAL.Repository<Entities.ArchivoEmergencia>())
                {
                    // Files are matched by ArchivoNombre. For example, stored {a.pdf, b.pdf} and
                    // incoming {b.pdf with null Archivo, c.pdf} creates c.pdf, updates b.pdf while
                    // keeping its stored content, and deletes a.pdf.
                    var SavedDetails = db.Filter(x => x.CodigoEmergencia == item.Codigo);
                    foreach (ArchivoEmergenciaDTO det in item.Archivos)
                    {
                        //verificar si es que el detalle ya existe
                        var savedDet = SavedDetails.FirstOrDefault(x => x.ArchivoNombre == det.ArchivoNombre);
                        if (savedDet == null)
                        {
                            // save a new Detail
                            savedDet = new ArchivoEmergencia();
                            savedDet.Archivo = det.Archivo;
                            savedDet.ArchivoNombre = det.ArchivoNombre;
                            savedDet.CodigoEmergencia = item.Codigo;
                            db.Create(savedDet);
                        }
                        else
                        {
                            //validar archivo no sea null al actualizar file
                            savedDet.Archivo = (det.Archivo == null) ? savedDet.Archivo : det.Archivo;
                            db.Update(savedDet, x => x.First(y => y.Codigo == savedDet.Codigo));
                        }
                    }
                    //procesar las eliminaciones
                    foreach (var eliminar in SavedDetails)
                    {
                        // Any stored file whose name is missing from item.Archivos is deleted, so
                        // an empty incoming list removes every file of this answer.
                        if (item.Archivos.FirstOrDefault(x => x.ArchivoNombre == eliminar.ArchivoNombre) == null)
                        {
                            db.Delete(eliminar);
                        }
                    }

                }
                #endregion
                // Without Complete, disposing the scope rolls back both the answer and the file
                // changes, and an exception anywhere above skips this line.
                scope.Complete();
            }

            return codigoRespuesta;

        }
        /// <summary>
        /// Matches on CodigoAnteproyecto, not on the answer's own Codigo, and returns the result of
        /// Retrieve as shaped by the given projection.
        /// </summary>
        public RespuestaEmergenciaDTO ObtenerPorAnteproyecto(short codigo, System.Linq.Expressions.Expression<Func<RespuestaEmergencia, RespuestaEmergenciaDTO>> select)
        {
            RespuestaEmergenciaDTO item = null;
            using (DAL.Repository<Entities.RespuestaEmergencia> db = new DAL.Repository<Entities.RespuestaEmergencia>())
            {
                item = db.Retrieve(x => x.CodigoAnteproyecto == codigo, select);
            };
            return item;
        }

    }
}
