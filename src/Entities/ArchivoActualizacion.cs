/*
 * A stored file, name and bytes, tied by CodigoActualizacion to its update.
 */
namespace Entities
{
    public class ArchivoActualizacion
    {
        public short Codigo { get; set; }
        public short CodigoActualizacion { get; set; }
        public string ArchivoNombre { get; set; }
        public byte[] Archivo { get; set; }
    }
}
