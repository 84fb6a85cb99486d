using BL;
using Entities.DTO;
using Xunit;

namespace Pruebas
{
    public class Humo : Anfitrion
    {
        [Fact]
        public void Cargo()
        {
            Sesion("x");
            new Cargos().Guardar(new CargoDTO { Nombre = "a", Descripcion = "b" });
            Assert.Single(new Cargos().Filter(x => new CargoDTO { Codigo = x.Codigo, Nombre = x.Nombre }));
        }
    }
}
