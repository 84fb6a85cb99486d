/*
 * Maps a user account: login name and password, personal and address data, phone fields, and codes
 * for municipio, dependencia, cargo and user type.
 */
namespace Entities
{
    public class Usuario
    {
        public short Codigo { get; set; }
        /// <summary>
        /// Contexto maps this column as PostgreSQL citext, so database comparisons on it ignore
        /// case and a name typed in another case matches the same row.
        /// </summary>
        public string UsuarioNombre { get; set; }
        public string Contraseña { get; set; }
        public bool Estatus { get; set; }
        public string Nombre { get; set; }
        public string ApellidoPaterno { get; set; }
        public string ApellidoMaterno { get; set; }
        public string Calle { get; set; }
        public string Colonia { get; set; }
        public string HC { get; set; }
        public string Localidad { get; set; }
        public string RFC { get; set; }
        public string LadaCelular { get; set; }
        public string LadaTelefono { get; set; }
        public string Celular { get; set; }
        public string Telefono { get; set; }
        public string CP { get; set; }
        public string Curp { get; set; }
        public string Correo { get; set; }
        public string NumeroExt { get; set; }
        public string NumeroInt { get; set; }
        public string Extension { get; set; }
        public short CodigoMunicipio { get; set; }
        public string Genero { get; set; }
        public short CodigoDependencia { get; set; }
        public short CodigoCargo { get; set; }
        public short TipoUsuario { get; set; }
    }
}
