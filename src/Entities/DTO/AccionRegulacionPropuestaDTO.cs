/*
 * Same fields as AccionRegulacionPropuesta under a DTO type, adding no members.
 */
namespace Entities.DTO
{
    public class AccionRegulacionPropuestaDTO : AccionRegulacionPropuesta
    {
    }
}
