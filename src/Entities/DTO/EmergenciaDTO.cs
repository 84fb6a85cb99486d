/*
 * Data-transfer form of Emergencia that adds no members of its own.
 */
namespace Entities.DTO
{
    public class EmergenciaDTO : Emergencia
    {
    }
}
