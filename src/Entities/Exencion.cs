/*
 * Entity keyed by Codigo, with two pregunta texts, publicacion and autorizado flags, and a
 * CodigoAnteproyecto link.
 */
namespace Entities
{
    public class Exencion
    {
        public short Codigo { get; set; }
        public string pregunta1 { get; set; }
        public string pregunta2 { get; set; }
        public bool publicacion { get; set; }
        public bool autorizado { get; set; }
        public short CodigoAnteproyecto { get; set; }
    }
}
