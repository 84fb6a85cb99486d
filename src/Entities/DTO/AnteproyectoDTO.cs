/*
 * Anteproyecto plus a TipoTramite code and the files sent with it.
 */
using System.Collections.Generic;

namespace Entities.DTO
{
    public class AnteproyectoDTO : Anteproyecto
    {
        public short TipoTramite { get; set; }
        public List<ArchivoAnteproyectoDTO> Archivos { get; set; }
    }
}
