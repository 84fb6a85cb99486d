/*
 * Checks who may save comments on an AIR, and how anteproyecto comments are numbered and
 * published, all through the BL classes. The first test builds the three-dependency scenario and
 * switches Sesion between users. It expects AIRException for every user or pairing outside the
 * accepted roles. The second test works on bare anteproyecto codes, with no scenario and no Sesion
 * call.
 */
using BL;
using Entities.DTO;
using Exceptions;
using System.Linq;
using Xunit;

namespace Pruebas
{
    public class ComentariosPrueba : Anfitrion
    {
        private readonly ComentariosAIR comentarios = new ComentariosAIR();

        [Fact]
        public void ComentarioDeAIRSegunElPapelDelTitular()
        {
            Datos.Escenario();
            Sesion("enlaceA");
            short anteproyecto = Datos.Anteproyecto();
            short air = Datos.AIR(anteproyecto, 2);
            var deTramite2 = new ComentarioAIRDTO { CodigoAIR = air, CodigoAnteproyecto = anteproyecto, TipoTramite = 2, Comentario = "del titular" };
            var deTramite1 = new ComentarioAIRDTO { CodigoAIR = air, CodigoAnteproyecto = anteproyecto, TipoTramite = 1, Comentario = "de la UMR" };

            // Each pair is refused. A tramite-2 comment is refused to A's enlace, to B's titular
            // and to the UMR titular. A tramite-1 comment is refused to A's own titular.
            foreach (var (usuario, comentario) in new[] { ("enlaceA", deTramite2), ("titularB", deTramite2), ("titularUMR", deTramite2), ("titularA", deTramite1) })
            {
                Sesion(usuario);
                Assert.Throws<AIRException>(() => comentarios.Guardar(comentario));
            }
            // The accepted pairings swap those roles: A's titular for tramite 2 and the UMR
            // titular for tramite 1.
            Sesion("titularA");
            comentarios.Guardar(deTramite2);
            Sesion("titularUMR");
            comentarios.Guardar(deTramite1);
            Sesion("enlaceB");
            short anteproyectoB = Datos.Anteproyecto();
            short airB = Datos.AIR(anteproyectoB, 2);
            Sesion("titularB");
            Assert.Throws<AIRException>(() => comentarios.Guardar(new ComentarioAIRDTO { CodigoAIR = air, CodigoAnteproyecto = anteproyectoB, TipoTramite = 2, Comentario = "ajeno" }));
            // Codigo 1 makes this an edit of a stored comment rather than a new one, and it is
            // refused even with B's own anteproyecto and AIR.
            Assert.Throws<AIRException>(() => comentarios.Guardar(new ComentarioAIRDTO { Codigo = 1, CodigoAIR = airB, CodigoAnteproyecto = anteproyectoB, TipoTramite = 2, Comentario = "ajeno" }));

            var guardados = comentarios.ObtenerComentarioPorAnteproyecto(anteproyecto, x => new ComentarioAIRDTO { Comentario = x.Comentario, CodigoAIR = x.CodigoAIR });
            // Comments come back in save order. A code that has no comments gives an empty list,
            // not null.
            Assert.Equal(new[] { "del titular", "de la UMR" }, guardados.Select(x => x.Comentario));
            Assert.Empty(comentarios.ObtenerComentarioPorAnteproyecto((short)(anteproyecto + 1), x => new ComentarioAIRDTO { Comentario = x.Comentario }));
        }

        [Fact]
        public void ComentariosDeAnteproyectoNumeradosYPublicados()
        {
            // Numbering is per anteproyecto. The three saves for 1 get consecutivos 1, 2 and 3,
            // and the single save for 2 gets 1.
            foreach (short anteproyecto in new short[] { 1, 2, 1, 1 })
            {
                comentarios.Guardar(new AnteproyectoComentarioDTO { CodigoAnteproyecto = anteproyecto, Comentarios = "c", Remitente = "ciudadano" });
            }
            comentarios.Publicar(1, 2);

            var deUno = comentarios.Filter(1, x => new AnteproyectoComentarioDTO { Consecutivo = x.Consecutivo, Estatus = x.Estatus });
            // After Publicar(1, 2), only consecutivo 2 of anteproyecto 1 reads false.
            Assert.Equal(new[] { (1, true), (2, false), (3, true) }, deUno.Select(x => ((int)x.Consecutivo, x.Estatus)));
            Assert.Equal(1, comentarios.Filter(2, x => new AnteproyectoComentarioDTO { Consecutivo = x.Consecutivo }).Single().Consecutivo);
        }
    }
}
