/*
 * Maps one AIR row: its regulation and procedure codes, status, workflow dates and day counters,
 * and three stored documents as bytes plus file names. Its Anteproyecto loads lazily through the
 * ILazyLoader that EF Core passes to the private constructor. Contexto keys the row on Codigo and
 * links it to Anteproyecto through CodigoAnteproyecto.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Entities
{
    public class AIR
    {
        /// <summary>
        /// Set only by the private constructor, which EF Core calls when it materializes a row; the
        /// public constructor leaves it null.
        /// </summary>
        private ILazyLoader LazyLoader { get; set; }

        public AIR()
        {
        }

        /// <summary>
        /// EF Core can pick this constructor because it injects ILazyLoader by parameter type.
        /// </summary>
        private AIR(ILazyLoader lazyLoader)
        {
            LazyLoader = lazyLoader;
        }

        public short Codigo { get; set; }
        public short CodigoAnteproyecto { get; set; }
        public short TipoRegulacion { get; set; }
        public short TipoOrdenamiento { get; set; }
        public string ComentarioOrdenamiento { get; set; }
        public short TipoTramite { get; set; }
        public short CodigoTramite { get; set; }
        public bool AltoImpacto { get; set; }
        /// <summary>
        /// The values match the constants in AIREstatus (1 to 3) and Enumeradores.EstatusAIR (4 and
        /// 5).
        /// </summary>
        public short Estatus { get; set; }
        public short UsuarioActual { get; set; }
        public bool ConsultaPublica { get; set; }
        public bool ConsultaDependencia { get; set; }
        public bool publicidad { get; set; }
        public string JustificaPublicacion { get; set; }
        public DateTime? fechaDictamen { get; set; }
        public DateTime? FechaDictaminar { get; set; }
        public DateTime? FechaCreacion { get; set; }
        public DateTime? FechaValidacion { get; set; }
        public DateTime? FechaPublicacionDOF { get; set; }
        public DateTime? fechaPublicacion { get; set; }
        public short? DiasCreacionTranscurridos { get; set; }
        public short? DiasValidacionTranscurridos { get; set; }
        public short? DiasDictamenTranscurridos { get; set; }
        public short? DiasCuestionarioTranscurridos { get; set; }
        public short? AIRpadre { get; set; }
        public bool Actualizado { get; set; }
        public byte[] ArchivoDictamenParcial { get; set; }
        public string ArchivoNombreDictamenParcial { get; set; }
        public byte[] ArchivoDictamenFinal { get; set; }
        public string ArchivoNombreDictamenFinal { get; set; }
        public string MotivoPosposicionCD { get; set; }
        public byte[] ArchivoConstanciaPublicidad { get; set; }
        public string ArchivoNombreConstanciaPublicidad { get; set; }

        private Anteproyecto _anteproyecto;

        public Anteproyecto Anteproyecto
        {
            // On first read, Load fetches the related Anteproyecto if it is not loaded yet and
            // then returns the field; the setter writes the field without calling the loader.
            get => LazyLoader.Load(this, ref _anteproyecto);
            set => _anteproyecto = value;
        }
    }
}
