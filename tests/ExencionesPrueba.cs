/*
 * Tests exemption saves, their attachments and the authorization flag, all tied to the
 * anteproyecto created under enlaceA before each test. Guardar is the enlace's path and
 * ActualizarEstatus is the titular's path. Refusals surface as ExencionException. Archivo builds a
 * one-byte attachment, so stored files can be checked as name plus byte.
 */
using BL;
using Entities.DTO;
using Exceptions;
using System.Linq;
using Xunit;

namespace Pruebas
{
    public class ExencionesPrueba : Anfitrion
    {
        private readonly Exenciones exenciones = new Exenciones();
        private readonly short anteproyecto;

        public ExencionesPrueba()
        {
            Datos.Escenario();
            Sesion("enlaceA");
            anteproyecto = Datos.Anteproyecto();
        }

        private static ArchivoExencionDTO Archivo(string nombre, byte contenido)
        {
            return new ArchivoExencionDTO { ArchivoNombre = nombre, Archivo = new[] { contenido } };
        }

        [Fact]
        public void GuardarPorElEnlaceConSusArchivos()
        {
            int codigo = exenciones.Guardar(new ExencionDTO { CodigoAnteproyecto = anteproyecto, pregunta1 = "sí", Archivos = Datos.Lista(Archivo("a.pdf", 1), Archivo("b.pdf", 2)) });
            // On update the listed files replace the stored ones. a.pdf gets byte 7, b.pdf is
            // removed and c.pdf is added, giving a.pdf7 and c.pdf3.
            exenciones.Guardar(new ExencionDTO { Codigo = (short)codigo, CodigoAnteproyecto = anteproyecto, pregunta1 = "no", Archivos = Datos.Lista(Archivo("a.pdf", 7), Archivo("c.pdf", 3)) });

            var archivos = new ArchivosExenciones().ObtenerMultiplesPorID(codigo, x => new ArchivoExencionDTO { ArchivoNombre = x.ArchivoNombre, Archivo = x.Archivo });
            Assert.Equal(new[] { "a.pdf7", "c.pdf3" }, archivos.Select(x => x.ArchivoNombre + x.Archivo[0]).OrderBy(x => x));
            // Filter over all exemption files counts 2, so the removed file is deleted rather than
            // left behind.
            Assert.Equal(2, new ArchivosExenciones().Filter(x => new ArchivoExencionDTO { Codigo = x.Codigo }).Count);
            Assert.Equal("no", exenciones.ObtenerPorID((short)codigo, x => new ExencionDTO { pregunta1 = x.pregunta1 }).pregunta1);
            Assert.Single(exenciones.Filter(x => new ExencionDTO { Codigo = x.Codigo }));

            foreach (var ajeno in new[] { "titularA", "enlaceB" })
            {
                Sesion(ajeno);
                Assert.Throws<ExencionException>(() => exenciones.Guardar(new ExencionDTO { CodigoAnteproyecto = anteproyecto, Archivos = Datos.Lista<ArchivoExencionDTO>() }));
            }
            // While Sesion is enlaceB the new anteproyecto belongs to B. Reusing A's exemption
            // code is refused, and A's two files stay.
            Assert.Throws<ExencionException>(() => exenciones.Guardar(new ExencionDTO { Codigo = (short)codigo, CodigoAnteproyecto = Datos.Anteproyecto(), Archivos = Datos.Lista<ArchivoExencionDTO>() }));
            Assert.Equal(2, new ArchivosExenciones().ObtenerMultiplesPorID(codigo, x => new ArchivoExencionDTO { Codigo = x.Codigo }).Count);
        }

        [Fact]
        public void UnGuardadoQueFallaDentroDeLaTransaccionNoDejaRenglones()
        {
            // A null file list makes Guardar throw. The empty Filter afterwards shows that the
            // exemption row was not kept either.
            Assert.ThrowsAny<System.Exception>(() => exenciones.Guardar(new ExencionDTO { CodigoAnteproyecto = anteproyecto, Archivos = null }));
            Assert.Empty(exenciones.Filter(x => new ExencionDTO { Codigo = x.Codigo }));
        }

        [Fact]
        public void ActualizarEstatusSoloPorElTitularDeLaDependencia()
        {
            // Guardar ignores autorizado: it is sent as true yet reads back false.
            short codigo = (short)exenciones.Guardar(new ExencionDTO { CodigoAnteproyecto = anteproyecto, autorizado = true, Archivos = Datos.Lista<ArchivoExencionDTO>() });
            Assert.False(exenciones.ObtenerPorID(codigo, x => new ExencionDTO { autorizado = x.autorizado }).autorizado);
            var autorizar = new ExencionDTO { Codigo = codigo, CodigoAnteproyecto = anteproyecto, autorizado = true };
            Sesion("enlaceB");
            // This anteproyecto is created while Sesion is enlaceB, so it belongs to B. titularB
            // then tries to authorize A's exemption through it.
            var conOtroAnteproyecto = new ExencionDTO { Codigo = codigo, CodigoAnteproyecto = Datos.Anteproyecto(), autorizado = true };
            Sesion("titularB");
            Assert.Throws<ExencionException>(() => exenciones.ActualizarEstatus(conOtroAnteproyecto));

            // Only A's titular may change the status. A's enlace, B's titular and the UMR titular
            // are all refused.
            foreach (var ajeno in new[] { "enlaceA", "titularB", "titularUMR" })
            {
                Sesion(ajeno);
                Assert.Throws<ExencionException>(() => exenciones.ActualizarEstatus(autorizar));
            }
            Sesion("titularA");
            exenciones.ActualizarEstatus(autorizar);
            Assert.True(exenciones.ObtenerPorID(codigo, x => new ExencionDTO { autorizado = x.autorizado }).autorizado);
        }
    }
}
