/*
 * Saves and reads the answers to an impact-calculator questionnaire linked to an AIR record.
 * Guardar first turns the session user name into a Usuario code. It then finds the Dependencia
 * whose link user (CodigoUsuarioEnlace) has that code, and checks that the AIR's Anteproyecto
 * belongs to that Dependencia. Only after these checks does it create or update the
 * CalculadoraImpacto row. Each step opens and disposes its own repository, and no TransactionScope
 * wraps them. ObtenerRespuestasCuestionario returns the last projected row for one AIR inside a
 * one-element list.
 */
namespace BL
{
    using DAL;
    using Entities;
    using Entities.DTO;
    using Exceptions;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Web;

    public class CalculadoraImpactos
    {
        public int Guardar(CalculadoraImpactoDTO item)
        {
            // The session entry "MIRSession" holds the logged-in user name; if the entry is
            // missing, calling ToString on null throws NullReferenceException before any
            // permission check runs.
            string usuarioLogueado = HttpContext.Current.Session["MIRSession"].ToString();
            short idusuario = 0;

            using (Repository<Usuario> repository = new Repository<Usuario>())
            {

                // When no Usuario has this name, usuario is null and reading Codigo throws.
                Usuario usuario = repository.Retrieve(x => x.UsuarioNombre == usuarioLogueado);
                idusuario = usuario.Codigo;

            }

            //Obtenemos el codigo de la dependencia a la q pertenece el usuario
            short dependencia = 0;
            using (Repository<Dependencia> repository = new Repository<Dependencia>())
            {

                // Only a user registered as some Dependencia's link user can save; a user who is
                // only a titular gets no match here and is refused below.
                Dependencia dep = repository.Retrieve(x => x.CodigoUsuarioEnlace == idusuario);
                dependencia = dep == null ? (short)0 : dep.Codigo;

                if (dep == null)
                    throw new CalculadoraImpactoException("Solo el enlace Puede Realizar Acciones de Guardado de Calculadora de Impacto");
            }

            using (Repository<AIR> repository = new Repository<AIR>())
            {
                AIR air = repository.Retrieve(x => x.Codigo == item.CodigoAIR);
                // If no AIR has item.CodigoAIR, air is null and this line throws; otherwise the
                // AIR's owning Dependencia must equal the user's.
                if (air.Anteproyecto.CodigoDependencia != dependencia)
                    throw new CalculadoraImpactoException("Solo el enlace de esta Dependencia tiene permiso de realizar esta acción");
            }

            int itemEntitySave = 0;

            using (Repository<CalculadoraImpacto> repository = new Repository<CalculadoraImpacto>())
            {

                // A Codigo with no stored row, such as 0 for a DTO that was never saved, makes
                // this a new record.
                CalculadoraImpacto itemSave = repository.Retrieve(x => x.Codigo == item.Codigo);

                bool isNew = itemSave == null;
                if (isNew)
                {
                    itemSave = new CalculadoraImpacto();
                }
                else if (itemSave.CodigoAIR != item.CodigoAIR)
                {
                    // An existing record whose stored CodigoAIR differs from the incoming one is
                    // refused, because the ownership check above validated only the incoming AIR
                    // and not the AIR that owns the record.
                    throw new CalculadoraImpactoException("Solo el enlace de esta Dependencia tiene permiso de realizar esta acción");
                }

                // All ten answers and ten comments are overwritten from the DTO, so any field the
                // caller leaves unset replaces the stored value.
                itemSave.CodigoAIR = item.CodigoAIR;
                itemSave.pregunta1 = item.pregunta1;
                itemSave.pregunta2 = item.pregunta2;
                itemSave.pregunta3 = item.pregunta3;
                itemSave.pregunta4 = item.pregunta4;
                itemSave.pregunta5 = item.pregunta5;
                itemSave.pregunta6 = item.pregunta6;
                itemSave.pregunta7 = item.pregunta7;
                itemSave.pregunta8 = item.pregunta8;
                itemSave.pregunta9 = item.pregunta9;
                itemSave.pregunta10 = item.pregunta10;
                itemSave.Comentario1 = item.Comentario1;
                itemSave.Comentario2 = item.Comentario2;
                itemSave.Comentario3 = item.Comentario3;
                itemSave.Comentario4 = item.Comentario4;
                itemSave.Comentario5 = item.Comentario5;
                itemSave.Comentario6 = item.Comentario6;
                itemSave.Comentario7 = item.Comentario7;
                itemSave.Comentario8 = item.Comentario8;
                itemSave.Comentario9 = item.Comentario9;
                itemSave.Comentario10 = item.Comentario10;

                if (isNew)
                {
                    repository.Create(itemSave);
                }
                else
                {

                    // Update locates the stored row with First on Codigo, so the row found above
                    // must still exist or First throws.
                    repository.Update(itemSave, x => x.First(y => y.Codigo == itemSave.Codigo));

                }
                // The returned code is read from the entity after Create or Update, so for a new
                // row it is whatever Codigo the entity holds once Create returns.
                itemEntitySave = itemSave.Codigo;
            }

            return itemEntitySave;
        }

        public List<CalculadoraImpactoDTO> ObtenerRespuestasCuestionario(Int16 idair, Expression<Func<CalculadoraImpacto, CalculadoraImpactoDTO>> select)
        {
            List<CalculadoraImpactoDTO> item = new List<CalculadoraImpactoDTO>();

            using (Repository<CalculadoraImpacto> repository = new Repository<CalculadoraImpacto>())
            {
                // Filter returns every answer set for the AIR, and LastOrDefault keeps the last
                // one in the order Filter yields. When there are none, null is added, so the
                // caller gets a list holding one null element rather than an empty list.
                item.Add(repository.Filter(x => x.CodigoAIR == idair, select).LastOrDefault());
            }

            return item;
        }
    }
}
