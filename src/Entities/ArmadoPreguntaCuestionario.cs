/*
 * One stored question text, keyed by Codigo as set in Contexto.
 */
namespace Entities
{
    public class ArmadoPreguntaCuestionario
    {
        public short Codigo { get; set; }
        public string Pregunta { get; set; }
    }
}
