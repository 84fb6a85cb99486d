using System.Collections.Generic;

namespace Entities.DTO
{
    public class ExencionDTO : Exencion
    {
        public short CodigoAnteproyecto { get; set; }
        public List<ArchivoExencionDTO> Archivos { get; set; }
    }
}
