/*
 * Covers Anteproyectos and their files. Only the enlace of the owning dependency can create or
 * edit. Titulars authorize according to trámite type. Lists are scoped to the enlace's dependency.
 * Publication filters, visit counts and comments are also checked. Codes and folios are asserted
 * as literals because the base class restarts identities before each test.
 */
using BL;
using Entities.DTO;
using Exceptions;
using System.Linq;
using Xunit;

namespace Pruebas
{
    public class AnteproyectosPrueba : Anfitrion
    {
        private readonly Anteproyectos anteproyectos = new Anteproyectos();

        /// <summary>
        /// No session is set here; each test chooses its own user, and the visit test runs with
        /// none.
        /// </summary>
        public AnteproyectosPrueba()
        {
            Datos.Escenario();
        }

        /// <summary>
        /// Joins each name with the first byte of its content and sorts the result, so a replaced
        /// file shows its new content, e.g. "a.pdf9".
        /// </summary>
        private static string[] Archivos(short anteproyecto)
        {
            return new ArchivoAnteproyectos().ObtenerMultiplesPorID(anteproyecto, x => new ArchivoAnteproyectoDTO { ArchivoNombre = x.ArchivoNombre, Archivo = x.Archivo })
                .Select(x => x.ArchivoNombre + x.Archivo[0]).OrderBy(x => x).ToArray();
        }

        [Fact]
        public void GuardarDaFolioYAgregaReemplazaYBorraArchivos()
        {
            Sesion("enlaceA");
            Datos.Anteproyecto();
            short codigo = Datos.Anteproyecto("a.pdf", "b.pdf");
            // The second anteproyecto after the reset is expected to get folio AP-2.
            Assert.Equal("AP-2", anteproyectos.ObtenerPorID(codigo, x => new AnteproyectoDTO { Folio = x.Folio }).Folio);

            anteproyectos.Guardar(new AnteproyectoDTO
            {
                Codigo = codigo, Titulo = "Norma 2",
                Archivos = Datos.Lista(new ArchivoAnteproyectoDTO { ArchivoNombre = "a.pdf", Archivo = new byte[] { 9 } },
                                       new ArchivoAnteproyectoDTO { ArchivoNombre = "c.pdf", Archivo = new byte[] { 3 } })
            });
            // a.pdf gets new content, c.pdf is added, and b.pdf is removed because it is missing
            // from the list sent.
            Assert.Equal(new[] { "a.pdf9", "c.pdf3" }, Archivos(codigo));
            Assert.Equal("Norma 2", anteproyectos.ObtenerPorID(codigo, x => new AnteproyectoDTO { Titulo = x.Titulo }).Titulo);
        }

        [Fact]
        public void GuardarSoloPorElEnlaceDeLaDependencia()
        {
            Sesion("enlaceA");
            short codigo = Datos.Anteproyecto();

            Sesion("titularA");
            // A titular cannot create, and another dependency's enlace cannot edit; afterwards
            // exactly one anteproyecto exists.
            Assert.Throws<AnteproyectoException>(() => Datos.Anteproyecto());
            Sesion("enlaceB");
            Assert.Throws<AnteproyectoException>(() => anteproyectos.Guardar(new AnteproyectoDTO { Codigo = codigo, Archivos = Datos.Lista<ArchivoAnteproyectoDTO>() }));
            Sesion("enlaceA");
            Assert.Single(anteproyectos.Filter(x => new AnteproyectoDTO { Codigo = x.Codigo }));
        }

        [Fact]
        public void ListasDeLaDependenciaDelEnlaceYArchivos()
        {
            Sesion("enlaceA");
            short primero = Datos.Anteproyecto("a.pdf");
            // Sent with Autorizado true by an enlace; the empty authorized list that follows shows
            // the flag is not taken from this save.
            anteproyectos.Guardar(new AnteproyectoDTO { Folio = "AP-", Autorizado = true, Archivos = Datos.Lista(new ArchivoAnteproyectoDTO { ArchivoNombre = "b.pdf", Archivo = new byte[] { 2 } }) });
            Assert.Empty(anteproyectos.ObtenerAutorizados(x => new AnteproyectoDTO { Codigo = x.Codigo }));
            Sesion("titularA");
            // Code 2 is the anteproyecto saved just above, since the table restarted at 1.
            anteproyectos.ActualizarEstatus(new AnteproyectoDTO { Codigo = 2, Autorizado = true, TipoTramite = 2 });
            Sesion("enlaceB");
            Datos.Anteproyecto();

            // enlaceB's anteproyecto is code 3 and is the only one in B's list.
            Assert.Single(anteproyectos.Filter(x => new AnteproyectoDTO { Codigo = x.Codigo }));
            Sesion("enlaceA");
            Assert.Equal(new short[] { 1, 2 }, anteproyectos.Filter(x => new AnteproyectoDTO { Codigo = x.Codigo }).Select(x => x.Codigo));
            Assert.Equal(2, anteproyectos.ObtenerAutorizados(x => new AnteproyectoDTO { Codigo = x.Codigo }).Single().Codigo);

            var archivos = new ArchivoAnteproyectos();
            // Files are listed only for the enlace's own anteproyectos, in key order.
            Assert.Equal(new[] { "a.pdf", "b.pdf" }, archivos.Filter(x => new ArchivoAnteproyectoDTO { ArchivoNombre = x.ArchivoNombre }).Select(x => x.ArchivoNombre));
            Assert.Equal("a.pdf", archivos.ObtenerPorID(primero, x => new ArchivoAnteproyectoDTO { ArchivoNombre = x.ArchivoNombre }).ArchivoNombre);
        }

        [Fact]
        public void ActualizarEstatusPorElTitularQueCorresponde()
        {
            Sesion("enlaceA");
            short codigo = Datos.Anteproyecto();
            var autorizar = new AnteproyectoDTO { Codigo = codigo, Autorizado = true, TipoTramite = 2 };

            foreach (var ajeno in new[] { "enlaceA", "titularB", "titularUMR" })
            {
                Sesion(ajeno);
                // Users of the wrong role or dependency are refused with AIRException.
                Assert.Throws<AIRException>(() => anteproyectos.ActualizarEstatus(autorizar));
            }
            Sesion("titularA");
            // titularA is refused with TipoTramite 1 but allowed with 2, while titularUMR is
            // expected to change the flag with 1.
            Assert.Throws<AIRException>(() => anteproyectos.ActualizarEstatus(new AnteproyectoDTO { Codigo = codigo, TipoTramite = 1 }));
            anteproyectos.ActualizarEstatus(autorizar);
            Assert.True(anteproyectos.ObtenerPorID(codigo, x => new AnteproyectoDTO { Autorizado = x.Autorizado }).Autorizado);

            Sesion("titularUMR");
            anteproyectos.ActualizarEstatus(new AnteproyectoDTO { Codigo = codigo, Autorizado = false, TipoTramite = 1 });
            Assert.False(anteproyectos.ObtenerPorID(codigo, x => new AnteproyectoDTO { Autorizado = x.Autorizado }).Autorizado);
        }

        [Fact]
        public void FilterPublicadosSoloLosDeConsultaPublicaPublicados()
        {
            Sesion("enlaceA");
            short publicado = Datos.Anteproyecto(), sinConsulta = Datos.Anteproyecto(), enProceso = Datos.Anteproyecto();
            // Estatus 5 is EstatusAIR.PublicadoSinAnteproyecto. Only this AIR combines a published
            // status with consulta pública, so only its anteproyecto is expected.
            Datos.AIR(publicado, 2, estatus: 5, consultaPublica: true);
            Datos.AIR(sinConsulta, 2, estatus: 4);
            Datos.AIR(enProceso, 2, estatus: 2, consultaPublica: true);
            Datos.Anteproyecto();

            Assert.Equal(publicado, anteproyectos.FilterPublicados(x => new AnteproyectoDTO { Codigo = x.Codigo }).Single().Codigo);
        }

        [Fact]
        public void VisitasPorDependenciaYComentarios()
        {
            anteproyectos.DependenciaVisita(1);
            anteproyectos.DependenciaVisita(1);
            anteproyectos.DependenciaVisita(2);
            var visitas = anteproyectos.ObtenerVisitas(x => new DependenciaVisitaDTO { CodigoDependencia = x.CodigoDependencia, Visitas = x.Visitas });
            // Each call adds one visit to its dependency: 1 gets two, 2 gets one, listed by
            // dependency code.
            Assert.Equal(new[] { (1, 2), (2, 1) }, visitas.Select(x => ((int)x.CodigoDependencia, (int)x.Visitas)));

            new ComentariosAIR().Guardar(new AnteproyectoComentarioDTO { CodigoAnteproyecto = 4, Comentarios = "bien" });
            Assert.Equal("bien", anteproyectos.MasComentados(x => new AnteproyectoComentarioDTO { Comentarios = x.Comentarios }).Single().Comentarios);
        }
    }
}
