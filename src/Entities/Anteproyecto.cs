/*
 * Maps an anteproyecto: its folio, title, text sections, authorization flag and owning
 * dependencia, plus the AIRs that point back to it through CodigoAnteproyecto.
 */
using System.Collections.Generic;

namespace Entities
{
    public class Anteproyecto
    {
        /// <summary>
        /// Contexto marks this key ValueGeneratedNever, so it must be assigned in code before
        /// insert.
        /// </summary>
        public short Codigo { get; set; }
        public string Folio { get; set; }
        public string Titulo { get; set; }
        public string Resumen { get; set; }
        public string Agradecimientos { get; set; }
        public string Autores { get; set; }
        public string Bibliografia { get; set; }
        public string Conclusion { get; set; }
        public string Introduccion { get; set; }
        public string Justificacion { get; set; }
        public string ObjetoEstudio { get; set; }
        public string PlanteamientoProblema { get; set; }
        public bool Autorizado { get; set; }
        public short CodigoDependencia { get; set; }
        public ICollection<AIR> AIR { get; set; }
    }
}
