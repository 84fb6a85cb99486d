/*
 * Builds the fixture rows the test classes need by calling the same BL classes the pages use.
 * Dependencia saves a dependency, looks up its code, and then resaves it with an enlace user and a
 * titular user, so each user is created with its dependency's code. Escenario makes A, B and UMR
 * this way. Anteproyecto and AIR save under whichever user Sesion has set, and they return the new
 * code cast to short.
 */
using BL;
using Entities.DTO;
using System.Collections.Generic;
using System.Linq;

namespace Pruebas
{
    /// <summary>
    /// Lo que las páginas guardarían antes de cada prueba, hecho con las clases de BL.
    /// </summary>
    public static class Datos
    {
        public static UsuarioDTO NuevoUsuario(string nombre, short dependencia)
        {
            return new UsuarioDTO
            {
                UsuarioNombre = nombre, Contraseña = "secreta", Nombre = nombre, ApellidoPaterno = "Pérez",
                RFC = "rfc", CodigoDependencia = dependencia, Estatus = true
            };
        }

        public static short Usuario(string nombre, short dependencia)
        {
            new Usuarios().Save(NuevoUsuario(nombre, dependencia));
            // Save returns no code, so the code is read back by username.
            return new Usuarios().ObtenerPorUsuario(nombre, x => new UsuarioDTO { Codigo = x.Codigo }).Codigo;
        }

        /// <summary>
        /// Una dependencia con su enlace ("enlace" + nombre) y su titular ("titular" + nombre).
        /// </summary>
        public static short Dependencia(string nombre)
        {
            var dependencias = new Dependencias();
            dependencias.Guardar(new DependenciaDTO { Nombre = nombre, Descripcion = nombre });
            // The lookup compares against the uppercased name, so it expects Guardar to store
            // names in uppercase. Single throws if a dependency with the same name already exists.
            short codigo = dependencias.Filter(x => new DependenciaDTO { Codigo = x.Codigo, Nombre = x.Nombre })
                .Single(x => x.Nombre == nombre.ToUpper()).Codigo;
            // Resaving with Codigo updates the same row. The users need the dependency code, so
            // they can only be made after the first save.
            dependencias.Guardar(new DependenciaDTO
            {
                Codigo = codigo, Nombre = nombre, Descripcion = nombre,
                CodigoUsuarioEnlace = Usuario("enlace" + nombre, codigo),
                CodigoUsuarioTitular = Usuario("titular" + nombre, codigo)
            });
            return codigo;
        }

        /// <summary>
        /// Las dependencias A y B y la UMR, registrada como tal.
        /// </summary>
        public static short Escenario()
        {
            short a = Dependencia("A");
            Dependencia("B");
            // UMR gets enlaceUMR and titularUMR like any other dependency, and is also registered
            // through DependenciaUMRDTO.
            new Dependencias().Guardar(new DependenciaUMRDTO { CodigoDependencia = Dependencia("UMR") });
            return a;
        }

        /// <summary>
        /// Un anteproyecto guardado por el enlace en sesión.
        /// </summary>
        public static short Anteproyecto(params string[] archivos)
        {
            // Each file name becomes an attachment holding the single byte 1. With no names, the
            // list is empty.
            return (short)new Anteproyectos().Guardar(new AnteproyectoDTO
            {
                Folio = "AP-", Titulo = "Norma",
                Archivos = archivos.Select(x => new ArchivoAnteproyectoDTO { ArchivoNombre = x, Archivo = new byte[] { 1 } }).ToList()
            });
        }

        public static short AIR(short anteproyecto, short tramite, short estatus = 1, short usuarioActual = 2, bool consultaPublica = false, short? padre = null)
        {
            return (short)new AIRS().Guardar(new AIRDTO
            {
                CodigoAnteproyecto = anteproyecto, TipoTramite = tramite, Estatus = estatus,
                UsuarioActual = usuarioActual, ConsultaPublica = consultaPublica, AIRpadre = padre
            });
        }

        public static List<T> Lista<T>(params T[] elementos)
        {
            return elementos.ToList();
        }
    }
}
