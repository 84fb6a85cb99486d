/*
 * A stored file, name and bytes, referenced through an int CodigoAltoImpacto.
 */
namespace Entities
{
    public class ArchivoAltoImpacto
    {
        public short Codigo { get; set; }
        public int CodigoAltoImpacto { get; set; }
        public string ArchivoNombre { get; set; }
        public byte[] Archivo { get; set; }
    }
}
