/*
 * Entity keyed by Codigo, with Sector, two pregunta texts and a CodigoAnteproyecto link.
 */
namespace Entities
{
    public class Emergencia
    {
        public short Codigo { get; set; }
        public string Sector { get; set; }
        public string pregunta1 { get; set; }
        public string pregunta2 { get; set; }
        public short CodigoAnteproyecto { get; set; }
    }
}
