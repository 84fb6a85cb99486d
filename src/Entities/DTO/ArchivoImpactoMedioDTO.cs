/*
 * DTO type for ArchivoImpactoMedio that adds no members of its own.
 */
namespace Entities.DTO
{
    public class ArchivoImpactoMedioDTO : ArchivoImpactoMedio
    {
    }
}
