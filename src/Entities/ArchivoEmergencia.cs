/*
 * A stored file, name and bytes, tied to a record by CodigoEmergencia.
 */
namespace Entities
{
    public class ArchivoEmergencia
    {
        public short Codigo { get; set; }
        public short CodigoEmergencia { get; set; }
        public string ArchivoNombre { get; set; }
        public byte[] Archivo { get; set; }
    }
}
