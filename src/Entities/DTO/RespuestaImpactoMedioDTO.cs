/*
 * Medium-impact answers DTO that also carries their attached files in Archivos.
 */
using System.Collections.Generic;

namespace Entities.DTO
{
    public class RespuestaImpactoMedioDTO : RespuestaImpactoMedio
    {
        public List<ArchivoImpactoMedioDTO> Archivos { get; set; }
    }
}
