/*
 * DTO type for Menu that adds no members of its own.
 */
namespace Entities.DTO
{
    public class MenuDTO : Menu
    {
    }
}
