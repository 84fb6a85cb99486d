/*
 * DTO type for ArchivoExencion that adds no members of its own.
 */
namespace Entities.DTO
{
    public class ArchivoExencionDTO : ArchivoExencion
    {
    }
}
