namespace BL
{
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// Representa la clase de contraseñas
    /// </summary>
    public class Contraseñas
    {

        /// <summary>
        /// Encriptar Contraseña
        /// </summary>
        /// <param name="contraseña">Contraseña</param>
        /// <returns>Contraseña Encriptada</returns>
        public string EncriptaContraseña(string contraseña)
        {
            // SHA-1 over the UTF-8 bytes, Base64-encoded: the 20-byte digest always yields a
            // 28-character string, identical for identical input.
            var crypt = new SHA1CryptoServiceProvider();
            var bytes = Encoding.UTF8.GetBytes(contraseña);
            var hash = crypt.ComputeHash(bytes);
            crypt.Clear();
            return System.Convert.ToBase64String(hash);
        }
    }
}
