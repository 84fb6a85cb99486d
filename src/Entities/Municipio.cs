/*
 * Municipio name with its Estado's code, stored as a byte.
 */
namespace Entities
{
    public class Municipio
    {
        public short Codigo { get; set; }
        public byte CodigoEstado { get; set; }
        public string Nombre { get; set; }
    }
}
