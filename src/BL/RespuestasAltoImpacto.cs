/*
 * Stores and reads answers to the high-impact questionnaire, keyed by CodigoCuestionario, which
 * holds a CalculadoraImpacto code, together with their attached files. Guardar resolves the
 * MIRSession user and requires that user to be enlace of a dependency. It also requires the
 * calculator's AIR to belong to an anteproyecto of that same dependency, and it throws
 * RespuestaImpactoException otherwise. The answer row and its file list are written in one
 * TransactionScope. The read methods look answers up by questionnaire code directly, or by AIR
 * through that AIR's last calculator.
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
using System.Linq.Expressions;

namespace BL
{
    public class RespuestasAltoImpacto
    {

        /// <summary>
        /// Matches id against CodigoCuestionario, the questionnaire code, not against the answer's
        /// own Codigo.
        /// </summary>
        public RespuestaAltoImpactoDTO ObtenerPorID(short id, System.Linq.Expressions.Expression<Func<RespuestaAltoImpacto, RespuestaAltoImpactoDTO>> select)
        {
            var db = new RespuestaAltoImpactoDTO();
            using (Repository<RespuestaAltoImpacto> repository = new Repository<RespuestaAltoImpacto>())
            {
                db = repository.Retrieve(x => x.CodigoCuestionario == id, select);
            }

            return db;
        }

        /// <summary>
        /// Returns every answer row whose CodigoCuestionario equals idair, as a list, where
        /// ObtenerPorID returns a single one.
        /// </summary>
        public List<RespuestaAltoImpactoDTO> ObtenerRespuestasCuestionario(short idair,Expression<Func<RespuestaAltoImpacto, RespuestaAltoImpactoDTO>> select)
        {
            var db = new List<RespuestaAltoImpactoDTO>();


                using (Repository<RespuestaAltoImpacto> repository = new Repository<RespuestaAltoImpacto>())
                {
                    db = repository.Filter(x => x.CodigoCuestionario == idair, select);
                }

            
            return db;
        }
        /// <summary>
        /// Creates or updates the answer row for item.CodigoCuestionario and returns its Codigo.
        /// Unlike the exemption flow, an existing row is found by questionnaire code rather than by
        /// item.Codigo, and Autorizado is taken straight from item.
        /// </summary>
        public int Guardar(RespuestaAltoImpactoDTO item, string user)
        {
            int idaltoimpacto = 0;
            // Requires a MIRSession entry; its value is matched against UsuarioNombre to find the
            // user's code.
            string usuarioLogueado = HttpContext.Current.Session["MIRSession"].ToString();
            short idusuario = 0;
            short codigoDependencia = 0;
            using (var repository = new Repository<Usuario>())
            {
                var usuario = repository.Retrieve(x => x.UsuarioNombre == usuarioLogueado);
                idusuario = usuario.Codigo;
            }


            using (var repository = new Repository<Dependencia>())
            {
                // Only a dependency whose enlace is this user qualifies; titular alone is not
                // enough.
                var dependencia = repository.Retrieve(x => x.CodigoUsuarioEnlace == idusuario);
                codigoDependencia = dependencia == null ? (short)0 : dependencia.Codigo;

                // Valida que el usuario actual sea el Enlace de la dependencia que responde el cuestionario.
                if (dependencia == null)
                {
                    throw new RespuestaImpactoException("Solo el enlace Puede Realizar Acciones de Guardado de Cuestionarios de Impacto");
                }

            }

            using (var repository = new Repository<CalculadoraImpacto>())
            {
                // item.CodigoCuestionario is looked up as a CalculadoraImpacto code, and ownership
                // is traced from calculator to AIR to anteproyecto, whose CodigoDependencia must
                // equal the enlace's dependency.
                var calificacion = repository.Retrieve(x => x.Codigo == item.CodigoCuestionario);

                if (calificacion.AIR.Anteproyecto.CodigoDependencia != codigoDependencia)
                {
                    throw new RespuestaImpactoException("Solo el enlace de esta Dependencia tiene permiso de realizar esta acción");
                }
            }

            // The answer and the file changes commit together only if Complete is reached; any
            // exception before it leaves the scope uncompleted.
            using (var transaction = new TransactionScope())
            {
                using (Repository<RespuestaAltoImpacto> repository = new Repository<RespuestaAltoImpacto>())
                {
                    // When no row exists for this questionnaire a new one is created; item.Codigo
                    // plays no part in finding it.
                    var itemSave = repository.Retrieve(x => x.CodigoCuestionario == item.CodigoCuestionario);

                    bool crear = itemSave == null;
                    if (crear)
                    {
                        itemSave = new RespuestaAltoImpacto();
                    }


                    // Answer fields are copied one by one from item onto the tracked or new
                    // entity, so adding a question means adding its assignment here.
                    itemSave.Autorizado = item.Autorizado;
                    itemSave.CodigoCuestionario = item.CodigoCuestionario;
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
                    itemSave.pregunta51 = item.pregunta51;
                    itemSave.pregunta52 = item.pregunta52;
                    itemSave.pregunta53 = item.pregunta53;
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
                    itemSave.pregunta84 = item.pregunta84;
                    itemSave.pregunta85 = item.pregunta85;
                    itemSave.pregunta86 = item.pregunta86;
                    itemSave.pregunta87 = item.pregunta87;
                    itemSave.pregunta88 = item.pregunta88;                    

                    if (crear)
                    {
                        repository.Create(itemSave);
                        // The generated key is written back to item and kept in idaltoimpacto,
                        // which links the files below.
                        item.Codigo = itemSave.Codigo;
                    }
                    else
                    {
                        repository.Update(itemSave, x => x.First(y => y.Codigo == itemSave.Codigo));
                    }

                    idaltoimpacto = itemSave.Codigo;
                }

                using (var repository = new Repository<ArchivoAltoImpacto>())
                {
                    // Existing files are read before the loop, so files added in it are never
                    // removed by the deletion pass that follows.
                    var dbDetalle = repository.Filter(x => x.CodigoAltoImpacto == idaltoimpacto);

                    // Files are synced by ArchivoNombre: new names are created, known names are
                    // updated, and stored names absent from item.Archivos are deleted. Example:
                    // stored x and y, incoming y and z, gives y updated, z created and x deleted.
                    foreach (var det in item.Archivos)
                    {
                        var savedDet = dbDetalle.FirstOrDefault(x => x.ArchivoNombre == det.ArchivoNombre);
                        if (savedDet == null)
                        {
                            savedDet = new ArchivoAltoImpacto();
                            savedDet.Archivo = det.Archivo;
                            savedDet.ArchivoNombre = det.ArchivoNombre;
                            savedDet.CodigoAltoImpacto = idaltoimpacto;
                            repository.Create(savedDet);
                        }
                        else
                        {
                            // A null incoming Archivo keeps the stored content while still issuing
                            // the update.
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

                // Returns from inside the scope; the dispose that follows commits because Complete
                // was already called.
                return idaltoimpacto;
            }
        }

        /// <summary>
        /// Finds the answer for an AIR through its calculator: it takes the last CalculadoraImpacto
        /// for codigoair, then the answer whose CodigoCuestionario is that calculator's Codigo.
        /// Returns null when the AIR has no calculator, and whatever Retrieve yields when the
        /// calculator has no answer.
        /// </summary>
        public RespuestaAltoImpactoDTO ObtenerPorAir(short codigoair, System.Linq.Expressions.Expression<Func<RespuestaAltoImpacto, RespuestaAltoImpactoDTO>> select)
        {
            RespuestaAltoImpactoDTO db = null;
            int idCalc = 0;

            using (Repository<CalculadoraImpacto> repository = new Repository<CalculadoraImpacto>())
            {
                // LastOrDefault runs on the list Filter returns, so which calculator counts as
                // last depends on that list's order.
                var calc = repository.Filter(y=>  y.CodigoAIR == codigoair).LastOrDefault();
                if (calc == null) return null;
                idCalc = calc.Codigo;
            }

            using (Repository<RespuestaAltoImpacto> repository = new Repository<RespuestaAltoImpacto>())
            {
               
                db = repository.Retrieve(x => x.CodigoCuestionario == idCalc, select);
            }




            return db;
        }

    }
}
