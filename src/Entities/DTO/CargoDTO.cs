/*
 * DTO type for Cargo that adds no members of its own.
 */
namespace Entities.DTO
{
    public class CargoDTO : Cargo
    {
    }
}
