/*
 * Tests the impact calculator of an AIR, plus the high- and medium-impact answers and the
 * regulatory actions that hang on it. Before each test the constructor creates, under enlaceA, an
 * anteproyecto and an AIR of tramite 3. Calculadora saves a new calculator for that AIR under the
 * current Sesion. The answer tests show that a later save for the same cuestionario updates the
 * stored answer and its files instead of adding a new one. Users from another dependency, or A's
 * titular, are refused with the exceptions named in each Throws.
 */
using BL;
using Entities.DTO;
using Exceptions;
using System.Linq;
using Xunit;

namespace Pruebas
{
    public class ImpactoPrueba : Anfitrion
    {
        private readonly short air;

        public ImpactoPrueba()
        {
            Datos.Escenario();
            Sesion("enlaceA");
            air = Datos.AIR(Datos.Anteproyecto(), 3);
        }

        private short Calculadora(string pregunta1)
        {
            return (short)new CalculadoraImpactos().Guardar(new CalculadoraImpactoDTO { CodigoAIR = air, pregunta1 = pregunta1 });
        }

        [Fact]
        public void CalculadoraPorElEnlaceDeLaDependenciaDelAIR()
        {
            var calculadoras = new CalculadoraImpactos();
            short primera = Calculadora("alto");
            // Passing primera's code edits the first calculator instead of creating another.
            calculadoras.Guardar(new CalculadoraImpactoDTO { Codigo = primera, CodigoAIR = air, pregunta1 = "medio", Comentario10 = "revisado" });
            Calculadora("bajo");

            // Two calculators exist, and the single result is the last one saved, "bajo", not the
            // edited first one.
            var respuestas = calculadoras.ObtenerRespuestasCuestionario(air, x => new CalculadoraImpactoDTO { pregunta1 = x.pregunta1 });
            Assert.Equal("bajo", respuestas.Single().pregunta1);
            foreach (var ajeno in new[] { "titularA", "enlaceB" })
            {
                Sesion(ajeno);
                Assert.Throws<CalculadoraImpactoException>(() => Calculadora("x"));
            }
            // Sesion is still enlaceB from the loop, so this AIR belongs to B. Pointing A's
            // calculator at it is refused.
            short airB = Datos.AIR(Datos.Anteproyecto(), 3);
            Assert.Throws<CalculadoraImpactoException>(() => calculadoras.Guardar(new CalculadoraImpactoDTO { Codigo = primera, CodigoAIR = airB, pregunta1 = "ajena" }));
        }

        [Fact]
        public void RespuestasDeAltoImpactoPorLaCalculadoraMasReciente()
        {
            Calculadora("vieja");
            short calculadora = Calculadora("nueva");
            var respuestas = new RespuestasAltoImpacto();
            // The second argument names the saving user, and it matches the Sesion user in each
            // call.
            int codigo = respuestas.Guardar(new RespuestaAltoImpactoDTO
            {
                CodigoCuestionario = calculadora, pregunta1 = "uno",
                Archivos = Datos.Lista(new ArchivoAltoImpactoDTO { ArchivoNombre = "a.pdf", Archivo = new byte[] { 1 } }, new ArchivoAltoImpactoDTO { ArchivoNombre = "b.pdf", Archivo = new byte[] { 2 } })
            }, "enlaceA");
            // No Codigo is given, yet this save updates the first answer. The later checks find a
            // single answer with codigo, and a single file, a.pdf, now holding byte 5. b.pdf is
            // gone.
            respuestas.Guardar(new RespuestaAltoImpactoDTO
            {
                CodigoCuestionario = calculadora, pregunta1 = "dos", pregunta88 = "fin",
                Archivos = Datos.Lista(new ArchivoAltoImpactoDTO { ArchivoNombre = "a.pdf", Archivo = new byte[] { 5 } })
            }, "enlaceA");

            // ObtenerPorID is called with the calculator code, not with the answer code.
            Assert.Equal("dos", respuestas.ObtenerPorID(calculadora, x => new RespuestaAltoImpactoDTO { pregunta1 = x.pregunta1 }).pregunta1);
            Assert.Equal("fin", respuestas.ObtenerPorAir(air, x => new RespuestaAltoImpactoDTO { pregunta88 = x.pregunta88 }).pregunta88);
            // A new AIR that has no answers gives null.
            Assert.Null(respuestas.ObtenerPorAir(Datos.AIR(Datos.Anteproyecto(), 3), x => new RespuestaAltoImpactoDTO { pregunta88 = x.pregunta88 }));
            Assert.Equal(codigo, respuestas.ObtenerRespuestasCuestionario(calculadora, x => new RespuestaAltoImpactoDTO { Codigo = x.Codigo }).Single().Codigo);
            var archivos = new ArchivosAltoImpacto().ObtenerMultiplesPorID(codigo, x => new ArchivoAltoImpactoDTO { ArchivoNombre = x.ArchivoNombre, Archivo = x.Archivo });
            Assert.Equal("a.pdf5", archivos.Select(x => x.ArchivoNombre + x.Archivo[0]).Single());
            foreach (var ajeno in new[] { "titularA", "enlaceB" })
            {
                Sesion(ajeno);
                Assert.Throws<RespuestaImpactoException>(() => respuestas.Guardar(new RespuestaAltoImpactoDTO { CodigoCuestionario = calculadora }, ajeno));
            }
        }

        [Fact]
        public void RespuestasDeImpactoMedioPorLaCalculadoraMasReciente()
        {
            Calculadora("vieja");
            short calculadora = Calculadora("nueva");
            var respuestas = new RespuestasImpactoMedio();
            int codigo = respuestas.Guardar(new RespuestaImpactoMedioDTO
            {
                CodigoCuestionario = calculadora, pregunta1 = "uno",
                Archivos = Datos.Lista(new ArchivoImpactoMedioDTO { ArchivoNombre = "a.pdf", Archivo = new byte[] { 1 } })
            }, "enlaceA");
            // This save omits pregunta1 and lists a.pdf without bytes. pregunta1 reads back null,
            // a.pdf keeps byte 1 and b.pdf is added, giving a.pdf1 and b.pdf2.
            respuestas.Guardar(new RespuestaImpactoMedioDTO
            {
                CodigoCuestionario = calculadora, pregunta97 = "fin",
                Archivos = Datos.Lista(new ArchivoImpactoMedioDTO { ArchivoNombre = "a.pdf" }, new ArchivoImpactoMedioDTO { ArchivoNombre = "b.pdf", Archivo = new byte[] { 2 } })
            }, "enlaceA");

            Assert.Null(respuestas.ObtenerPorID(calculadora, x => new RespuestaImpactoMedioDTO { pregunta1 = x.pregunta1 }).pregunta1);
            Assert.Equal("fin", respuestas.ObtenerPorAir(air, x => new RespuestaImpactoMedioDTO { pregunta97 = x.pregunta97 }).pregunta97);
            Assert.Null(respuestas.ObtenerPorAir(Datos.AIR(Datos.Anteproyecto(), 3), x => new RespuestaImpactoMedioDTO { pregunta97 = x.pregunta97 }));
            var archivos = new ArchivosImpactoMedio().ObtenerMultiplesPorID(codigo, x => new ArchivoImpactoMedioDTO { ArchivoNombre = x.ArchivoNombre, Archivo = x.Archivo });
            Assert.Equal(new[] { "a.pdf1", "b.pdf2" }, archivos.Select(x => x.ArchivoNombre + x.Archivo[0]).OrderBy(x => x));
            Sesion("enlaceB");
            Assert.Throws<RespuestaImpactoException>(() => respuestas.Guardar(new RespuestaImpactoMedioDTO { CodigoCuestionario = calculadora }, "enlaceB"));
        }

        [Fact]
        public void AccionesRegulatoriasPorCuestionario()
        {
            var acciones = new AccionRegulacionPropuestas();
            // Each action points to one kind of questionnaire through its own code field, and each
            // of the three filters below finds only its own kind.
            acciones.Guardar(Datos.Lista(
                new AccionRegulacionPropuestaDTO { CodigoAir = air, Tipotramite = 3, CodigoCuestionarioAltoimpacto = 1, Accion = "crear" },
                new AccionRegulacionPropuestaDTO { CodigoAir = air, Tipotramite = 3, CodigoCuestionarioModeradoImpacto = 1, Accion = "modificar" },
                new AccionRegulacionPropuestaDTO { CodigoAir = air, Tipotramite = 3, CodigoCuestionarioEmergencia = 1, Accion = "eliminar" }));
            // Codigo 1 updates the first action saved. The alto-impacto filter still finds a
            // single row, now holding "simplificar".
            acciones.Guardar(Datos.Lista(new AccionRegulacionPropuestaDTO { Codigo = 1, CodigoAir = air, Tipotramite = 3, CodigoCuestionarioAltoimpacto = 1, Accion = "simplificar" }));

            Assert.Equal("simplificar", acciones.FilterAltoImpacto(air, 3, 1, x => new AccionRegulacionPropuestaDTO { Accion = x.Accion }).Single().Accion);
            Assert.Equal("modificar", acciones.FilterModeradoImpacto(air, 3, 1, x => new AccionRegulacionPropuestaDTO { Accion = x.Accion }).Single().Accion);
            Assert.Equal("eliminar", acciones.FilterEmergencia(air, 3, 1, x => new AccionRegulacionPropuestaDTO { Accion = x.Accion }).Single().Accion);
            // The tramite type is part of the filter, so tramite 2 finds nothing.
            Assert.Empty(acciones.FilterAltoImpacto(air, 2, 1, x => new AccionRegulacionPropuestaDTO { Accion = x.Accion }));

            // After DropTablas(1) the alto-impacto action for cuestionario 1 is gone, while the
            // emergency action remains.
            acciones.DropTablas(1);
            Assert.Empty(acciones.FilterAltoImpacto(air, 3, 1, x => new AccionRegulacionPropuestaDTO { Accion = x.Accion }));
            Assert.Single(acciones.FilterEmergencia(air, 3, 1, x => new AccionRegulacionPropuestaDTO { Accion = x.Accion }));
        }
    }
}
