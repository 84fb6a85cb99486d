/*
 * A stored file, name and bytes, tied to a record by CodigoExencion.
 */
namespace Entities
{
    public class ArchivoExencion
    {
        public short Codigo { get; set; }
        public short CodigoExencion { get; set; }
        public string ArchivoNombre { get; set; }
        public byte[] Archivo { get; set; }
    }
}
