/*
 * DTO type for ArchivoAltoImpacto that adds no members of its own.
 */
namespace Entities.DTO
{
    public class ArchivoAltoImpactoDTO : ArchivoAltoImpacto
    {
    }
}
