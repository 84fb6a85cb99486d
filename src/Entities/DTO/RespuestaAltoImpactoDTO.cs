/*
 * High-impact answers DTO that also carries their attached files in Archivos.
 */
using System.Collections.Generic;

namespace Entities.DTO
{
    public class RespuestaAltoImpactoDTO : RespuestaAltoImpacto
    {
        public List<ArchivoAltoImpactoDTO> Archivos { get; set; }
    }
}
