/*
 * Tests user accounts, password storage, login checks and menu permissions through the BL classes.
 * The menus are inserted directly through the DAL Repository. The permission tests rely on Menus
 * producing codes 1 to 3 in insert order, and one user lookup relies on user codes being handed
 * out consecutively. Invalid or clashing user data is expected to raise UsuarioException.
 */
using BL;
using DAL;
using Entities;
using Entities.DTO;
using Exceptions;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Pruebas
{
    public class UsuariosPrueba : Anfitrion
    {
        private readonly Usuarios usuarios = new Usuarios();

        /// <summary>
        /// Reads the stored password field, which does not hold the text given to Save.
        /// </summary>
        private string Hash(string nombre)
        {
            return usuarios.ObtenerPorUsuario(nombre, x => new UsuarioDTO { Contraseña = x.Contraseña }).Contraseña;
        }

        [Fact]
        public void SaveGuardaLaContraseñaCifradaYLaCambiaSoloSiNoEsLaDeRelleno()
        {
            short codigo = Datos.Usuario("ana", 1);
            Assert.Equal("Jkw0yh1eQT3CPl93yTGfRo3tcbE=", Hash("ana"));

            var edicion = Datos.NuevoUsuario("ana", 1);
            edicion.Codigo = codigo;
            // Eight a's act as the unchanged-password placeholder. The stored value stays the same
            // while Nombre is updated.
            edicion.Contraseña = "aaaaaaaa";
            edicion.Nombre = "Ana María";
            usuarios.Save(edicion);
            Assert.Equal("Jkw0yh1eQT3CPl93yTGfRo3tcbE=", Hash("ana"));
            Assert.Equal("Ana María", usuarios.ObtenerPorId(codigo, x => new UsuarioDTO { Nombre = x.Nombre }).Nombre);

            edicion.Contraseña = "nueva";
            // Any other password replaces the stored value. The user count stays at one, so Save
            // with Codigo updates in place.
            usuarios.Save(edicion);
            Assert.Equal("KmS5+ENgKDC6ejmlR+ILKgTQ4KE=", Hash("ana"));
            Assert.Single(usuarios.Filter(x => new UsuarioDTO { Codigo = x.Codigo }));
        }

        [Fact]
        public void SaveRechazaDatosFaltantesYUnNombreDeUsuarioAjeno()
        {
            var sinNombre = Datos.NuevoUsuario("ana", 1);
            sinNombre.Nombre = "";
            // An empty Nombre and a dependency code of 0 are both refused.
            Assert.Throws<UsuarioException>(() => usuarios.Save(sinNombre));
            Assert.Throws<UsuarioException>(() => usuarios.Save(Datos.NuevoUsuario("ana", 0)));

            Datos.Usuario("ana", 1);
            // A username that is already taken is refused for a new user, even in another
            // dependency. It is also refused when renaming an existing user to it.
            Assert.Throws<UsuarioException>(() => usuarios.Save(Datos.NuevoUsuario("ana", 2)));
            var otro = Datos.NuevoUsuario("luis", 1);
            otro.Codigo = Datos.Usuario("luis", 1);
            otro.UsuarioNombre = "ana";
            Assert.Throws<UsuarioException>(() => usuarios.Save(otro));
        }

        [Fact]
        public void UserNamePassExistSoloConLaContraseñaDeUnUsuarioActivo()
        {
            Datos.Usuario("ana", 1);
            var inactivo = Datos.NuevoUsuario("luis", 1);
            inactivo.Estatus = false;
            usuarios.Save(inactivo);

            // Login ignores the case of the username and needs the matching password. It fails for
            // an inactive user even with the right password.
            Assert.True(usuarios.UserNamePassExist("ana", "secreta"));
            Assert.True(usuarios.UserNamePassExist("ANA", "secreta"));
            Assert.False(usuarios.UserNamePassExist("ana", "otra"));
            Assert.False(usuarios.UserNamePassExist("luis", "secreta"));
        }

        [Fact]
        public void ObtenerUsuarioPorNombreYPorCodigo()
        {
            short codigo = Datos.Usuario("ana", 3);
            Datos.Usuario("luis", 4);

            Assert.Equal(codigo, usuarios.obtenerUsuario("ana", x => new UsuarioDTO { Codigo = x.Codigo }).Codigo);
            Assert.Equal(3, usuarios.ObtenerPorUsuario("ana", x => new UsuarioDTO { CodigoDependencia = x.CodigoDependencia }).CodigoDependencia);
            // codigo + 1 finds luis only because luis is created right after ana.
            Assert.Equal("luis", usuarios.ObtenerPorId((short)(codigo + 1), x => new UsuarioDTO { UsuarioNombre = x.UsuarioNombre }).UsuarioNombre);
            Assert.Null(usuarios.ObtenerPorUsuario("nadie", x => new UsuarioDTO { Codigo = x.Codigo }));
            // Filter returns the users in creation order.
            Assert.Equal(new[] { "ana", "luis" }, usuarios.Filter(x => new UsuarioDTO { UsuarioNombre = x.UsuarioNombre }).Select(x => x.UsuarioNombre));
        }

        /// <summary>
        /// Inserted in order, so the menus get codes 1, 2 and 3. Menu 1 is the parent of the other
        /// two, and menu 2 also covers the child page UsuarioEditar.aspx.
        /// </summary>
        private static void Menus()
        {
            using (var repo = new Repository<Menu>())
            {
                repo.Create(new Menu { Url = "~/Catalogos.aspx" });
                repo.Create(new Menu { Url = "~/Usuarios.aspx", UrlChild = "~/UsuarioEditar.aspx", Padre = 1 });
                repo.Create(new Menu { Url = "~/Reportes.aspx", Padre = 1 });
            }
        }

        [Fact]
        public void SavePermisosInsertaYActualizaYSeLeenLosMenusPermitidos()
        {
            Menus();
            short ana = Datos.Usuario("ana", 1);
            usuarios.SavePermisos(Datos.Lista(
                new UsuarioPermiso { CodigoUsuario = ana, CodigoMenu = 1, Lectura = true },
                new UsuarioPermiso { CodigoUsuario = ana, CodigoMenu = 2, Escritura = true },
                new UsuarioPermiso { CodigoUsuario = ana, CodigoMenu = 3 }));
            // Updates menu 1's existing row and clears both of its flags.
            usuarios.SavePermisos(Datos.Lista(new UsuarioPermiso { CodigoUsuario = ana, CodigoMenu = 1, Lectura = false, Escritura = false }));

            // Only rows with a flag set count as permitted. Menu 1 was cleared and menu 3 never
            // had a flag, which leaves menu 2, yet all three rows still exist.
            var permitidos = usuarios.ObtenerPermisosList(ana, x => new MenuPorUsuarioDTO { CodigoMenu = x.CodigoMenu, Escritura = x.Escritura });
            Assert.Equal(2, permitidos.Single().CodigoMenu);
            Assert.True(permitidos.Single().Escritura);
            Assert.Equal(3, new UsuariosPermisos().Filter(x => x.CodigoUsuario == ana, x => new MenuPorUsuarioDTO { CodigoMenu = x.CodigoMenu }).Count);

            // Only menu 1 has no Padre.
            Assert.Equal(1, usuarios.ObtenerMenuPadre(x => new MenuPorUsuarioDTO { CodigoMenu = x.Codigo }).Single().CodigoMenu);
            var menus = new Menus();
            Assert.Equal(3, menus.Filter(x => new MenuPorUsuarioDTO { CodigoMenu = x.Codigo }).Count);
            Assert.Equal(new short[] { 2, 3 }, menus.Filter(x => x.Padre == 1, x => new MenuPorUsuarioDTO { CodigoMenu = x.Codigo }).Select(x => x.CodigoMenu));
        }

        [Fact]
        public void ObtenerPermisoPorLaUrlDelMenuODeSuHijo()
        {
            Menus();
            short ana = Datos.Usuario("ana", 1);
            usuarios.SavePermisos(Datos.Lista(
                new UsuarioPermiso { CodigoUsuario = ana, CodigoMenu = 2, Lectura = true },
                new UsuarioPermiso { CodigoUsuario = ana, CodigoMenu = 3 }));
            var permisos = new UsuariosPermisos();

            // A page matches a menu either by its Url or by its UrlChild, so the child page gets
            // menu 2's read flag. Menu 3's row has no flags, and luis has no user, so both give
            // false.
            Assert.True(permisos.ObtenerPermiso("Usuarios.aspx", "ana"));
            Assert.True(permisos.ObtenerPermiso("UsuarioEditar.aspx", "ana"));
            Assert.False(permisos.ObtenerPermiso("Reportes.aspx", "ana"));
            Assert.False(permisos.ObtenerPermiso("Usuarios.aspx", "luis"));
            var banderas = permisos.ObtenerPermisoLecturaEscritura("UsuarioEditar.aspx", "ana");
            Assert.True(banderas.Lectura);
            Assert.False(banderas.Escritura);
        }
    }
}
