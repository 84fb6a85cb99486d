/*
 * ComentarioAIR plus TipoTramite and CodigoAnteproyecto codes carried alongside it.
 */
namespace Entities.DTO
{
    public class ComentarioAIRDTO : ComentarioAIR
    {
        public short TipoTramite { get; set; }
        public short CodigoAnteproyecto { get; set; }
    }
}
