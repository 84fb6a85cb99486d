/*
 * DTO over ArmadoPreguntaCuestionario; holds one question text and its code.
 */
namespace Entities.DTO
{
    public class CuestionarioDTO : ArmadoPreguntaCuestionario
    {
    }
}
