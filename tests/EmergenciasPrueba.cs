/*
 * Tests that emergency forms and emergency answers are saved and edited only by the enlace of the
 * dependency that owns the anteproyecto. xUnit builds a new instance for each test, so the
 * constructor runs Escenario and creates an anteproyecto under enlaceA before every test. Each
 * refused case expects EmergenciaException. Refused cases cover an unknown anteproyecto, another
 * user, and an existing code paired with another dependency's anteproyecto.
 */
using BL;
using Entities.DTO;
using Exceptions;
using System.Linq;
using Xunit;

namespace Pruebas
{
    public class EmergenciasPrueba : Anfitrion
    {
        private readonly short anteproyecto;

        public EmergenciasPrueba()
        {
            Datos.Escenario();
            Sesion("enlaceA");
            anteproyecto = Datos.Anteproyecto();
        }

        [Fact]
        public void EmergenciaPorElEnlaceDeLaDependencia()
        {
            var emergencias = new Emergencias();
            int codigo = emergencias.Guardar(new EmergenciaDTO { CodigoAnteproyecto = anteproyecto, Sector = "salud" });
            // Passing the returned code makes this save an update. Filter below still finds a
            // single row, now holding the new sector.
            emergencias.Guardar(new EmergenciaDTO { Codigo = (short)codigo, CodigoAnteproyecto = anteproyecto, Sector = "energía", pregunta1 = "sí" });

            Assert.Equal("energía", emergencias.Filter(x => new EmergenciaDTO { Sector = x.Sector }).Single().Sector);
            Assert.Equal("sí", emergencias.ObtenerPorID((short)codigo, x => new EmergenciaDTO { pregunta1 = x.pregunta1 }).pregunta1);
            Assert.Empty(emergencias.ObtenerMultiplesPorID("enlaceA", x => new EmergenciaDTO { Codigo = x.Codigo }));
            // short.MaxValue is a code that no anteproyecto has, so the save is refused.
            Assert.Throws<EmergenciaException>(() => emergencias.Guardar(new EmergenciaDTO { CodigoAnteproyecto = short.MaxValue }));
            foreach (var ajeno in new[] { "titularA", "enlaceB" })
            {
                Sesion(ajeno);
                Assert.Throws<EmergenciaException>(() => emergencias.Guardar(new EmergenciaDTO { CodigoAnteproyecto = anteproyecto }));
            }
            // Datos.Anteproyecto runs inside the lambda while Sesion is enlaceB, so B owns the new
            // anteproyecto but not the emergency whose code is reused.
            Assert.Throws<EmergenciaException>(() => emergencias.Guardar(new EmergenciaDTO { Codigo = (short)codigo, CodigoAnteproyecto = Datos.Anteproyecto(), Sector = "ajeno" }));
        }

        [Fact]
        public void RespuestasDeEmergenciaConSusArchivos()
        {
            var respuestas = new RespuestasEmergencia();
            int codigo = respuestas.Guardar(new RespuestaEmergenciaDTO
            {
                CodigoAnteproyecto = anteproyecto, pregunta1 = "uno",
                Archivos = Datos.Lista(new ArchivoEmergenciaDTO { ArchivoNombre = "a.pdf", Archivo = new byte[] { 1 } }, new ArchivoEmergenciaDTO { ArchivoNombre = "b.pdf", Archivo = new byte[] { 2 } })
            }, "enlaceA");
            // The second save lists only b.pdf and gives it no bytes. a.pdf is dropped and b.pdf
            // keeps its stored byte 2, which yields "b.pdf2" below.
            respuestas.Guardar(new RespuestaEmergenciaDTO
            {
                Codigo = (short)codigo, CodigoAnteproyecto = anteproyecto, pregunta1 = "dos", pregunta27 = "fin",
                Archivos = Datos.Lista(new ArchivoEmergenciaDTO { ArchivoNombre = "b.pdf" })
            }, "enlaceA");

            var guardada = respuestas.ObtenerPorAnteproyecto(anteproyecto, x => new RespuestaEmergenciaDTO { pregunta1 = x.pregunta1, pregunta27 = x.pregunta27 });
            Assert.Equal(("dos", "fin"), (guardada.pregunta1, guardada.pregunta27));
            var archivos = new ArchivoEmergencias().ObtenerMultiplesPorID(codigo, x => new ArchivoEmergenciaDTO { ArchivoNombre = x.ArchivoNombre, Archivo = x.Archivo });
            Assert.Equal("b.pdf2", archivos.Select(x => x.ArchivoNombre + x.Archivo[0]).Single());
            Assert.Throws<EmergenciaException>(() => respuestas.Guardar(new RespuestaEmergenciaDTO { CodigoAnteproyecto = short.MaxValue }, "enlaceA"));
            Sesion("enlaceB");
            // The answer belongs to A's anteproyecto, so enlaceB is refused even though it passes
            // its own username.
            Assert.Throws<EmergenciaException>(() => respuestas.Guardar(new RespuestaEmergenciaDTO { CodigoAnteproyecto = anteproyecto }, "enlaceB"));
            // A refused edit leaves the files alone. Even though an empty list was sent, one file
            // is still stored afterwards.
            Assert.Throws<EmergenciaException>(() => respuestas.Guardar(new RespuestaEmergenciaDTO { Codigo = (short)codigo, CodigoAnteproyecto = Datos.Anteproyecto(), Archivos = Datos.Lista<ArchivoEmergenciaDTO>() }, "enlaceB"));
            Assert.Single(new ArchivoEmergencias().ObtenerMultiplesPorID(codigo, x => new ArchivoEmergenciaDTO { Codigo = x.Codigo }));
        }
    }
}
