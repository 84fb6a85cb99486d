/*
 * A comment on an anteproyecto with an optional file. Contexto keys it on CodigoAnteproyecto plus
 * Consecutivo, so each pair may appear only once.
 */
using System;

namespace Entities
{
    public class AnteproyectoComentario
    {
        public short CodigoAnteproyecto { get; set; }
        public short Consecutivo { get; set; }
        public string Comentarios { get; set; }
        public string Remitente { get; set; }
        public short Tipo { get; set; }
        public string Correo { get; set; }
        public string NombreArchivo { get; set; }
        public byte[] Archivo { get; set; }
        public bool Estatus { get; set; }
        public DateTime Fecha { get; set; }
    }
}
