/*
 * DTO type for ArchivoEmergencia that adds no members of its own.
 */
namespace Entities.DTO
{
    public class ArchivoEmergenciaDTO : ArchivoEmergencia
    {
    }
}
