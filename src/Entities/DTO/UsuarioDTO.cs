/*
 * DTO type for Usuario, used by Program to save and look up users.
 */
namespace Entities.DTO
{
    public class UsuarioDTO : Usuario
    {
    }
}
