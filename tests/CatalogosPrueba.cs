/*
 * Covers the catalog services: estados and municipios, cargos, secretarías, dependencias with
 * their enlace, titular and UMR, and the cuestionario questions. Some rows are written straight
 * through Repository, which saves on each call and reads in key order, so the asserted lists
 * follow insertion order. Literal codes such as 1 hold because identities restart before every
 * test.
 */
using BL;
using DAL;
using Entities;
using Entities.DTO;
using Exceptions;
using System.Linq;
using Xunit;

namespace Pruebas
{
    public class CatalogosPrueba : Anfitrion
    {
        [Fact]
        public void EstadosYLosMunicipiosDeUnEstado()
        {
            // Each Create saves at once, so Jalisco gets code 1 and Sonora code 2, which the
            // municipios below refer to.
            using (var repo = new Repository<Estado>())
            {
                repo.Create(new Estado { Nombre = "Jalisco" });
                repo.Create(new Estado { Nombre = "Sonora" });
            }
            using (var repo = new Repository<Municipio>())
            {
                repo.Create(new Municipio { CodigoEstado = 1, Nombre = "Zapopan" });
                repo.Create(new Municipio { CodigoEstado = 2, Nombre = "Hermosillo" });
                repo.Create(new Municipio { CodigoEstado = 1, Nombre = "Tlaquepaque" });
            }
            var estados = new Estados();

            Assert.Equal(new[] { "Jalisco", "Sonora" }, estados.FilterEstado(x => new EstadoDTO { Nombre = x.Nombre }).Select(x => x.Nombre));
            // Only estado 1's municipios, in key order, so Tlaquepaque comes after Zapopan.
            Assert.Equal(new[] { "Zapopan", "Tlaquepaque" }, estados.FilterMunicipio(1, x => new MunicipioDTO { Nombre = x.Nombre }).Select(x => x.Nombre));
        }

        [Fact]
        public void CargosSeGuardanEnMayusculasYSeEditan()
        {
            var cargos = new Cargos();
            cargos.Guardar(new CargoDTO { Nombre = "director", Descripcion = "dirige" });
            // Codigo 1 edits the row created above instead of adding one; the Single below
            // confirms only one row exists.
            cargos.Guardar(new CargoDTO { Codigo = 1, Nombre = "jefe", Descripcion = "encabeza" });

            var cargo = cargos.Filter(x => new CargoDTO { Codigo = x.Codigo, Nombre = x.Nombre, Descripcion = x.Descripcion }).Single();
            // Both texts are stored upper-cased, as entered by the last save.
            Assert.Equal(("JEFE", "ENCABEZA"), (cargo.Nombre, cargo.Descripcion));
            Assert.Equal("JEFE", cargos.ObtenerPorID(1, x => new CargoDTO { Nombre = x.Nombre }).Nombre);
            // An empty Descripcion is refused with CargoException.
            Assert.Throws<CargoException>(() => cargos.Guardar(new CargoDTO { Nombre = "x", Descripcion = "" }));
        }

        [Fact]
        public void SecretariasSeGuardanEnMayusculasYSeEditan()
        {
            var secretarias = new Secretarias();
            secretarias.Guardar(new SecretariaDTO { Nombre = "economía", Descripcion = "se" });
            secretarias.Guardar(new SecretariaDTO { Codigo = 1, Nombre = "salud", Descripcion = "ss" });

            Assert.Equal("SALUD", secretarias.Filter(x => new SecretariaDTO { Nombre = x.Nombre }).Single().Nombre);
            Assert.Equal("SS", secretarias.ObtenerPorID(1, x => new SecretariaDTO { Descripcion = x.Descripcion }).Descripcion);
            // Same rules as cargos: upper-cased text, an edit by code, and SecretariaException for
            // an empty Descripcion.
            Assert.Throws<SecretariaException>(() => secretarias.Guardar(new SecretariaDTO { Nombre = "x", Descripcion = "" }));
        }

        [Fact]
        public void DependenciasConSuEnlaceSuTitularYSuSecretaria()
        {
            var dependencias = new Dependencias();
            // Created first, so it gets code 1, the code read back below.
            dependencias.Guardar(new DependenciaDTO { Nombre = "sat", Descripcion = "impuestos", CodigoSecretaria = 7 });
            short a = Datos.Dependencia("A");
            short enlace = new Usuarios().ObtenerPorUsuario("enlaceA", x => new UsuarioDTO { Codigo = x.Codigo }).Codigo;

            Assert.Equal(2, dependencias.Filter(x => new DependenciaDTO { Codigo = x.Codigo }).Count);
            Assert.Equal("SAT", dependencias.ObtenerPorID((short)1, x => new DependenciaDTO { Nombre = x.Nombre }).Nombre);
            Assert.Equal(a, dependencias.dependenciaenlace(enlace, x => new DependenciaDTO { Codigo = x.Codigo }).Codigo);
            // The test expects dependency A's titular to have the code right after its enlace. The
            // enlace's own code finds no dependency as titular.
            Assert.Equal(a, dependencias.dependenciatitular((short)(enlace + 1), x => new DependenciaDTO { Codigo = x.Codigo }).Codigo);
            Assert.Null(dependencias.dependenciatitular(enlace, x => new DependenciaDTO { Codigo = x.Codigo }));
            Assert.Equal("SAT", dependencias.ObtenerPorSecretaria(7, x => new DependenciaDTO { Nombre = x.Nombre }).Single().Nombre);
        }

        [Fact]
        public void LaUMREsUnSoloRenglonQueCambiaDeDependencia()
        {
            short a = Datos.Dependencia("A"), b = Datos.Dependencia("B");
            var dependencias = new Dependencias();
            dependencias.Guardar(new DependenciaUMRDTO { CodigoDependencia = a });
            // Contexto marks DependenciaUMR.Codigo ValueGeneratedNever, so code 1 is not an
            // identity value. The second save is expected to move that same row to b instead of
            // adding one.
            dependencias.Guardar(new DependenciaUMRDTO { CodigoDependencia = b });

            Assert.Equal(b, dependencias.ObtenerPorID((short)1, x => new DependenciaUMRDTO { CodigoDependencia = x.CodigoDependencia }).CodigoDependencia);
            Assert.Equal(1, dependencias.dependenciaumr(b, x => new DependenciaUMRDTO { Codigo = x.Codigo }).Codigo);
            Assert.Null(dependencias.dependenciaumr(a, x => new DependenciaUMRDTO { Codigo = x.Codigo }));
            // A CodigoDependencia of 0 is refused with DependenciaException.
            Assert.Throws<DependenciaException>(() => dependencias.Guardar(new DependenciaUMRDTO { CodigoDependencia = 0 }));
        }

        [Fact]
        public void ObtenerCuestionarioLeeElArmadoDePreguntas()
        {
            using (var repo = new Repository<ArmadoPreguntaCuestionario>())
            {
                repo.Create(new ArmadoPreguntaCuestionario { Pregunta = "¿Crea obligaciones?" });
                repo.Create(new ArmadoPreguntaCuestionario { Pregunta = "¿Crea trámites?" });
            }

            var preguntas = new Cuestionarios().ObtenerCuestionario(x => new CuestionarioDTO { Codigo = x.Codigo, Pregunta = x.Pregunta });
            // Questions come back in key order, which here is insertion order.
            Assert.Equal(new[] { "¿Crea obligaciones?", "¿Crea trámites?" }, preguntas.Select(x => x.Pregunta));
        }
    }
}
