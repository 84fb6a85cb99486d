/*
 * Sets up the hosting environment for the tests. The first construction in a process sets the
 * AppDomain's application path, then drops and recreates the database from Contexto's model. Every
 * construction empties all tables and clears the session user. Test classes derive from this, so
 * each test starts on empty tables.
 */
using DAL;
using Microsoft.EntityFrameworkCore;
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.SessionState;

namespace Pruebas
{
    /// <summary>
    /// La parte del anfitrión ASP.NET: el AppDomain, la base de datos vacía y un HttpContext con sesión.
    /// </summary>
    public abstract class Anfitrion
    {
        /// <summary>
        /// Static, so the database is recreated once per test process, not once per test.
        /// </summary>
        private static bool iniciado;

        protected Anfitrion()
        {
            if (!iniciado)
            {
                AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
                AppDomain.CurrentDomain.SetData(".appVPath", "/");
                AppDomain.CurrentDomain.SetData(".:!MonoAspNetHostedApp!:.", "yes");
                using (var contexto = new Contexto())
                {
                    contexto.Database.EnsureDeleted();
                    contexto.Database.EnsureCreated();
                }
                iniciado = true;
            }
            using (var contexto = new Contexto())
            {
                var tablas = contexto.Model.GetEntityTypes().Select(t => "\"" + t.GetTableName() + "\"");
                // RESTART IDENTITY sets generated codes back to 1, which the tests rely on for
                // literal codes and folios. CASCADE lets the truncation pass foreign keys.
                contexto.Database.ExecuteSqlRaw("TRUNCATE " + string.Join(", ", tablas) + " RESTART IDENTITY CASCADE");
            }
            Sesion(null);
        }

        /// <summary>
        /// El usuario en Session["MIRSession"], como lo deja el inicio de sesión.
        /// </summary>
        protected static void Sesion(string usuario)
        {
            // A new context with a new session each call, so switching users drops anything else
            // that was kept in the session.
            var contexto = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(TextWriter.Null));
            SessionStateUtility.AddHttpSessionStateToContext(contexto, new HttpSessionStateContainer("prueba",
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true,
                HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            contexto.Session["MIRSession"] = usuario;
            HttpContext.Current = contexto;
        }
    }
}
