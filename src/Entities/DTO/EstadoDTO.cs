/*
 * DTO type for Estado that adds no members of its own.
 */
namespace Entities.DTO
{
    public class EstadoDTO : Estado
    {
    }
}
