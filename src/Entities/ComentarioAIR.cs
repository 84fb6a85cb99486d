/*
 * A dated comment on an AIR; Contexto links it through CodigoAIR without an inverse collection.
 */
using System;

namespace Entities
{
    public class ComentarioAIR
    {
        public short Codigo { get; set; }
        public short CodigoAIR { get; set; }
        public string Comentario { get; set; }
        public DateTime fechaComentario { get; set; }
        public AIR AIR { get; set; }
    }
}
