/*
 * A state name keyed by a short Codigo, referenced from Municipio.
 */
namespace Entities
{
    public class Estado
    {
        public short Codigo { get; set; }
        public string Nombre { get; set; }
    }
}
