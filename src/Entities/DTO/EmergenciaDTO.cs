namespace Entities.DTO
{
    public class EmergenciaDTO : Emergencia
    {
        public short CodigoAnteproyecto { get; set; }
    }
}
