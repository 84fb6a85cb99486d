/*
 * Covers ActualizacionPeriodicas: saving a periodic update with its files as the dependency's
 * enlace, authorizing it as the titular, and moving it to a newer AIR. Each test starts from a
 * terminated type 3 AIR of enlaceA's anteproyecto, which is the kind the periodic-update list
 * returns in AIRSPrueba. Code 0 in a save means a new record, and the cast result is its code.
 */
using BL;
using Entities.DTO;
using Exceptions;
using System.Linq;
using Xunit;

namespace Pruebas
{
    public class ActualizacionesPrueba : Anfitrion
    {
        private readonly ActualizacionPeriodicas actualizaciones = new ActualizacionPeriodicas();
        private readonly short anteproyecto, air;

        public ActualizacionesPrueba()
        {
            Datos.Escenario();
            Sesion("enlaceA");
            anteproyecto = Datos.Anteproyecto();
            air = Datos.AIR(anteproyecto, 3, estatus: 3, usuarioActual: 1);
        }

        /// <summary>
        /// Passes "enlaceA" as the user argument explicitly, whatever the current session is, and
        /// turns each file name into a one-byte file.
        /// </summary>
        private short Guardar(short codigo, params string[] archivos)
        {
            return (short)actualizaciones.Guardar(new ActualizacionPeriodicaDTO
            {
                Codigo = codigo, CodigoAir = air, pregunta50 = "vigente",
                Archivos = archivos.Select(x => new ArchivoActualizacionDTO { ArchivoNombre = x, Archivo = new byte[] { 1 } }).ToList()
            }, "enlaceA");
        }

        [Fact]
        public void GuardarPorElEnlaceConSusArchivos()
        {
            short codigo = Guardar(0, "a.pdf", "b.pdf");
            // Saving again with the same code replaces the file set: a.pdf is dropped, b.pdf is
            // kept and c.pdf is added.
            Guardar(codigo, "b.pdf", "c.pdf");

            Assert.Equal("vigente", actualizaciones.ObtenerPorAirID(air, x => new ActualizacionPeriodicaDTO { pregunta50 = x.pregunta50 }).pregunta50);
            var archivos = new ArchivosActualizacion().ObtenerMultiplesPorID(codigo, x => new ArchivoActualizacionDTO { ArchivoNombre = x.ArchivoNombre });
            Assert.Equal(new[] { "b.pdf", "c.pdf" }, archivos.Select(x => x.ArchivoNombre).OrderBy(x => x));
            foreach (var ajeno in new[] { "titularA", "enlaceB" })
            {
                Sesion(ajeno);
                Assert.Throws<ActualizacionException>(() => Guardar(0));
            }
            short airB = Datos.AIR(Datos.Anteproyecto(), 3);
            // The session is still enlaceB from the loop. Repointing A's record to B's AIR must
            // fail and leave the stored answer unchanged.
            Assert.Throws<ActualizacionException>(() => actualizaciones.Guardar(new ActualizacionPeriodicaDTO { Codigo = codigo, CodigoAir = airB, Archivos = Datos.Lista<ArchivoActualizacionDTO>() }, "enlaceB"));
            Assert.Equal("vigente", actualizaciones.ObtenerPorAirID(air, x => new ActualizacionPeriodicaDTO { pregunta50 = x.pregunta50 }).pregunta50);
        }

        [Fact]
        public void ActualizarEstatusSoloPorElTitularDeLaDependencia()
        {
            var autorizar = new ActualizacionPeriodicaDTO { Codigo = Guardar(0), CodigoAir = air, Autorizado = true, Archivos = Datos.Lista<ArchivoActualizacionDTO>() };
            actualizaciones.Guardar(autorizar, "enlaceA");
            // The enlace's save ignores Autorizado, so the flag stays false until the titular
            // acts.
            Assert.False(actualizaciones.ObtenerPorAirID(air, x => new ActualizacionPeriodicaDTO { Autorizado = x.Autorizado }).Autorizado);
            Sesion("enlaceB");
            var conOtroAIR = new ActualizacionPeriodicaDTO { Codigo = autorizar.Codigo, CodigoAir = Datos.AIR(Datos.Anteproyecto(), 3), Autorizado = true };
            Sesion("titularB");
            // Claiming an AIR of dependency B does not let titularB change a record that belongs
            // to A's AIR.
            Assert.Throws<ExencionException>(() => actualizaciones.ActualizarEstatus(conOtroAIR));
            foreach (var ajeno in new[] { "enlaceA", "titularB", "titularUMR" })
            {
                Sesion(ajeno);
                Assert.Throws<ExencionException>(() => actualizaciones.ActualizarEstatus(autorizar));
            }
            Sesion("titularA");
            actualizaciones.ActualizarEstatus(autorizar);
            Assert.True(actualizaciones.ObtenerPorAirID(air, x => new ActualizacionPeriodicaDTO { Autorizado = x.Autorizado }).Autorizado);
        }

        [Fact]
        public void ElAIRDeLaActualizacionYLaCadenaDeAIRs()
        {
            short codigo = Guardar(0);
            short segundo = (short)new AIRS().Guardar(new AIRDTO { CodigoAnteproyecto = anteproyecto, TipoTramite = 4, CodigoTramite = codigo, AIRpadre = air });
            short tercero = Datos.AIR(anteproyecto, 4, padre: segundo);
            // Only CodigoTramite is given. The update is expected to move to the AIR that points
            // at it, so it is read through segundo and no longer through air.
            actualizaciones.ActualizarCodigoAir(new AIRDTO { CodigoTramite = codigo });

            Assert.Equal("vigente", actualizaciones.ObtenerPorAirID(segundo, x => new ActualizacionPeriodicaDTO { pregunta50 = x.pregunta50 }).pregunta50);
            Assert.Null(actualizaciones.ObtenerPorAirID(air, x => new ActualizacionPeriodicaDTO { Codigo = x.Codigo }));
            // The whole chain below air is expected, segundo and then its child tercero, in
            // creation order.
            Assert.Equal(new[] { segundo, tercero }, actualizaciones.ObtenerTodosPorAirID(air, x => new AIRDTO { Codigo = x.Codigo }).Select(x => x.Codigo));
        }
    }
}
