/*
 * DTO type for Dependencia, used by Program to save and read dependencias.
 */
namespace Entities.DTO
{
    public class DependenciaDTO : Dependencia
    {
    }
}
