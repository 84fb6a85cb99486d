namespace Entities.Enums
{
    /// <summary>
    /// Etapas de un AIR y sus días límite (trámite 1: 46 días en total).
    /// </summary>
    public enum DiasLimiteEnum : short
    {
        Creacion = 10,
        Validacion = 10,
        ConsultaPublica = 20,
        Dictamen = 6
    }
}
