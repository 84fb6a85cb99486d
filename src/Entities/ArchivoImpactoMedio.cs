/*
 * A stored file, name and bytes, referenced through an int CodigoImpactoMedio.
 */
namespace Entities
{
    public class ArchivoImpactoMedio
    {
        public short Codigo { get; set; }
        public int CodigoImpactoMedio { get; set; }
        public string ArchivoNombre { get; set; }
        public byte[] Archivo { get; set; }
    }
}
