/*
 * Reads and saves the RespuestaImpactoMedio answer for a CalculadoraImpacto questionnaire, keyed
 * by CodigoCuestionario, together with its attached files. Guardar resolves the session user to a
 * Usuario code and requires it to be a Dependencia enlace. It then traces the questionnaire
 * through its AIR to the Anteproyecto and requires that the Anteproyecto belong to the same
 * Dependencia, throwing RespuestaImpactoException otherwise. The answer upsert and the file sync
 * run in one TransactionScope. ObtenerPorID and ObtenerPorAir both find answers by questionnaire
 * code; ObtenerPorAir first picks a calculator for the given AIR.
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
    public class RespuestasImpactoMedio
    {
        //Metodo para obtener respuesta por ID
        public RespuestaImpactoMedioDTO ObtenerPorID(short id, System.Linq.Expressions.Expression<Func<RespuestaImpactoMedio, RespuestaImpactoMedioDTO>> select)
        {
            RespuestaImpactoMedioDTO item = new RespuestaImpactoMedioDTO();
            using (DAL.Repository<Entities.RespuestaImpactoMedio> db = new DAL.Repository<Entities.RespuestaImpactoMedio>())
            {
                item = db.Retrieve(x => x.CodigoCuestionario == id, select);
            };
            return item;
        }

        /// <summary>
        /// Returns the answer's Codigo, which also keys the file rows below. item.Codigo is updated
        /// too when a new row is created.
        /// </summary>
        public int Guardar(RespuestaImpactoMedioDTO item, string user)
        {
            int idimpactomedio = 0;
            // The logged user name comes from the web session, so this needs a live HttpContext
            // with that session entry set.
            string usuarioLogueado = HttpContext.Current.Session["MIRSession"].ToString();
            short idusuario = 0;

            short codigoEnlaceLogueado = 0;


            #region Data Validation 
            
            #region Validar codigo de enlace logueado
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
                // Zero stays a placeholder only until the null check below throws, so later steps
                // always compare against a real Dependencia code.
                codigoEnlaceLogueado = (dependencia == null) ? (short)0 : dependencia.Codigo;
                if (dependencia == null)
                {
                    throw new RespuestaImpactoException("Solo el enlace Puede Realizar Acciones de Guardado de Cuestionarios de Impacto");
                }
            }
            #endregion
            #region determinar si el codigo de cuestionario pertenece a la dependencia del usuario
            using (DAL.Repository<Entities.CalculadoraImpacto> db = new DAL.Repository<Entities.CalculadoraImpacto>())
            {
                // Ownership is traced from the questionnaire through its AIR to the Anteproyecto,
                // and that Anteproyecto's CodigoDependencia is compared with the enlace's
                // Dependencia code.
                if (db.Retrieve(x => x.Codigo == item.CodigoCuestionario).AIR.Anteproyecto.CodigoDependencia!= codigoEnlaceLogueado)
                {
                    throw new RespuestaImpactoException("Solo el enlace de esta Dependencia tiene permiso de realizar esta acción");
                }
            }
            #endregion
            #endregion
            using (var scope = new TransactionScope())
            {
                #region Respuesta Impacto Medio
                using (DAL.Repository<Entities.RespuestaImpactoMedio> db = new DAL.Repository<Entities.RespuestaImpactoMedio>())
                {
                    // The lookup uses CodigoCuestionario, not item.Codigo, so a second save for
                    // the same questionnaire updates the existing row instead of adding another.
                    var itemSave = db.Retrieve(x => x.CodigoCuestionario == item.CodigoCuestionario);
                    bool esNuevo = itemSave == null;

                    if (esNuevo)
                    {
                        itemSave = new Entities.RespuestaImpactoMedio();
                    }

                    // Autorizado is taken from the caller on every save, for new and existing rows
                    // alike.
                    itemSave.Autorizado = item.Autorizado;
                    itemSave.CodigoCuestionario = item.CodigoCuestionario;

                    // Only the listed question properties are copied: 1 to 9, 11 and 22 to 97.
                    // Numbers such as 10 or 12 to 21 are not touched by this method.
                    itemSave.pregunta1 = item.pregunta1;
                    itemSave.pregunta2 = item.pregunta2;
                    itemSave.pregunta3 = item.pregunta3;
                    itemSave.pregunta4 = item.pregunta4;
                    itemSave.pregunta5 = item.pregunta5;
                    itemSave.pregunta6 = item.pregunta6;
                    itemSave.pregunta7 = item.pregunta7;
                    itemSave.pregunta8 = item.pregunta8;
                    itemSave.pregunta9 = item.pregunta9;
                    itemSave.pregunta11 = item.pregunta11;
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
                    itemSave.pregunta51 = item.pregunta51;
                    itemSave.pregunta52 = item.pregunta52;
                    itemSave.pregunta53 = item.pregunta53;
                    itemSave.pregunta54 = item.pregunta54;
                    itemSave.pregunta55 = item.pregunta55;
                    itemSave.pregunta56 = item.pregunta56;
                    itemSave.pregunta57 = item.pregunta57;
                    itemSave.pregunta58 = item.pregunta58;
                    itemSave.pregunta59 = item.pregunta59;
                    itemSave.pregunta60 = item.pregunta60;
                    itemSave.pregunta61 = item.pregunta61;
                    itemSave.pregunta62 = item.pregunta62;
                    itemSave.pregunta63 = item.pregunta63;
                    itemSave.pregunta64 = item.pregunta64;
                    itemSave.pregunta65 = item.pregunta65;
                    itemSave.pregunta66 = item.pregunta66;
                    itemSave.pregunta67 = item.pregunta67;
                    itemSave.pregunta68 = item.pregunta68;
                    itemSave.pregunta69 = item.pregunta69;
                    itemSave.pregunta70 = item.pregunta70;
                    itemSave.pregunta71 = item.pregunta71;
                    itemSave.pregunta72 = item.pregunta72;
                    itemSave.pregunta73 = item.pregunta73;
                    itemSave.pregunta74 = item.pregunta74;
                    itemSave.pregunta75 = item.pregunta75;
                    itemSave.pregunta76 = item.pregunta76;
                    itemSave.pregunta77 = item.pregunta77;
                    itemSave.pregunta78 = item.pregunta78;
                    itemSave.pregunta79 = item.pregunta79;
                    itemSave.pregunta80 = item.pregunta80;
                    itemSave.pregunta81 = item.pregunta81;
                    itemSave.pregunta82 = item.pregunta82;
                    itemSave.pregunta83 = item.pregunta83;
                    itemSave.pregunta84 = item.pregunta84;
                    itemSave.pregunta85 = item.pregunta85;
                    itemSave.pregunta86 = item.pregunta86;
                    itemSave.pregunta87 = item.pregunta87;
                    itemSave.pregunta88 = item.pregunta88;
                    itemSave.pregunta89 = item.pregunta89;
                    itemSave.pregunta90 = item.pregunta90;
                    itemSave.pregunta91 = item.pregunta91;
                    itemSave.pregunta92 = item.pregunta92;
                    itemSave.pregunta93 = item.pregunta93;
                    itemSave.pregunta94 = item.pregunta94;
                    itemSave.pregunta95 = item.pregunta95;
                    itemSave.pregunta96 = item.pregunta96;
                    itemSave.pregunta97 = item.pregunta97;

                    if (esNuevo)   // if the object is new
                    {
                        db.Create(itemSave);
                        item.Codigo = itemSave.Codigo;

                    }
                    else                    // if object already exists
                    {
                        db.Update(itemSave, x => x.First(y => y.Codigo == itemSave.Codigo));

                    }
                    // idimpactomedio, not item.Codigo, links the files below, so it is set on both
                    // the create and the update path.
                    idimpactomedio = itemSave.Codigo;
                }
                #endregion
                #region Archivos Impacto Medio
                using (DAL.Repository<Entities.ArchivoImpactoMedio> db = new DAL.Repository<Entities.ArchivoImpactoMedio>())
                {
                    // Stored files are matched to incoming ones by ArchivoNombre. A name present
                    // in both is updated in place, a new name is created, and a stored name
                    // missing from item.Archivos is deleted in the next loop.
                    var SavedDetails = db.Filter(x => x.CodigoImpactoMedio == idimpactomedio);
                    foreach (ArchivoImpactoMedioDTO det in item.Archivos)
                    {
                        //verificar si es que el detalle ya existe
                        var savedDet = SavedDetails.FirstOrDefault(x => x.ArchivoNombre == det.ArchivoNombre);
                        if (savedDet == null)
                        {
                            // save a new Detail
                            savedDet = new ArchivoImpactoMedio();
                            savedDet.Archivo = det.Archivo;
                            savedDet.ArchivoNombre = det.ArchivoNombre;
                            savedDet.CodigoImpactoMedio = idimpactomedio;
                            db.Create(savedDet);
                        }
                        else
                        {
                            //validar archivo no sea null y si va a ser necesario actualizar archivo (se itera aunque no se cambie)
                            savedDet.Archivo = (det.Archivo == null) ? savedDet.Archivo : det.Archivo;
                            // The update locates the row by its own Codigo, not by file name.
                            db.Update(savedDet, x => x.First(y => y.Codigo == savedDet.Codigo));
                        }
                    }
                    //procesar las eliminaciones
                    foreach (var eliminar in SavedDetails)
                    {
                        // For example, stored {x.docx, y.docx} with incoming {y.docx} deletes
                        // x.docx, and an empty incoming list deletes every file of this answer.
                        if (item.Archivos.FirstOrDefault(x => x.ArchivoNombre == eliminar.ArchivoNombre) == null)
                        {
                            db.Delete(eliminar);
                        }
                    }

                }
                #endregion
                // Only reaching Complete commits the answer and the file changes together; any
                // exception above rolls both back when the scope is disposed.
                scope.Complete();
            }


            return idimpactomedio;
        }
        /// <summary>
        /// Turns an AIR code into a calculator and then into its answer, returning null when no
        /// CalculadoraImpacto has that CodigoAIR.
        /// </summary>
        public RespuestaImpactoMedioDTO ObtenerPorAir(short codigoair,System.Linq.Expressions.Expression<Func<RespuestaImpactoMedio, RespuestaImpactoMedioDTO>> select)
        {
            RespuestaImpactoMedioDTO item = null;
            Int32 idCalc = 0;
            using (DAL.Repository<Entities.CalculadoraImpacto> db = new DAL.Repository<Entities.CalculadoraImpacto>())
            {
                // When several calculators share the AIR, the last one returned by Filter is used.
                var calc = db.Filter(y => y.CodigoAIR == codigoair).LastOrDefault();
                if (calc == null) return null;
                idCalc = calc.Codigo;
            }
            using (DAL.Repository<Entities.RespuestaImpactoMedio> db = new DAL.Repository<Entities.RespuestaImpactoMedio>())
            {
                // The calculator's Codigo is matched against CodigoCuestionario, the same key
                // under which Guardar stores answers.
                item = db.Retrieve(x => x.CodigoCuestionario == idCalc, select);
            };
            return item;
        }

    }
}
