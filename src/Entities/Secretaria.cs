/*
 * Plain data holder pairing a short numeric code with name and description.
 */
namespace Entities
{
    public class Secretaria
    {
        public short Codigo { get; set; }
        public string Nombre { get; set; }
        public string Descripcion { get; set; }
    }
}
