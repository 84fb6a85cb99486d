/*
 * Emergency answers DTO that also carries their attached files in Archivos.
 */
using System.Collections.Generic;

namespace Entities.DTO
{
    public class RespuestaEmergenciaDTO : RespuestaEmergencia
    {
        public List<ArchivoEmergenciaDTO> Archivos { get; set; }
    }
}
