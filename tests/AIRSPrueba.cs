/*
 * Exercises the AIRS service against emptied tables. Each test starts from Datos.Escenario, a
 * session as enlaceA and one fresh anteproyecto. It then builds AIR rows through Datos.AIR and
 * checks what AIRS reads, filters or stores. Every read projects into an AIRDTO, so an assertion
 * only sees the fields its lambda copies. The tests switch users with Sesion between calls because
 * the filters and the dictamen saves give different results for different logged-in users.
 */
using BL;
using Entities.DTO;
using Exceptions;
using System;
using System.Linq;
using Xunit;

namespace Pruebas
{
    public class AIRSPrueba : Anfitrion
    {
        /// <summary>
        /// xUnit builds a new instance of the test class for each test, so every test gets its own
        /// AIRS and its own anteproyecto.
        /// </summary>
        private readonly AIRS airs = new AIRS();
        private readonly short anteproyecto;

        /// <summary>
        /// The base Anfitrion constructor runs first and truncates every table, so the scenario and
        /// this anteproyecto start from reset identity values.
        /// </summary>
        public AIRSPrueba()
        {
            Datos.Escenario();
            Sesion("enlaceA");
            anteproyecto = Datos.Anteproyecto();
        }

        /// <summary>
        /// Reads one AIR by its own code and copies only the status, date and file-name fields that
        /// the consulta pública and dictamen tests compare.
        /// </summary>
        private AIRDTO PorCodigo(short codigo)
        {
            return airs.ObtenerPorAIRID(codigo, x => new AIRDTO
            {
                Codigo = x.Codigo, Estatus = x.Estatus, Actualizado = x.Actualizado, fechaDictamen = x.fechaDictamen,
                fechaPublicacion = x.fechaPublicacion, FechaPublicacionDOF = x.FechaPublicacionDOF, ConsultaPublica = x.ConsultaPublica,
                DiasDictamenTranscurridos = x.DiasDictamenTranscurridos, ArchivoNombreDictamenParcial = x.ArchivoNombreDictamenParcial,
                ArchivoNombreDictamenFinal = x.ArchivoNombreDictamenFinal, ArchivoNombreConstanciaPublicidad = x.ArchivoNombreConstanciaPublicidad
            });
        }

        [Fact]
        public void GuardarYLeerElAIRDeUnAnteproyecto()
        {
            short primero = Datos.AIR(anteproyecto, 3);
            // The edit is saved before segundo and the child AIR exist, so the later read shows
            // that the change survived the following inserts.
            airs.Guardar(new AIRDTO { Codigo = primero, CodigoAnteproyecto = anteproyecto, TipoTramite = 3, ComentarioOrdenamiento = "editado" });
            short segundo = Datos.AIR(anteproyecto, 2);
            // actualizacion is a type 4 AIR whose AIRpadre is primero; the last assertion reads
            // that link back.
            short actualizacion = Datos.AIR(anteproyecto, 4, padre: primero);

            Assert.Equal(3, airs.Filter(x => new AIRDTO { Codigo = x.Codigo }).Count);
            Assert.Equal("editado", airs.ObtenerPorIDDictamenActualizacion(primero, x => new AIRDTO { ComentarioOrdenamiento = x.ComentarioOrdenamiento }).ComentarioOrdenamiento);
            // All three AIRs share one anteproyecto. The anteproyecto lookup is expected to return
            // segundo, the type 2 AIR, while both dictamen lookups are expected to return
            // actualizacion, the type 4 child.
            Assert.Equal(segundo, airs.ObtenerPorID(anteproyecto, x => new AIRDTO { Codigo = x.Codigo }).Codigo);
            Assert.Equal(actualizacion, airs.ObtenerPorIDDictamen(anteproyecto, x => new AIRDTO { Codigo = x.Codigo }).Codigo);
            Assert.Equal(actualizacion, airs.ObtenerAIRidCalculadoraDictamen(anteproyecto, x => new AIRDTO { Codigo = x.Codigo }).Codigo);
            Assert.Equal(primero, airs.ObtenerPorAIRID(actualizacion, x => new AIRDTO { AIRpadre = x.AIRpadre }).AIRpadre);
        }

        [Fact]
        public void CiclodeVidaSegunElUsuarioActualYElTramite()
        {
            var hoy = DateTime.Now;
            var ciclo = airs.ObtenerCiclodeVidaAIR(new AIRDTO
            {
                UsuarioActual = 3, TipoTramite = 1, FechaCreacion = hoy.AddDays(-15), DiasValidacionTranscurridos = 3, DiasDictamenTranscurridos = 2
            });
            // The expected 46 is the sum of the DiasLimiteEnum stages 10+10+20+6. The 10 elapsed
            // days equal the 15 days since FechaCreacion minus the 3 validation days and the 2
            // dictamen days.
            Assert.Equal((10, 10, 46), (ciclo.diaslimite, ciclo.diastranscurridos, ciclo.sumadedias));
            Assert.Equal(6, ciclo.DiasCicloProceso["Dictamen"]);
            Assert.Equal(20, ciclo.DiasCicloProceso["ConsultaPublica"]);
            Assert.Equal(10, ciclo.DiasCicloProceso["Creacion"]);
            // Only four stage entries are expected, and the keys are the DiasLimiteEnum names.
            Assert.Equal(4, ciclo.DiasCicloProceso.Count);

            ciclo = airs.ObtenerCiclodeVidaAIR(new AIRDTO { UsuarioActual = 3, TipoTramite = 1, FechaPublicacionDOF = hoy.AddDays(-7) });
            // With a DOF publication 7 days ago, the expected stage limit is the 20-day consulta
            // pública, and all 7 days count as elapsed.
            Assert.Equal((20, 7, 46), (ciclo.diaslimite, ciclo.diastranscurridos, ciclo.sumadedias));

            ciclo = airs.ObtenerCiclodeVidaAIR(new AIRDTO { UsuarioActual = 2, TipoTramite = 3, FechaValidacion = hoy.AddDays(-9), DiasCreacionTranscurridos = 4 });
            // Trámite 3 is expected to total 56 days instead of 46. The 5 elapsed days equal the 9
            // days since FechaValidacion minus the 4 creation days.
            Assert.Equal((20, 5, 56), (ciclo.diaslimite, ciclo.diastranscurridos, ciclo.sumadedias));

            ciclo = airs.ObtenerCiclodeVidaAIR(new AIRDTO
            {
                UsuarioActual = 1, TipoTramite = 1, FechaPublicacionDOF = hoy.AddDays(-30), DiasCuestionarioTranscurridos = 20, DiasDictamenTranscurridos = 1
            });
            // Expected elapsed 11 = 30 days since DOF − 20 cuestionario days + 1 dictamen day,
            // against the 6-day dictamen limit.
            Assert.Equal((6, 11, 46), (ciclo.diaslimite, ciclo.diastranscurridos, ciclo.sumadedias));

            ciclo = airs.ObtenerCiclodeVidaAIR(new AIRDTO { UsuarioActual = 1, TipoTramite = 4, FechaDictaminar = hoy.AddDays(-3), fechaDictamen = hoy, DiasDictamenTranscurridos = 2 });
            // For trámite 4 the expected elapsed value is the stored 2 dictamen days, not the 3
            // days since FechaDictaminar; the limit is 5 and the total is 25.
            Assert.Equal((5, 2, 25), (ciclo.diaslimite, ciclo.diastranscurridos, ciclo.sumadedias));
        }

        [Fact]
        public void ConsultasDeAutorizadosYDelCiudadano()
        {
            short noAutorizado = Datos.Anteproyecto();
            Sesion("titularA");
            // Only the anteproyecto of this test is authorized; noAutorizado keeps its AIR in
            // consulta pública without authorization.
            new Anteproyectos().ActualizarEstatus(new AnteproyectoDTO { Codigo = anteproyecto, Autorizado = true, TipoTramite = 2 });
            Datos.AIR(anteproyecto, 2);
            short nuevo = Datos.AIR(anteproyecto, 3, estatus: 2, consultaPublica: true);
            short actualizacion = Datos.AIR(anteproyecto, 4, estatus: 3, consultaPublica: true);
            Datos.AIR(noAutorizado, 2, estatus: 2, consultaPublica: true);

            Assert.Equal(nuevo, airs.FilterConsulta(x => new AIRDTO { Codigo = x.Codigo, CodigoAnteproyecto = x.CodigoAnteproyecto }).Single().Codigo);
            Assert.Equal(actualizacion, airs.FilterConsultaActualizacion(x => new AIRDTO { Codigo = x.Codigo }).Single().Codigo);
            // The citizen list is expected to hold the consulta pública AIRs of the authorized
            // anteproyecto only. They come in creation order, and the AIR of noAutorizado is left
            // out.
            Assert.Equal(new[] { nuevo, actualizacion }, airs.FilterCiuadadano(x => new AIRDTO { Codigo = x.Codigo }).Select(x => x.Codigo));
        }

        [Fact]
        public void BandejasSegunElPapel()
        {
            // usuarioActual and estatus decide which tray each AIR should land in; each assertion
            // below names the one row it expects.
            short deTitular = Datos.AIR(anteproyecto, 2, estatus: 1, usuarioActual: 2);
            short deUMR = Datos.AIR(anteproyecto, 2, estatus: 1, usuarioActual: 1);
            short dictaminar = Datos.AIR(anteproyecto, 3, estatus: 2, usuarioActual: 1);
            short terminado = Datos.AIR(anteproyecto, 3, estatus: 3, usuarioActual: 1);
            short actualizar = Datos.AIR(anteproyecto, 4, estatus: 2, usuarioActual: 1);
            Sesion("enlaceB");
            // An AIR from another dependency in the same state as deTitular; titularA must not see
            // it.
            Datos.AIR(Datos.Anteproyecto(), 2, estatus: 1, usuarioActual: 2);

            Sesion("titularA");
            Assert.Equal(deTitular, airs.FilterporTitularDependencia("", x => new AIRDTO { Codigo = x.Codigo }).Single().Codigo);
            Assert.Empty(airs.FilterDictaminar("", x => new AIRDTO { Codigo = x.Codigo }));
            Sesion("titularUMR");
            Assert.Equal(deUMR, airs.FilterporTitularDependencia("", x => new AIRDTO { Codigo = x.Codigo }).Single().Codigo);
            // The UMR titular's dictaminar tray is expected to hold the type 3 AIRs in states 2
            // and 3, in creation order. The type 4 AIR is expected only in the actualización tray.
            Assert.Equal(new[] { dictaminar, terminado }, airs.FilterDictaminar("", x => new AIRDTO { Codigo = x.Codigo }).Select(x => x.Codigo));
            Assert.Equal(actualizar, airs.FilterDictaminarActualizacion("", x => new AIRDTO { Codigo = x.Codigo }).Single().Codigo);
            Sesion("enlaceA");
            Assert.Empty(airs.FilterporTitularDependencia("", x => new AIRDTO { Codigo = x.Codigo }));
            // Of all these AIRs, only the type 3 one in state 3 is expected as a candidate for
            // periodic update.
            Assert.Equal(terminado, airs.ObtenerProyectosActualizacionPeriodica("", x => new AIRDTO { Codigo = x.Codigo }).Single().Codigo);
        }

        [Fact]
        public void ConsultaPublicaFijaLaFechaUnaVezYFechaDof()
        {
            short codigo = Datos.AIR(anteproyecto, 1);
            airs.GuardarConsultaPublica(new AIRDTO { Codigo = codigo, ConsultaPublica = true });
            var publicada = PorCodigo(codigo).fechaPublicacion;
            // A second save with publicidad set must keep the first fechaPublicacion, so the date
            // is fixed once.
            airs.GuardarConsultaPublica(new AIRDTO { Codigo = codigo, ConsultaPublica = true, publicidad = true });
            Assert.NotNull(publicada);
            Assert.Equal(publicada, PorCodigo(codigo).fechaPublicacion);

            var dof = new DateTime(2026, 3, 1);
            // This DTO leaves ConsultaPublica unset, so the last assertion checks that saving the
            // DOF date does not overwrite that flag.
            airs.GuardarfechaDof(new AIRDTO { Codigo = codigo, FechaPublicacionDOF = dof });
            Assert.Equal(dof, PorCodigo(codigo).FechaPublicacionDOF);
            Assert.True(PorCodigo(codigo).ConsultaPublica);
        }

        [Fact]
        public void DictamenesSoloPorElTitularDeLaUMR()
        {
            short padre = Datos.AIR(anteproyecto, 3);
            short codigo = Datos.AIR(anteproyecto, 4, padre: padre);
            var dictamen = new AIRDTO
            {
                Codigo = codigo, TipoTramite = 4, AIRpadre = padre, FechaDictaminar = DateTime.Now.AddDays(-4),
                ArchivoNombreDictamenParcial = "parcial.pdf", ArchivoNombreDictamenFinal = "final.pdf", ArchivoNombreConstanciaPublicidad = "constancia.pdf"
            };
            // Both the UMR's enlace and another dependency's titular must be refused all three
            // saves with AIRException.
            foreach (var ajeno in new[] { "enlaceUMR", "titularA" })
            {
                Sesion(ajeno);
                Assert.Throws<AIRException>(() => airs.GuardarDictamenParcial(dictamen));
                Assert.Throws<AIRException>(() => airs.GuardarDictamenFinal(dictamen));
                Assert.Throws<AIRException>(() => airs.GuardarConstanciaPublicidad(dictamen));
            }

            Sesion("titularUMR");
            airs.GuardarDictamenParcial(dictamen);
            airs.GuardarConstanciaPublicidad(dictamen);
            // The final dictamen is saved last, so the status, days and date checks reflect the
            // state after all three saves.
            airs.GuardarDictamenFinal(dictamen);
            var guardado = PorCodigo(codigo);
            Assert.Equal(("parcial.pdf", "final.pdf", "constancia.pdf"), (guardado.ArchivoNombreDictamenParcial, guardado.ArchivoNombreDictamenFinal, guardado.ArchivoNombreConstanciaPublicidad));
            // Estatus 3 matches AIREstatus.CloseAIRTerminado. The 4 dictamen days match
            // FechaDictaminar set 4 days back.
            Assert.Equal((3, (short?)4), (guardado.Estatus, guardado.DiasDictamenTranscurridos));
            Assert.NotNull(guardado.fechaDictamen);
            // Finishing the type 4 child's dictamen is expected to mark its AIRpadre as
            // Actualizado.
            Assert.True(PorCodigo(padre).Actualizado);

            short tramite1 = Datos.AIR(anteproyecto, 1);
            airs.GuardarDictamenFinal(new AIRDTO { Codigo = tramite1, TipoTramite = 1, FechaPublicacionDOF = DateTime.Now.AddDays(-25), DiasCuestionarioTranscurridos = 20, DiasDictamenTranscurridos = 2 });
            // For trámite 1 the expected 7 = 25 days since DOF − 20 cuestionario days + 2 dictamen
            // days, the same arithmetic as the ciclo case with 30, 20 and 1.
            Assert.Equal((short?)7, PorCodigo(tramite1).DiasDictamenTranscurridos);
        }
    }
}
