/*
 * Maps one periodic update linked by CodigoAir: an Autorizado flag and fifty free-text answers,
 * pregunta1 to pregunta50. Contexto keys it on Codigo and declares no navigation or foreign key
 * for CodigoAir, so the model does not tie it to AIR; the link exists only as the stored number.
 */
namespace Entities
{
    public class ActualizacionPeriodica
    {
        public short Codigo { get; set; }
        public short CodigoAir { get; set; }
        public bool Autorizado { get; set; }
        /// <summary>
        /// EF Core names each column after its property, so renaming any pregunta property points
        /// it at a different column. Npgsql quotes identifiers, so the lower-case names must match
        /// the columns exactly.
        /// </summary>
        public string pregunta1 { get; set; }
        public string pregunta2 { get; set; }
        public string pregunta3 { get; set; }
        public string pregunta4 { get; set; }
        public string pregunta5 { get; set; }
        public string pregunta6 { get; set; }
        public string pregunta7 { get; set; }
        public string pregunta8 { get; set; }
        public string pregunta9 { get; set; }
        public string pregunta10 { get; set; }
        public string pregunta11 { get; set; }
        public string pregunta12 { get; set; }
        public string pregunta13 { get; set; }
        public string pregunta14 { get; set; }
        public string pregunta15 { get; set; }
        public string pregunta16 { get; set; }
        public string pregunta17 { get; set; }
        public string pregunta18 { get; set; }
        public string pregunta19 { get; set; }
        public string pregunta20 { get; set; }
        public string pregunta21 { get; set; }
        public string pregunta22 { get; set; }
        public string pregunta23 { get; set; }
        public string pregunta24 { get; set; }
        public string pregunta25 { get; set; }
        public string pregunta26 { get; set; }
        public string pregunta27 { get; set; }
        public string pregunta28 { get; set; }
        public string pregunta29 { get; set; }
        public string pregunta30 { get; set; }
        public string pregunta31 { get; set; }
        public string pregunta32 { get; set; }
        public string pregunta33 { get; set; }
        public string pregunta34 { get; set; }
        public string pregunta35 { get; set; }
        public string pregunta36 { get; set; }
        public string pregunta37 { get; set; }
        public string pregunta38 { get; set; }
        public string pregunta39 { get; set; }
        public string pregunta40 { get; set; }
        public string pregunta41 { get; set; }
        public string pregunta42 { get; set; }
        public string pregunta43 { get; set; }
        public string pregunta44 { get; set; }
        public string pregunta45 { get; set; }
        public string pregunta46 { get; set; }
        public string pregunta47 { get; set; }
        public string pregunta48 { get; set; }
        public string pregunta49 { get; set; }
        public string pregunta50 { get; set; }
    }
}
