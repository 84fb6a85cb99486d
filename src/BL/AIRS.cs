/*
 * Business logic for AIR records, built on the DAL's generic Repository. Query methods take a
 * caller-supplied projection from the AIR entity to AIRDTO and filter rows by authorization,
 * status, current-user stage and procedure type. Save methods load an AIR by Codigo, copy selected
 * DTO fields, then create or update it. Several methods read the logged-in user from the
 * "MIRSession" session value and look up the Dependencia where that user is titular or enlace,
 * which decides what they may see or do. ObtenerCiclodeVidaAIR computes elapsed and limit days for
 * a record's current stage from the stored dates and day counters that the save methods maintain.
 */
using DAL;
using Entities;
using Entities.DTO;
using Entities.Enums;
using Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Transactions;

namespace BL
{
    /// <summary>
    /// Each method opens and disposes its own repositories, so an instance carries no data between
    /// calls.
    /// </summary>
    public class AIRS
    {
        /// <summary>
        /// Result of ObtenerCiclodeVidaAIR. diastranscurridos holds whole days elapsed in the
        /// current stage, truncated toward zero by the short cast. diaslimite is the limit chosen
        /// for that stage and procedure type, sumadedias a total chosen by procedure type, and
        /// fechaInicioProceso the date the count starts from. Any field the chosen branch does not
        /// set keeps its default of 0 or DateTime.MinValue.
        /// </summary>
        public class CicloVidaAIR
        {
            public short diaslimite { get; set; }
            public short diastranscurridos { get; set; }
            public DateTime fechaInicioProceso { get; set; }
            public int sumadedias { get; set; }
            /// <summary>
            /// Filled by Enlaza with every DiasLimiteEnum name mapped to its value as a short.
            /// </summary>
            public Dictionary<string, short> DiasCicloProceso { get; set; }
        }
        /// <summary>
        /// Adds one entry per name of e's enum type, pairing it with the DiasLimiteEnum value at
        /// the same position. Enum.GetNames and Enum.GetValues both order by underlying value, so
        /// when e is a DiasLimiteEnum, as in ObtenerCiclodeVidaAIR, each name meets its own value.
        /// The dictionary passed in must not already hold these names, because Dictionary.Add
        /// throws on a duplicate key.
        /// </summary>
        private void Enlaza(Dictionary<string, short> lst, Enum e)
        {
            string[] nombres = Enum.GetNames(e.GetType());
            List<DiasLimiteEnum> dias = Enum.GetValues(typeof(DiasLimiteEnum)).Cast<DiasLimiteEnum>().ToList();
            int i = 0;
            foreach (var nombre in nombres)
            {
                lst.Add(nombre, (short)dias[i]);
                i++;
            }
        }
    
        /// <summary>
        /// First branches on UsuarioActual (3, 2 or 1) to pick the stage's start date and subtract
        /// days already spent in earlier stages. It then branches on TipoTramite (1 to 4) to set
        /// diaslimite and sumadedias, and TipoTramite 1 refines the elapsed days further. A missing
        /// date falls back to DateTime.Now, which gives zero elapsed days, and a missing counter
        /// falls back to 0. Any other UsuarioActual returns only the filled DiasCicloProceso.
        /// </summary>
        public CicloVidaAIR ObtenerCiclodeVidaAIR(AIRDTO AIR)
        {
            CicloVidaAIR ciclo = new CicloVidaAIR();
            ciclo.DiasCicloProceso = new Dictionary<string, short>();
            Enlaza(ciclo.DiasCicloProceso, new DiasLimiteEnum());
            switch (AIR.UsuarioActual)
            {
                case 3:
                    // Days since FechaCreacion minus the validation days already counted. Example:
                    // created 12.5 days ago with DiasValidacionTranscurridos 4 gives 8.5, stored
                    // as 8.
                    TimeSpan dtry = DateTime.Now - (AIR.FechaCreacion ?? DateTime.Now);
                    double dieszonaUMR = dtry.TotalHours / 24;
                    double diasvalida = AIR.DiasValidacionTranscurridos ?? 0;
                    double? diasrestantesUMR = dieszonaUMR - diasvalida;
                    ciclo.fechaInicioProceso = AIR.FechaCreacion ?? DateTime.Now;
                    ciclo.diastranscurridos = (short)diasrestantesUMR;
                    switch (AIR.TipoTramite)
                    {
                        case 1:
                            // For TipoTramite 1 before a DOF publication date exists, dictamen
                            // days are also subtracted. Continuing the example with
                            // DiasDictamenTranscurridos 2 gives 6.5, stored as 6, against a limit
                            // of 10.
                            if (AIR.FechaPublicacionDOF == null)
                            {
                                TimeSpan dtry3 = DateTime.Now - (AIR.FechaCreacion ?? DateTime.Now);
                                double dieszonaUMR2 = dtry3.TotalHours / 24;
                                double diasvalida2 = AIR.DiasValidacionTranscurridos ?? 0;
                                double? diasrestantesUMR2 = dieszonaUMR2 - diasvalida2;


                                double diasdictamen = AIR.DiasDictamenTranscurridos ?? 0;
                                double? diasrestantesUMR3 = diasrestantesUMR2 - diasdictamen;
                                ciclo.fechaInicioProceso = AIR.FechaCreacion ?? DateTime.Now;
                                ciclo.diastranscurridos = (short)diasrestantesUMR3;
                                ciclo.diaslimite = 10;
                            }
                            else
                            {
                                // Once FechaPublicacionDOF is set, the count restarts from that
                                // date alone and the limit is 20 days.
                                TimeSpan dtry2 = DateTime.Now - (AIR.FechaPublicacionDOF ?? DateTime.Now);
                                double diasrestantesUMR2 = dtry2.TotalHours / 24;
                                ciclo.fechaInicioProceso = AIR.FechaPublicacionDOF.Value;
                                ciclo.diastranscurridos = (short)diasrestantesUMR2;
                                ciclo.diaslimite = 20;
                            }
                            // sumadedias is fixed per TipoTramite at 46, 20, 56 and 25 for types 1
                            // to 4, in every UsuarioActual branch.
                            ciclo.sumadedias = 46;
                            break;
                        case 2:
                            ciclo.diaslimite = 5;
                            ciclo.sumadedias = 20;
                            break;
                        case 3:
                            ciclo.diaslimite = 20;
                            ciclo.sumadedias = 56;
                            break;
                        case 4:
                            ciclo.diaslimite = 5;
                            ciclo.sumadedias = 25;
                            break;
                    }
                    break;
                case 2:
                    // Same pattern counted from FechaValidacion, subtracting
                    // DiasCreacionTranscurridos instead. Example: validated 9.2 days ago with 3
                    // creation days gives 6.2, stored as 6.
                    TimeSpan dtry1 = DateTime.Now - (AIR.FechaValidacion ?? DateTime.Now);
                    double dieszonaUMAR = dtry1.TotalHours / 24;
                    double diascreacion = AIR.DiasCreacionTranscurridos ?? 0;
                    double? diasrestantesUMAR = dieszonaUMAR - diascreacion;
                    ciclo.fechaInicioProceso = AIR.FechaValidacion ?? DateTime.Now;
                    ciclo.diastranscurridos = (short)diasrestantesUMAR;
                    switch (AIR.TipoTramite)
                    {
                        case 1:
                            // TipoTramite 1 also subtracts DiasDictamenTranscurridos from that
                            // figure; the DOF date plays no part at this stage.
                            TimeSpan dtry6 = DateTime.Now - (AIR.FechaValidacion ?? DateTime.Now);
                            double dieszonaUMR4 = dtry6.TotalHours / 24;
                            double diasvalida4 = AIR.DiasCreacionTranscurridos ?? 0;
                            double? diasrestantesUMR4 = dieszonaUMR4 - diasvalida4;

                            double diasdictamen4 = AIR.DiasDictamenTranscurridos ?? 0;
                            double? diasrestantesUMR6 = diasrestantesUMR4 - diasdictamen4;

                            ciclo.fechaInicioProceso = AIR.FechaValidacion ?? DateTime.Now;
                            ciclo.diastranscurridos = (short)diasrestantesUMR6;
                            ciclo.diaslimite = 10;
                            ciclo.sumadedias = 46;
                            break;
                        case 2:
                            ciclo.diaslimite = 10;
                            ciclo.sumadedias = 20;
                            break;
                        case 3:
                            ciclo.diaslimite = 20;
                            ciclo.sumadedias = 56;
                            break;
                        case 4:
                            ciclo.diaslimite = 5;
                            ciclo.sumadedias = 25;
                            break;
                    }
                    break;
                case 1:
                    // Whole days since FechaDictaminar. The TipoTramite 1 branch and the
                    // fechaDictamen check below may replace this value.
                    TimeSpan dtry2x = DateTime.Now - (AIR.FechaDictaminar ?? DateTime.Now);
                    double dieszonaUMRx = dtry2x.TotalHours / 24;

                    ciclo.fechaInicioProceso = AIR.FechaDictaminar ?? DateTime.Now;
                    ciclo.diastranscurridos = (short)dieszonaUMRx;
                    switch (AIR.TipoTramite)
                    {
                        case 1:
                            // Without a DOF date, TipoTramite 1 counts from FechaCreacion minus
                            // validation and dictamen days, as in the UsuarioActual 3 case.
                            if (AIR.FechaPublicacionDOF == null)
                            {
                                TimeSpan dtry3x = DateTime.Now - (AIR.FechaCreacion ?? DateTime.Now);
                                double dieszonaUMR2 = dtry3x.TotalHours / 24;
                                double diasvalida2 = AIR.DiasValidacionTranscurridos ?? 0;
                                double? diasrestantesUMR2 = dieszonaUMR2 - diasvalida2;


                                double diasdictamen = AIR.DiasDictamenTranscurridos ?? 0;
                                double? diasrestantesUMR3 = diasrestantesUMR2 - diasdictamen;
                                ciclo.fechaInicioProceso = AIR.FechaCreacion ?? DateTime.Now;
                                ciclo.diastranscurridos = (short)diasrestantesUMR3;
                            }
                            else
                            {
                                // With a DOF date, the count starts DiasCuestionarioTranscurridos
                                // days after publication and is added to the dictamen days already
                                // stored. Example: published 30 days ago with 10 questionnaire
                                // days leaves 20, and 3 stored dictamen days make 23.
                                // GuardarDictamenFinal stores the same sum when the dictamen
                                // closes.
                                DateTime mas10dias = AIR.FechaPublicacionDOF ?? DateTime.Now;
                                mas10dias = mas10dias.AddDays(AIR.DiasCuestionarioTranscurridos ?? 0);
                                TimeSpan difenrencia = DateTime.Now - mas10dias;
                                double dias = difenrencia.TotalHours / 24;
                                ciclo.fechaInicioProceso = AIR.FechaDictaminar ?? DateTime.Now;
                                ciclo.diastranscurridos = (short)((AIR.DiasDictamenTranscurridos ?? 0) + (short)dias);
                            }
                            // At this stage the limits for types 1 to 4 are 6, 6, 16 and 5 days,
                            // lower than the earlier stages' limits for types 1 and 3.
                            ciclo.diaslimite = 6;
                            ciclo.sumadedias = 46;
                            break;
                        case 2:
                            ciclo.diaslimite = 6;
                            ciclo.sumadedias = 20;
                            break;
                        case 3:
                            ciclo.diaslimite = 16;
                            ciclo.sumadedias = 56;
                            break;
                        case 4:
                            ciclo.diaslimite = 5;
                            ciclo.sumadedias = 25;
                            break;
                    }

                    // Once a dictamen date exists, the stored DiasDictamenTranscurridos (or 0)
                    // replaces the live count, so the figure stops growing after the dictamen is
                    // issued.
                    if (AIR.fechaDictamen != null)
                    {
                        ciclo.diastranscurridos = AIR.DiasDictamenTranscurridos ?? 0;
                    }

                    break;
            }
            return ciclo;
        }

        /// <summary>
        /// Returns every AIR row projected through select, with no filtering.
        /// </summary>
        public List<AIRDTO> Filter(Expression<Func<AIR, AIRDTO>> select)
        {

            var entidad = new List<AIRDTO>();

            using (Repository<AIR> repo = new Repository<AIR>())
            {
                entidad = repo.Filter(select);
            }

            return entidad;
        }

        /// <summary>
        /// Matches on CodigoAnteproyecto and returns the last projected row the repository yields,
        /// or null when nothing matches.
        /// </summary>
        public AIRDTO ObtenerPorIDDictamen(Int16 id, Expression<Func<AIR, AIRDTO>> select)
        {
            var entidad = new AIRDTO();

            using (Repository<AIR> repo = new Repository<AIR>())
            {
                entidad = repo.Filter(x => x.CodigoAnteproyecto == id, select).LastOrDefault();
            }

            return entidad;
        }

        /// <summary>
        /// Looks up by the AIR's own Codigo rather than by draft code; returns null when absent.
        /// </summary>
        public AIRDTO ObtenerPorIDDictamenActualizacion(Int16 id, Expression<Func<AIR, AIRDTO>> select)
        {
            var entidad = new AIRDTO();

            using (Repository<AIR> repo = new Repository<AIR>())
            {
                entidad = repo.Filter(x => x.Codigo == id, select).LastOrDefault();
            }

            return entidad;
        }

        /// <summary>
        /// Returns authorized drafts outside TipoTramite 4. Grouping and ordering run in memory on
        /// the projected DTOs, so select must fill CodigoAnteproyecto and Codigo. Each draft keeps
        /// only its AIR with the highest Codigo. Example: AIRs 7 and 12 for draft 5 return only 12.
        /// </summary>
        public List<AIRDTO> FilterConsulta(Expression<Func<AIR, AIRDTO>> select)
        {

            var entidad = new List<AIRDTO>();

            using (Repository<AIR> repo = new Repository<AIR>())
            {
                entidad = repo.Filter(x => x.Anteproyecto.Autorizado == true && x.TipoTramite != 4, select).GroupBy(air => air.CodigoAnteproyecto).Select(group => group.OrderByDescending(y => y.Codigo).FirstOrDefault()).ToList();
            }

            return entidad;
        }

        /// <summary>
        /// Returns authorized drafts of TipoTramite 4, giving every matching AIR rather than one
        /// per draft.
        /// </summary>
        public List<AIRDTO> FilterConsultaActualizacion(Expression<Func<AIR, AIRDTO>> select)
        {

            var entidad = new List<AIRDTO>();

            using (Repository<AIR> repo = new Repository<AIR>())
            {
                entidad = repo.Filter(x => x.Anteproyecto.Autorizado == true && x.TipoTramite == 4, select);
            }

            return entidad;
        }

        /// <summary>
        /// Returns records open to the public: authorized, flagged ConsultaPublica, and either in
        /// public consultation or closed.
        /// </summary>
        public List<AIRDTO> FilterCiuadadano(Expression<Func<AIR, AIRDTO>> select)
        {

            var entidad = new List<AIRDTO>();

            using (Repository<AIR> repo = new Repository<AIR>())
            {
                entidad = repo.Filter(x => x.Anteproyecto.Autorizado == true && x.ConsultaPublica == true && (x.Estatus == AIREstatus.EnConsultaPublica || x.Estatus == AIREstatus.CloseAIRTerminado), select);
            }

            return entidad;
        }

        /// <summary>
        /// Identifies the caller from the MIRSession session value, which must be present and must
        /// match a Usuario, since both are dereferenced directly. An enlace of any Dependencia gets
        /// an empty list. A titular of a Dependencia with DependenciaUMR entries sees every record
        /// in CalculoDePreregistro with UsuarioActual 1. Everyone else sees their own dependency's
        /// records with UsuarioActual 2, and a user who is titular nowhere filters on dependency
        /// code 0.
        /// </summary>
        public List<AIRDTO> FilterporTitularDependencia(string userid, Expression<Func<AIR, AIRDTO>> select)
        {

            var entidad = new List<AIRDTO>();

            string usuarioLogueado = HttpContext.Current.Session["MIRSession"].ToString();

            Int16 idusuario = 0;
            Int16 codigoDependencia = 0;
            using (Repository<Usuario> repo = new Repository<Usuario>())
            {
                var usuario = repo.Retrieve(x => x.UsuarioNombre == usuarioLogueado);
                idusuario = usuario.Codigo;
            }

            using (Repository<Dependencia> repo2 = new Repository<Dependencia>())
            {

                var tieneDependencia = repo2.Retrieve(x => x.CodigoUsuarioTitular == idusuario); //usuario
                var esEnlace = repo2.Retrieve(x => x.CodigoUsuarioEnlace == idusuario);  //esEnlace
                codigoDependencia = tieneDependencia == null ? (Int16)0 : tieneDependencia.Codigo;
                // The enlace check runs before any AIR query, so it wins even when the same user
                // is also a titular.
                if (esEnlace != null)
                {
                    return entidad;
                }
                using (Repository<AIR> repo = new Repository<AIR>())
                {
                    if (tieneDependencia != null && tieneDependencia.DependenciaUMR.Count > 0)
                    {
                        entidad = repo.Filter(x => x.Estatus == AIREstatus.CalculoDePreregistro && x.UsuarioActual == 1, select);
                    }
                    else
                    {
                        entidad = repo.Filter(x => x.Anteproyecto.CodigoDependencia == codigoDependencia && x.Estatus == AIREstatus.CalculoDePreregistro && x.UsuarioActual == 2, select);
                    }
                }
            }

            return entidad;
        }
        /// <summary>
        /// Only a titular of a Dependencia with DependenciaUMR entries gets results: records with
        /// UsuarioActual 1 that are in public consultation or closed, excluding TipoTramite 4.
        /// Anyone else gets an empty list. Session and user lookup follow the same rules as
        /// FilterporTitularDependencia.
        /// </summary>
        public List<AIRDTO> FilterDictaminar(string userid, Expression<Func<AIR, AIRDTO>> select)
        {

            var entidad = new List<AIRDTO>();

            string usuarioLogueado = HttpContext.Current.Session["MIRSession"].ToString();

            Int16 idusuario = 0;
            using (Repository<Usuario> repo = new Repository<Usuario>())
            {
                var usuario = repo.Retrieve(x => x.UsuarioNombre == usuarioLogueado);
                idusuario = usuario.Codigo;
            }

            using (Repository<Dependencia> repo2 = new Repository<Dependencia>())
            {

                var tieneDependencia = repo2.Retrieve(x => x.CodigoUsuarioTitular == idusuario); //usuario

                using (Repository<AIR> repo = new Repository<AIR>())
                {
                    if (tieneDependencia != null && tieneDependencia.DependenciaUMR.Count > 0)
                    {
                        entidad = repo.Filter(x => x.UsuarioActual == 1 && (x.Estatus == AIREstatus.EnConsultaPublica || x.Estatus == AIREstatus.CloseAIRTerminado) && x.TipoTramite != 4, select);
                    }
                }
            }

            return entidad;
        }

        /// <summary>
        /// Same rules as FilterDictaminar, limited to TipoTramite 4.
        /// </summary>
        public List<AIRDTO> FilterDictaminarActualizacion(string userid, Expression<Func<AIR, AIRDTO>> select)
        {

            var entidad = new List<AIRDTO>();

            string usuarioLogueado = HttpContext.Current.Session["MIRSession"].ToString();

            Int16 idusuario = 0;
            using (Repository<Usuario> repo = new Repository<Usuario>())
            {
                var usuario = repo.Retrieve(x => x.UsuarioNombre == usuarioLogueado);
                idusuario = usuario.Codigo;
            }

            using (Repository<Dependencia> repo2 = new Repository<Dependencia>())
            {

                var tieneDependencia = repo2.Retrieve(x => x.CodigoUsuarioTitular == idusuario); //usuario

                using (Repository<AIR> repo = new Repository<AIR>())
                {
                    if (tieneDependencia != null && tieneDependencia.DependenciaUMR.Count > 0)
                    {
                        entidad = repo.Filter(x => x.UsuarioActual == 1 && (x.Estatus == AIREstatus.EnConsultaPublica || x.Estatus == AIREstatus.CloseAIRTerminado) && x.TipoTramite == 4, select);
                    }
                }
            }

            return entidad;
        }

        /// <summary>
        /// Returns closed records with UsuarioActual 1 and TipoTramite 3 or above from the
        /// dependency where the caller is enlace. A caller who is not an enlace filters on
        /// dependency code 0.
        /// </summary>
        public List<AIRDTO> ObtenerProyectosActualizacionPeriodica(string userid, Expression<Func<AIR, AIRDTO>> select)
        {

            var entidad = new List<AIRDTO>();

            string usuarioLogueado = HttpContext.Current.Session["MIRSession"].ToString();

            Int16 idusuario = 0;
            Int16 codigoDependencia = 0;
            using (Repository<Usuario> repo = new Repository<Usuario>())
            {
                var usuario = repo.Retrieve(x => x.UsuarioNombre == usuarioLogueado);
                idusuario = usuario.Codigo;
            }

            using (Repository<Dependencia> repo2 = new Repository<Dependencia>())
            {

                var esEnlace = repo2.Retrieve(x => x.CodigoUsuarioEnlace == idusuario); //esEnlace
                codigoDependencia = esEnlace == null ? (Int16)0 : esEnlace.Codigo;
                using (Repository<AIR> repo = new Repository<AIR>())
                {

                    entidad = repo.Filter(x => x.UsuarioActual == 1 && x.Estatus == AIREstatus.CloseAIRTerminado && x.TipoTramite >= 3 && x.Anteproyecto.CodigoDependencia == codigoDependencia, select);

                }
            }

            return entidad;
        }
        /// <summary>
        /// Matches on Codigo like ObtenerPorIDDictamenActualizacion; returns null when absent.
        /// </summary>
        public AIRDTO ObtenerPorAIRID(Int16 id, Expression<Func<AIR, AIRDTO>> select)
        {
            var entidad = new AIRDTO();

            using (Repository<AIR> repo = new Repository<AIR>())
            {
                entidad = repo.Filter(x => x.Codigo == id, select).LastOrDefault();
            }

            return entidad;
        }

        /// <summary>
        /// Returns the last AIR the repository yields for the draft, skipping TipoTramite 4, or
        /// null when there is none.
        /// </summary>
        public AIRDTO ObtenerPorID(Int16 id, Expression<Func<AIR, AIRDTO>> select)
        {
            var entidad = new AIRDTO();

            using (Repository<AIR> repo = new Repository<AIR>())
            {
                entidad = repo.Filter(x => x.CodigoAnteproyecto == id && x.TipoTramite != 4, select).LastOrDefault();
            }

            return entidad;
        }
        /// <summary>
        /// Returns the last AIR for the draft with TipoTramite 3 or above, so unlike ObtenerPorID
        /// it includes TipoTramite 4.
        /// </summary>
        public AIRDTO ObtenerAIRidCalculadoraDictamen(Int16 id, Expression<Func<AIR, AIRDTO>> select)
        {
            var entidad = new AIRDTO();

            using (Repository<AIR> repo = new Repository<AIR>())
            {
                entidad = repo.Filter(x => x.CodigoAnteproyecto == id && x.TipoTramite >= 3, select).LastOrDefault();
            }

            return entidad;
        }

        /// <summary>
        /// Upsert keyed by Codigo: loads the stored AIR or starts a new one, overwrites the fields
        /// listed below from the DTO, then creates it when its Codigo is 0 and updates it
        /// otherwise. Fields not copied here keep their stored values, such as the dictamen and
        /// publicity files, fechaPublicacion and Actualizado. A DTO Codigo that matches no row also
        /// creates a new record. Returns the entity's Codigo after the save.
        /// </summary>
        public int Guardar(AIRDTO item)
        {

            using (Repository<AIR> repo = new Repository<AIR>())
            {
                var itemSave = repo.Retrieve(x => x.Codigo == item.Codigo);

                if (itemSave == null)
                {
                    itemSave = new AIR();
                }

                itemSave.CodigoAnteproyecto = item.CodigoAnteproyecto;
                itemSave.TipoRegulacion = item.TipoRegulacion;
                itemSave.TipoOrdenamiento = item.TipoOrdenamiento;
                itemSave.ComentarioOrdenamiento = item.ComentarioOrdenamiento;
                itemSave.TipoTramite = item.TipoTramite;
                itemSave.CodigoTramite = item.CodigoTramite;
                itemSave.AltoImpacto = item.AltoImpacto;
                itemSave.Estatus = item.Estatus;
                itemSave.UsuarioActual = item.UsuarioActual;
                itemSave.ConsultaPublica = item.ConsultaPublica;
                itemSave.ConsultaDependencia = item.ConsultaDependencia;
                itemSave.publicidad = item.publicidad;
                itemSave.fechaDictamen = item.fechaDictamen;
                itemSave.FechaDictaminar = item.FechaDictaminar;
                itemSave.FechaCreacion = item.FechaCreacion;
                itemSave.FechaValidacion = item.FechaValidacion;
                itemSave.DiasCreacionTranscurridos = item.DiasCreacionTranscurridos;
                itemSave.DiasValidacionTranscurridos = item.DiasValidacionTranscurridos;
                itemSave.DiasDictamenTranscurridos = item.DiasDictamenTranscurridos;
                itemSave.FechaPublicacionDOF = item.FechaPublicacionDOF;
                itemSave.DiasCuestionarioTranscurridos = item.DiasCuestionarioTranscurridos;
                itemSave.JustificaPublicacion = item.JustificaPublicacion;

                itemSave.AIRpadre = item.AIRpadre;

                if (itemSave.Codigo == 0)
                {
                    repo.Create(itemSave);
                }
                else
                {
                    repo.Update(itemSave, x => x.First(y => y.Codigo == itemSave.Codigo));
                }

                return itemSave.Codigo;
            }
        }

        /// <summary>
        /// Updates only the consultation flags and publicidad. fechaPublicacion is stamped with the
        /// current time the first time ConsultaPublica is saved as true. It is neither overwritten
        /// later nor cleared when the flag is turned off.
        /// </summary>
        public int GuardarConsultaPublica(AIRDTO item)
        {

            using (Repository<AIR> repo = new Repository<AIR>())
            {
                var itemSave = repo.Retrieve(x => x.Codigo == item.Codigo);

                if (itemSave == null)
                {
                    itemSave = new AIR();
                }

                itemSave.ConsultaPublica = item.ConsultaPublica;
                itemSave.ConsultaDependencia = item.ConsultaDependencia;
                itemSave.publicidad = item.publicidad;

                if (itemSave.ConsultaPublica)
                {

                    if (!itemSave.fechaPublicacion.HasValue)
                    {
                        itemSave.fechaPublicacion = DateTime.Now;
                    }
                }

                if (itemSave.Codigo == 0)
                {
                    repo.Create(itemSave);
                }
                else
                {
                    repo.Update(itemSave, x => x.First(y => y.Codigo == itemSave.Codigo));
                }

                return itemSave.Codigo;
            }
        }


        /// <summary>
        /// Updates only FechaPublicacionDOF, which makes ObtenerCiclodeVidaAIR count TipoTramite 1
        /// from the publication date.
        /// </summary>
        public int GuardarfechaDof(AIRDTO item)
        {

            using (Repository<AIR> repo = new Repository<AIR>())
            {
                var itemSave = repo.Retrieve(x => x.Codigo == item.Codigo);

                if (itemSave == null)
                {
                    itemSave = new AIR();
                }
                itemSave.FechaPublicacionDOF = item.FechaPublicacionDOF;

                if (itemSave.Codigo == 0)
                {
                    repo.Create(itemSave);
                }
                else
                {
                    repo.Update(itemSave, x => x.First(y => y.Codigo == itemSave.Codigo));
                }

                return itemSave.Codigo;
            }
        }

        /// <summary>
        /// Stores the partial dictamen file. The caller must be titular of a Dependencia with
        /// DependenciaUMR entries, or AIRException is thrown before anything is written. The same
        /// check guards GuardarDictamenFinal and GuardarConstanciaPublicidad.
        /// </summary>
        public void GuardarDictamenParcial(AIRDTO item)
        {
            string usuarioLogueado = HttpContext.Current.Session["MIRSession"].ToString();

            Int16 idusuario = 0;

            using (Repository<Usuario> repo = new Repository<Usuario>())
            {
                var usuario = repo.Retrieve(x => x.UsuarioNombre == usuarioLogueado);
                idusuario = usuario.Codigo;
            }

            using (Repository<Dependencia> repo2 = new Repository<Dependencia>())
            {

                var tieneDependencia = repo2.Retrieve(x => x.CodigoUsuarioTitular == idusuario); //usuario

                if (tieneDependencia == null || tieneDependencia.DependenciaUMR.Count <= 0)
                {
                    throw new AIRException("Solo UMAR  pueden interactuar en este proceso");
                }

            }

            // The update commits only if tran.Complete runs; an exception before that point leaves
            // the scope to roll back on dispose.
            using (TransactionScope tran = new TransactionScope())
            {
                using (Repository<AIR> repo = new Repository<AIR>())
                {
                    var itemSave = repo.Filter(x => x.Codigo == item.Codigo).FirstOrDefault();

                    itemSave.ArchivoDictamenParcial = item.ArchivoDictamenParcial;
                    itemSave.ArchivoNombreDictamenParcial = item.ArchivoNombreDictamenParcial;

                    repo.Update(itemSave, x => x.First(y => y.Codigo == item.Codigo));

                }
                tran.Complete();
            }
        }
        /// <summary>
        /// Closes an AIR in one transaction, after the same UMAR titular check as
        /// GuardarDictamenParcial. It records the dictamen days and date, sets status
        /// CloseAIRTerminado, and stores the final files and MotivoPosposicionCD.
        /// </summary>
        public void GuardarDictamenFinal(AIRDTO item)
        {
            string usuarioLogueado = HttpContext.Current.Session["MIRSession"].ToString();

            Int16 idusuario = 0;

            using (Repository<Usuario> repo = new Repository<Usuario>())
            {
                var usuario = repo.Retrieve(x => x.UsuarioNombre == usuarioLogueado);
                idusuario = usuario.Codigo;
            }

            using (Repository<Dependencia> repo2 = new Repository<Dependencia>())
            {

                var tieneDependencia = repo2.Retrieve(x => x.CodigoUsuarioTitular == idusuario); //usuario

                if (tieneDependencia == null || tieneDependencia.DependenciaUMR.Count <= 0)
                {
                    throw new AIRException("Solo UMAR  pueden interactuar en este proceso");
                }
            }


            using (TransactionScope tran = new TransactionScope())
            {
                using (Repository<AIR> repo = new Repository<AIR>())
                {
                    var itemSave = repo.Filter(x => x.Codigo == item.Codigo).FirstOrDefault();

                    // For an Anteproyecto, days are counted from the DTO's DOF date plus
                    // questionnaire days and added to the DTO's dictamen days, matching
                    // ObtenerCiclodeVidaAIR for UsuarioActual 1. Example: published 25 days ago
                    // with 10 questionnaire days and 2 prior days stores 17. A null questionnaire
                    // counter is set to 0 on the caller's DTO itself.
                    if (item.TipoTramite == (short)Enumeradores.Tramite.Anteproyecto)
                    {
                        item.DiasCuestionarioTranscurridos = item.DiasCuestionarioTranscurridos ?? 0;
                        DateTime inicio = item.FechaPublicacionDOF ?? DateTime.Now;
                        inicio = inicio.AddDays((double)item.DiasCuestionarioTranscurridos);
                        var diferencia = DateTime.Now - inicio;
                        double dias = diferencia.TotalHours / 24.0;
                        itemSave.DiasDictamenTranscurridos = (short)((item.DiasDictamenTranscurridos ?? 0) + (short)dias);

                        itemSave.fechaDictamen = DateTime.Now;
                    }
                    else
                    {
                        // Other procedure types store whole days since FechaDictaminar, so 7.8
                        // days stores 7.
                        DateTime inicio = DateTime.Now;
                        DateTime final = item.FechaDictaminar ?? DateTime.Now;
                        var dif = inicio - final;
                        double dias = dif.TotalHours / 24.0;
                        itemSave.DiasDictamenTranscurridos = (short)dias;

                        itemSave.fechaDictamen = DateTime.Now;

                        //Si es AIR avanzado
                        if (item.TipoTramite == 4)
                        {
                            // An update-type AIR (TipoTramite 4) with a parent marks the parent
                            // Actualizado inside the same transaction, so both updates commit or
                            // neither does.
                            if (item.AIRpadre != null)
                            {
                                var itemSaveauxiliar = repo.Filter(x => x.Codigo == item.AIRpadre).FirstOrDefault();

                                itemSaveauxiliar.Actualizado = true;

                                repo.Update(itemSaveauxiliar, x => x.First(y => y.Codigo == item.AIRpadre));
                            }
                        }

                    }

                    // CloseAIRTerminado is one of the statuses that FilterDictaminar,
                    // FilterCiuadadano and ObtenerProyectosActualizacionPeriodica filter on.
                    itemSave.Estatus = AIREstatus.CloseAIRTerminado;

                    itemSave.ArchivoDictamenFinal = item.ArchivoDictamenFinal;
                    itemSave.ArchivoNombreDictamenFinal = item.ArchivoNombreDictamenFinal;
                    itemSave.MotivoPosposicionCD = item.MotivoPosposicionCD;

                    repo.Update(itemSave, x => x.First(y => y.Codigo == item.Codigo));

                }
                tran.Complete();
            }
        }


        /// <summary>
        /// Stores the publicity certificate file, using the same UMAR titular check and transaction
        /// pattern as GuardarDictamenParcial.
        /// </summary>
        public void GuardarConstanciaPublicidad(AIRDTO item)
        {
            string usuarioLogueado = HttpContext.Current.Session["MIRSession"].ToString();

            Int16 idusuario = 0;

            using (Repository<Usuario> repo = new Repository<Usuario>())
            {
                var usuario = repo.Retrieve(x => x.UsuarioNombre == usuarioLogueado);
                idusuario = usuario.Codigo;
            }

            using (Repository<Dependencia> repo2 = new Repository<Dependencia>())
            {

                var tieneDependencia = repo2.Retrieve(x => x.CodigoUsuarioTitular == idusuario); //usuario

                if (tieneDependencia == null || tieneDependencia.DependenciaUMR.Count <= 0)
                {
                    throw new AIRException("Solo UMAR  pueden interactuar en este proceso");
                }

            }

            using (TransactionScope tran = new TransactionScope())
            {
                using (Repository<AIR> repo = new Repository<AIR>())
                {
                    var itemSave = repo.Filter(x => x.Codigo == item.Codigo).FirstOrDefault();

                    itemSave.ArchivoConstanciaPublicidad = item.ArchivoConstanciaPublicidad;
                    itemSave.ArchivoNombreConstanciaPublicidad = item.ArchivoNombreConstanciaPublicidad;

                    repo.Update(itemSave, x => x.First(y => y.Codigo == item.Codigo));

                }
                tran.Complete();
            }
        }
    }
}
