/*
 * UsuarioPermiso under a DTO name, with no members of its own.
 */
namespace Entities.DTO
{
    public class MenuPorUsuarioDTO : UsuarioPermiso
    {
    }
}
