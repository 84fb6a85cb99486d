/*
 * DTO type for Secretaria, used by Program to save and list secretarías.
 */
namespace Entities.DTO
{
    public class SecretariaDTO : Secretaria
    {
    }
}
