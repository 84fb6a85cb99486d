namespace Entities.Enums
{
    /// <summary>
    /// Códigos de AIR.Estatus que se comparan dentro de las consultas.
    /// </summary>
    public static class AIREstatus
    {
        public const short CalculoDePreregistro = 1;
        public const short EnConsultaPublica = 2;
        public const short CloseAIRTerminado = 3;
    }
}
