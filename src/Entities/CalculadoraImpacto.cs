/*
 * Maps one row of impact-calculator answers for an AIR: ten pregunta strings and ten Comentario
 * strings, linked to AIR through CodigoAIR as Contexto configures it. The AIR navigation loads
 * lazily through the ILazyLoader that EF Core passes to the private constructor.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Entities
{
    public class CalculadoraImpacto
    {
        /// <summary>
        /// Only rows materialized by EF Core have a loader; instances made with the public
        /// constructor leave it null.
        /// </summary>
        private ILazyLoader LazyLoader { get; set; }

        public CalculadoraImpacto()
        {
        }

        private CalculadoraImpacto(ILazyLoader lazyLoader)
        {
            LazyLoader = lazyLoader;
        }

        public short Codigo { get; set; }
        public short CodigoAIR { get; set; }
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
        public string Comentario1 { get; set; }
        public string Comentario2 { get; set; }
        public string Comentario3 { get; set; }
        public string Comentario4 { get; set; }
        public string Comentario5 { get; set; }
        public string Comentario6 { get; set; }
        public string Comentario7 { get; set; }
        public string Comentario8 { get; set; }
        public string Comentario9 { get; set; }
        public string Comentario10 { get; set; }

        private AIR _aIR;

        public AIR AIR
        {
            // Load fills _aIR from the database on first access, then returns it; the setter only
            // stores the field.
            get => LazyLoader.Load(this, ref _aIR);
            set => _aIR = value;
        }
    }
}
