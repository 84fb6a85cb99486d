/*
 * DTO type for Municipio that adds no members of its own.
 */
namespace Entities.DTO
{
    public class MunicipioDTO : Municipio
    {
    }
}
