/*
 * DTO type for CalculadoraImpacto, inheriting its lazily loaded AIR navigation.
 */
namespace Entities.DTO
{
    public class CalculadoraImpactoDTO : CalculadoraImpacto
    {
    }
}
