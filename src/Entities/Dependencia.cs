/*
 * Maps a dependencia with its secretaría code and the codes of its enlace and titular users. Its
 * DependenciaUMR rows load lazily through the loader EF Core injects, joined on
 * DependenciaUMR.CodigoDependencia as Contexto configures it.
 */
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Entities
{
    public class Dependencia
    {
        private ILazyLoader LazyLoader { get; set; }

        public Dependencia()
        {
        }

        private Dependencia(ILazyLoader lazyLoader)
        {
            LazyLoader = lazyLoader;
        }

        public short Codigo { get; set; }
        public string Nombre { get; set; }
        public string Descripcion { get; set; }
        public short CodigoSecretaria { get; set; }
        public short CodigoUsuarioEnlace { get; set; }
        public short CodigoUsuarioTitular { get; set; }

        /// <summary>
        /// Starts as an empty HashSet, so a new Dependencia has a usable collection before anything
        /// is loaded.
        /// </summary>
        private ICollection<DependenciaUMR> _dependenciaUMR = new HashSet<DependenciaUMR>();

        public ICollection<DependenciaUMR> DependenciaUMR
        {
            get => LazyLoader.Load(this, ref _dependenciaUMR);
            set => _dependenciaUMR = value;
        }
    }
}
