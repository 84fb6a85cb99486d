/*
 * DTO type for ArchivoActualizacion that adds no members of its own.
 */
namespace Entities.DTO
{
    public class ArchivoActualizacionDTO : ArchivoActualizacion
    {
    }
}
