/*
 * Describes one proposed action on a procedure for an AIR: the procedure's name, type, validity,
 * medium, requirements, population and justification text, keyed by Codigo in Contexto.
 */
namespace Entities
{
    public class AccionRegulacionPropuesta
    {
        public short Codigo { get; set; }
        public short CodigoAir { get; set; }
        public short Tipotramite { get; set; }
        /// <summary>
        /// Each of the three questionnaire codes is nullable and can be left null on its own;
        /// Contexto declares no relationship for them or for CodigoAir.
        /// </summary>
        public short? CodigoCuestionarioAltoimpacto { get; set; }
        public short? CodigoCuestionarioModeradoImpacto { get; set; }
        public short? CodigoCuestionarioEmergencia { get; set; }
        public string Accion { get; set; }
        public string NombredelTramite { get; set; }
        public string Tipo { get; set; }
        public string Vigencia { get; set; }
        public string MedioDePresentacion { get; set; }
        public string Requisitos { get; set; }
        public string Poblacion { get; set; }
        public string Ficta { get; set; }
        public string Plazo { get; set; }
        public string Homoclave { get; set; }
        public string Justificacion { get; set; }
    }
}
