/*
 * Periodic update DTO that also carries its attached files in Archivos.
 */
using System.Collections.Generic;

namespace Entities.DTO
{
    public class ActualizacionPeriodicaDTO : ActualizacionPeriodica
    {
        public List<ArchivoActualizacionDTO> Archivos { get; set; }
    }
}
