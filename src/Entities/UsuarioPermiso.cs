/*
 * Read and write rights of one user on one menu, keyed on both codes together.
 */
namespace Entities
{
    public class UsuarioPermiso
    {
        public short CodigoUsuario { get; set; }
        public short CodigoMenu { get; set; }
        public bool Lectura { get; set; }
        public bool Escritura { get; set; }
        public Menu Menu { get; set; }
        public Usuario Usuario { get; set; }
    }
}
