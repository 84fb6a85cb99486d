/*
 * Holds answers to an emergency questionnaire for one anteproyecto, keyed by Codigo in Contexto.
 */
namespace Entities
{
    public class RespuestaEmergencia
    {
        public short Codigo { get; set; }
        public short CodigoAnteproyecto { get; set; }
        public string pregunta1 { get; set; }
        public string pregunta2 { get; set; }
        public string pregunta3 { get; set; }
        public string pregunta4 { get; set; }
        public string pregunta5 { get; set; }
        public string pregunta6 { get; set; }
        public string pregunta7 { get; set; }
        public string pregunta8 { get; set; }
        public string pregunta9 { get; set; }
        public string pregunta10 { get; set; }
        public string pregunta11 { get; set; }
        public string pregunta12 { get; set; }
        public string pregunta13 { get; set; }
        /// <summary>
        /// The numbering jumps from pregunta13 to pregunta24; each property still maps to a column
        /// with its own name, so the gap is part of the schema.
        /// </summary>
        public string pregunta24 { get; set; }
        public string pregunta25 { get; set; }
        public string pregunta26 { get; set; }
        public string pregunta27 { get; set; }
    }
}
