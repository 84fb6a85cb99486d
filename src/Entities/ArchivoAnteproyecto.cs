/*
 * A stored file, name and bytes, tied to an anteproyecto by CodigoAnteproyecto.
 */
namespace Entities
{
    public class ArchivoAnteproyecto
    {
        public short Codigo { get; set; }
        public short CodigoAnteproyecto { get; set; }
        public string ArchivoNombre { get; set; }
        public byte[] Archivo { get; set; }
    }
}
