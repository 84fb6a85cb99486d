/*
 * DTO type for ArchivoAnteproyecto, used as the Archivos entries of AnteproyectoDTO.
 */
namespace Entities.DTO
{
    public class ArchivoAnteproyectoDTO : ArchivoAnteproyecto
    {
    }
}
