/*
 * Visit counter for one dependencia, keyed by its own Codigo.
 */
namespace Entities
{
    public class DependenciaVisita
    {
        public short Codigo { get; set; }
        public short CodigoDependencia { get; set; }
        public short Visitas { get; set; }
    }
}
