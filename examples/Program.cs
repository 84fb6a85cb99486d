/*
 * Sets up a fake web request with an in-process session, makes sure the database exists, then
 * creates a secretaría, a dependencia and two users, saves an anteproyecto and changes its status.
 * Each step reads back the codes the step before produced, and later steps depend on them. The
 * session value is switched between users before the BL calls that follow.
 */
using BL;
using DAL;
using Entities.DTO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.SessionState;

namespace Ejemplo
{
    /// <summary>
    /// Hace lo que harían el anfitrión ASP.NET y una página: registra una dependencia con su enlace y
    /// su titular, el enlace guarda un anteproyecto y el titular lo autoriza.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // La parte del anfitrión: el AppDomain, la sesión y el esquema de la base de datos.
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            // .appPath and .appVPath are set before the HttpContext is built because System.Web
            // reads them for the application paths, which a console process does not have on its
            // own.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            // The response writes to TextWriter.Null, so anything written to it is discarded;
            // HttpContext.Current must exist before the session can be attached to it.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(TextWriter.Null));
            // The container arguments give a 20-minute timeout, a new session, cookie mode,
            // in-process storage and writable state, so Session values can be assigned later.
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer("ejemplo",
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true,
                HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            using (var contexto = new Contexto())
            {
                // EnsureCreated builds the schema from Contexto's model only when the database
                // does not exist; an existing database is left as it is, so model changes are not
                // applied to it.
                contexto.Database.EnsureCreated();
            }

            // La parte de las páginas.
            string sufijo = DateTime.Now.ToString("yyyyMMddHHmmss");
            // The timestamp suffix, down to the second, keeps names from earlier runs apart, so
            // the Single lookups below do not meet rows from a previous run.
            new Secretarias().Guardar(new SecretariaDTO { Nombre = "Economía " + sufijo, Descripcion = "Secretaría de Economía" });
            // The search compares against the upper-cased name, so it finds the row only if it was
            // stored in upper case; Single throws when zero or several rows match.
            short secretaria = new Secretarias().Filter(x => new SecretariaDTO { Codigo = x.Codigo, Nombre = x.Nombre })
                .Single(x => x.Nombre == ("Economía " + sufijo).ToUpper()).Codigo;
            Console.WriteLine("Secretaría: " + secretaria);

            var dependencia = new DependenciaDTO { Nombre = "Normas " + sufijo, Descripcion = "Dirección General de Normas", CodigoSecretaria = secretaria };
            new Dependencias().Guardar(dependencia);
            // Single expects exactly one dependencia under the new secretaría; its code is written
            // back into the same DTO, which is passed to Guardar again below.
            dependencia.Codigo = new Dependencias().ObtenerPorSecretaria(secretaria, x => new DependenciaDTO { Codigo = x.Codigo }).Single().Codigo;
            Console.WriteLine("Dependencia: " + dependencia.Codigo);

            string enlace = "enlace" + sufijo, titular = "titular" + sufijo;
            // The users need the dependencia's code, so they are created only after it exists;
            // their codes are then set on the dependencia.
            dependencia.CodigoUsuarioEnlace = GuardarUsuario(enlace, dependencia.Codigo);
            dependencia.CodigoUsuarioTitular = GuardarUsuario(titular, dependencia.Codigo);
            new Dependencias().Guardar(dependencia);
            Console.WriteLine("Enlace: " + dependencia.CodigoUsuarioEnlace + ", titular: " + dependencia.CodigoUsuarioTitular);

            // Session["MIRSession"] holds the enlace's name while Anteproyectos.Guardar runs.
            IniciarSesion(enlace);
            // Guardar returns an int; later calls narrow it to short, while ObtenerMultiplesPorID
            // takes the int as it is.
            int anteproyecto = new Anteproyectos().Guardar(new AnteproyectoDTO
            {
                Folio = "AP-", Titulo = "Norma de etiquetado", Resumen = "Etiquetado de alimentos",
                Archivos = new List<ArchivoAnteproyectoDTO> { new ArchivoAnteproyectoDTO { ArchivoNombre = "anteproyecto.pdf", Archivo = new byte[] { 37, 80, 68, 70 } } }
            });
            Console.WriteLine("Anteproyecto guardado: " + anteproyecto);

            // The session user is replaced by the titular before ActualizarEstatus sets
            // Autorizado.
            IniciarSesion(titular);
            new Anteproyectos().ActualizarEstatus(new AnteproyectoDTO { Codigo = (short)anteproyecto, Autorizado = true, TipoTramite = 2 });
            // Each read projects only the fields it prints, so the file bytes are not selected.
            var leido = new Anteproyectos().ObtenerPorID((short)anteproyecto, x => new AnteproyectoDTO { Folio = x.Folio, Titulo = x.Titulo, Autorizado = x.Autorizado });
            var archivos = new ArchivoAnteproyectos().ObtenerMultiplesPorID(anteproyecto, x => new ArchivoAnteproyectoDTO { ArchivoNombre = x.ArchivoNombre });
            Console.WriteLine("Folio: " + leido.Folio + ", título: " + leido.Titulo + ", autorizado: " + leido.Autorizado
                + ", archivos: " + string.Join(", ", archivos.Select(x => x.ArchivoNombre)));
        }

        /// <summary>
        /// Gets the new user's code by looking the user up again by name, because nothing returned
        /// from Save is used.
        /// </summary>
        private static short GuardarUsuario(string nombre, short dependencia)
        {
            new Usuarios().Save(new UsuarioDTO
            {
                UsuarioNombre = nombre, Contraseña = "contraseña", Nombre = nombre, ApellidoPaterno = "López",
                RFC = "LOPE800101", CodigoDependencia = dependencia, Estatus = true
            });
            return new Usuarios().ObtenerPorUsuario(nombre, x => new UsuarioDTO { Codigo = x.Codigo }).Codigo;
        }

        private static void IniciarSesion(string usuario)
        {
            // The result is only printed; the session value is set whether the check is true or
            // false.
            bool valido = new Usuarios().UserNamePassExist(usuario, "contraseña");
            Console.WriteLine("Inicio de sesión de " + usuario + ": " + valido);
            HttpContext.Current.Session["MIRSession"] = usuario;
        }
    }
}
