using Entities;
using Microsoft.EntityFrameworkCore;
using System;
using System.Configuration;

namespace DAL
{
    /// <summary>
    /// Contexto de la base de datos de SIMIR en PostgreSQL. La cadena de conexión "SIMIR" viene
    /// del archivo de configuración del programa que usa la biblioteca (Web.config / App.config).
    /// </summary>
    public class Contexto : DbContext
    {
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseNpgsql(ConfigurationManager.ConnectionStrings["SIMIR"].ConnectionString);
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            Type[] conCodigo =
            {
                typeof(Usuario), typeof(Menu), typeof(Estado), typeof(Municipio), typeof(Cargo), typeof(Secretaria),
                typeof(Dependencia), typeof(DependenciaUMR), typeof(DependenciaVisita), typeof(Anteproyecto),
                typeof(ArchivoAnteproyecto), typeof(AIR), typeof(ComentarioAIR), typeof(Exencion), typeof(ArchivoExencion),
                typeof(Emergencia), typeof(RespuestaEmergencia), typeof(ArchivoEmergencia), typeof(CalculadoraImpacto),
                typeof(RespuestaAltoImpacto), typeof(ArchivoAltoImpacto), typeof(RespuestaImpactoMedio),
                typeof(ArchivoImpactoMedio), typeof(ActualizacionPeriodica), typeof(ArchivoActualizacion),
                typeof(AccionRegulacionPropuesta), typeof(ArmadoPreguntaCuestionario)
            };
            foreach (var tipo in conCodigo)
            {
                modelBuilder.Entity(tipo).HasKey("Codigo");
            }

            // El código compara los nombres de usuario sin distinguir mayúsculas, como SQL Server; en PostgreSQL eso es citext.
            modelBuilder.HasPostgresExtension("citext");
            modelBuilder.Entity<Usuario>().Property(x => x.UsuarioNombre).HasColumnType("citext");

            // Claves que asigna el código, no la base de datos.
            modelBuilder.Entity<Anteproyecto>().Property(x => x.Codigo).ValueGeneratedNever();
            modelBuilder.Entity<DependenciaUMR>().Property(x => x.Codigo).ValueGeneratedNever();

            modelBuilder.Entity<UsuarioPermiso>().HasKey(x => new { x.CodigoUsuario, x.CodigoMenu });
            modelBuilder.Entity<UsuarioPermiso>().HasOne(x => x.Menu).WithMany().HasForeignKey(x => x.CodigoMenu);
            modelBuilder.Entity<UsuarioPermiso>().HasOne(x => x.Usuario).WithMany().HasForeignKey(x => x.CodigoUsuario);
            modelBuilder.Entity<AnteproyectoComentario>().HasKey(x => new { x.CodigoAnteproyecto, x.Consecutivo });

            modelBuilder.Entity<Dependencia>().HasMany(x => x.DependenciaUMR).WithOne().HasForeignKey(x => x.CodigoDependencia);
            modelBuilder.Entity<AIR>().HasOne(x => x.Anteproyecto).WithMany(x => x.AIR).HasForeignKey(x => x.CodigoAnteproyecto);
            modelBuilder.Entity<ComentarioAIR>().HasOne(x => x.AIR).WithMany().HasForeignKey(x => x.CodigoAIR);
            modelBuilder.Entity<CalculadoraImpacto>().HasOne(x => x.AIR).WithMany().HasForeignKey(x => x.CodigoAIR);
        }
    }
}
