/*
 * Exencion extended with an Archivos list of ArchivoExencionDTO items.
 */
using System.Collections.Generic;

namespace Entities.DTO
{
    public class ExencionDTO : Exencion
    {
        public List<ArchivoExencionDTO> Archivos { get; set; }
    }
}
