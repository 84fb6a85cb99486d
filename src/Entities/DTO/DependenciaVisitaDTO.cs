/*
 * DTO type for DependenciaVisita that adds no members of its own.
 */
namespace Entities.DTO
{
    public class DependenciaVisitaDTO : DependenciaVisita
    {
    }
}
