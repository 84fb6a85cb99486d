/*
 * Stores comments on AIR records and numbered comments on an Anteproyecto. The ComentarioAIRDTO
 * overload of Guardar resolves the session user and requires that user to be a Dependencia's
 * titular. It then applies a role rule chosen by TipoTramite before upserting the comment. The
 * AnteproyectoComentarioDTO overload appends a comment with the next Consecutivo for its
 * Anteproyecto, and Publicar flips a comment's Estatus. The remaining methods project comments by
 * Anteproyecto through caller expressions.
 */
namespace BL
{
    using DAL;
    using Entities;
    using Entities.DTO;
    using Exceptions;
    using System;
    using System.Collections.Generic;
    using BL;
    using System.Linq.Expressions;
    using System.Linq;
    using System.Web;

    public class ComentariosAIR
    {
        /// <summary>
        /// Metodo para Guardar
        /// </summary>
        /// <param name="item">Comentario a guardar</param>
        public void Guardar(ComentarioAIRDTO item)
        {
            
            // The logged-in user name comes from the "MIRSession" session entry; a missing entry
            // throws NullReferenceException.
            string usuarioLogueado = HttpContext.Current.Session["MIRSession"].ToString();
            short idusuario = 0;

            using (Repository<Usuario> repository = new Repository<Usuario>())
            {

                Usuario usuario = repository.Retrieve(x => x.UsuarioNombre == usuarioLogueado);
                idusuario = usuario.Codigo;

            }

            //Obtenemos el codigo de la dependencia a la q pertenece el usuario
            short dependencia = 0;
            using (Repository<Dependencia> repository = new Repository<Dependencia>())
            {

                // Here the user must be a Dependencia's titular rather than its link user; with no
                // match, the save is refused with AIRException.
                Dependencia dependencia1 = repository.Retrieve(x => x.CodigoUsuarioTitular == idusuario);
                dependencia = dependencia1 == null ? (short)0 : dependencia1.Codigo;

                if (dependencia1 == null)
                    throw new AIRException("Solo UMAR y Titular  de esta dependencia pueden interactuar en este proceso");

                //aqui debo validar que el tipo de tramite sea de tipo modificacion
                //si es modificacion entonces solo permitir guardar si es el UMAR el logueado
                //y de lo contrario no permitir guardar
                if (item.TipoTramite == (short)Enumeradores.Tramite.Anteproyecto)
                {
                    // For the Anteproyecto procedure type, the titular's Dependencia must also
                    // have a DependenciaUMR row (the UMAR role), otherwise the save is refused.
                    using (Repository<DependenciaUMR> repo = new Repository<DependenciaUMR>())
                    {
                        if (dependencia1 != null)
                        {
                            DependenciaUMR depende = repo.Retrieve(x => x.CodigoDependencia == dependencia1.Codigo);
                            if(depende == null)
                                throw new AIRException("Solo el UMAR tiene permiso de realizar esta acción");
                        }
                    }

                }
                else
                {
                    // For every other TipoTramite, the titular's Dependencia must not be the UMAR
                    // one and must own the Anteproyecto that contains the AIR.
                    Dependencia dep = repository.Retrieve(x => x.CodigoUsuarioTitular == idusuario);
                    if (dep != null)
                    {
                        if (dep.DependenciaUMR.Count != 0)
                            throw new AIRException("Solo Titular de esta Dependencia tienen permiso de realizar esta acción");
                        using (Repository<Anteproyecto> repositoryAnteproyecto = new Repository<Anteproyecto>())
                        {
                            // Finds the Anteproyecto whose AIR collection holds item.CodigoAIR; if
                            // none does, anteproyecto is null and the comparison below throws
                            // NullReferenceException.
                            Anteproyecto anteproyecto = repositoryAnteproyecto.Retrieve(x => x.AIR.Any(y => y.Codigo == item.CodigoAIR));
                            if (dep.Codigo != anteproyecto.CodigoDependencia)
                                throw new AIRException("Solo Titular de esta Dependencia tienen permiso de realizar esta acción");

                        }
                    }
                    else
                    {
                        throw new AIRException("Solo Titular de esta Dependencia tienen permiso de realizar esta acción");
                    }
                }
            }
            using (Repository<ComentarioAIR> repository = new Repository<ComentarioAIR>())
            {

                ComentarioAIR itemSave = repository.Retrieve(x => x.Codigo == item.Codigo);

                bool isNew = itemSave == null;
                if (isNew)
                {
                    itemSave = new ComentarioAIR();

                }
                else if (itemSave.CodigoAIR != item.CodigoAIR)
                {
                    // An existing comment cannot be moved to a different AIR, since only the
                    // incoming AIR went through the permission checks.
                    throw new AIRException("Solo Titular de esta Dependencia tienen permiso de realizar esta acción");
                }
                

                itemSave.CodigoAIR = item.CodigoAIR;
                itemSave.Comentario = item.Comentario;
                // The stamp uses DateTime.Today, a date with no time part, and it is reset on
                // every save, so editing a comment moves its date to the day of the edit.
                itemSave.fechaComentario = DateTime.Today;

                if (isNew)
                {
                    repository.Create(itemSave);
                }
                else
                {
                    repository.Update(itemSave, x => x.First(y => y.Codigo == itemSave.Codigo));
                }
            }
        }

        public List<ComentarioAIRDTO> ObtenerComentarioPorAnteproyecto(short idanteproyecto, Expression<Func<ComentarioAIR, ComentarioAIRDTO>> select)
        {
           List<ComentarioAIRDTO> list = new List<ComentarioAIRDTO>();

            using (Repository<ComentarioAIR> repository = new Repository<ComentarioAIR>())
            {

                // Comments are matched through the AIR's Anteproyecto, so every comment on any AIR
                // of that Anteproyecto is returned.
                list = repository.Filter(x => x.AIR.Anteproyecto.Codigo == idanteproyecto, select);

            }
            return list;
        }
        public void Guardar(AnteproyectoComentarioDTO item)
        {

            AnteproyectoComentario itemComentario = new AnteproyectoComentario();
            using (Repository<AnteproyectoComentario> repository = new Repository<AnteproyectoComentario>())
            {

               
                short consecutivo = 0;
                // Only Consecutivo is projected, because the existing comments are read solely to
                // find the highest number used.
                List<AnteproyectoComentarioDTO> items = repository.Filter(x => x.CodigoAnteproyecto == item.CodigoAnteproyecto,
                    x => new AnteproyectoComentarioDTO
                    {
                        Consecutivo = x.Consecutivo
                    });

                if (items.Count > 0)
                {
                    // Takes the highest existing number: with stored values 1, 2 and 5 this gives
                    // 5, and the new comment gets 6. With no comments, consecutivo stays 0 and the
                    // first comment gets 1.
                    consecutivo = items.OrderBy(x => x.Consecutivo).LastOrDefault().Consecutivo;
                }

                // The addition runs on int and is cast back to short, so in an unchecked context
                // 32767 plus 1 becomes -32768.
                itemComentario.Consecutivo = consecutivo = (short)(consecutivo + 1);                
                itemComentario.Archivo = item.Archivo;
                itemComentario.CodigoAnteproyecto = item.CodigoAnteproyecto;
                itemComentario.Comentarios = item.Comentarios;
                // New comments start with Estatus true; Publicar flips it afterwards.
                itemComentario.Estatus = true;
                itemComentario.NombreArchivo = item.NombreArchivo;
                itemComentario.Remitente = item.Remitente;
                itemComentario.Tipo = item.Tipo;
                itemComentario.Correo = item.Correo;
                // Fecha keeps the full time, unlike fechaComentario in the AIR comment overload,
                // which keeps only the date.
                itemComentario.Fecha = DateTime.Now;

                repository.Create(itemComentario);
            }
        }

        public void Publicar(short codigoAnteproyecto, short consecutivo)
        {
            using (Repository<AnteproyectoComentario> repository = new Repository<AnteproyectoComentario>())
            {
                // A comment is identified by the pair Anteproyecto code and Consecutivo; if
                // nothing matches, itemComentario is null and the next line throws.
                AnteproyectoComentario itemComentario = repository.Retrieve(x => x.CodigoAnteproyecto == codigoAnteproyecto
                && x.Consecutivo == consecutivo);

                // Each call flips the flag, so true becomes false and false becomes true, and two
                // calls restore the original state.
                itemComentario.Estatus = itemComentario.Estatus ? false : true;
                repository.Update(itemComentario, x => x.FirstOrDefault(y => y.CodigoAnteproyecto == codigoAnteproyecto
                && y.Consecutivo == consecutivo));
            }
        }

        public List<AnteproyectoComentarioDTO> Filter(short codigoAnteproyecto, Expression<Func<AnteproyectoComentario, AnteproyectoComentarioDTO>> select)
        {
            List<AnteproyectoComentarioDTO> ListComentarios = new List<AnteproyectoComentarioDTO>();
            using (Repository<AnteproyectoComentario> repository = new Repository<AnteproyectoComentario>())
            {

                // Returns every comment of the Anteproyecto, whatever its Estatus.
                ListComentarios = repository.Filter(x => x.CodigoAnteproyecto == codigoAnteproyecto, select);
            }
            return ListComentarios;
        }

    }
}
