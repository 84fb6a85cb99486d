/*
 * DTO type for DependenciaUMR that adds no members of its own.
 */
namespace Entities.DTO
{
    public class DependenciaUMRDTO : DependenciaUMR
    {
    }
}
