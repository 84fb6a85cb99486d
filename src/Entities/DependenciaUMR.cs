/*
 * Child row of a Dependencia whose Codigo Contexto leaves to the code, not the database.
 */
namespace Entities
{
    public class DependenciaUMR
    {
        public short Codigo { get; set; }
        public short CodigoDependencia { get; set; }
    }
}
