namespace Entities
{
    public static class Enumeradores
    {
        public enum Tramite : short
        {
            Anteproyecto = 1
        }

        /// <summary>
        /// Códigos de AIR.Estatus de un AIR publicado.
        /// </summary>
        public enum EstatusAIR : short
        {
            PublicadoConAnteproyecto = 4,
            PublicadoSinAnteproyecto = 5
        }
    }
}
