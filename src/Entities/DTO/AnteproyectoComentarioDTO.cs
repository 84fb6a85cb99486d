/*
 * AnteproyectoComentario under a DTO type name, with no members added.
 */
namespace Entities.DTO
{
    public class AnteproyectoComentarioDTO : AnteproyectoComentario
    {
    }
}
