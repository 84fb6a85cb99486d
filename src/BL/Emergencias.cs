/*
 * Reads and saves Emergencia records attached to an Anteproyecto. Guardar checks that the session
 * user is the link user of a Dependencia and that the target Anteproyecto belongs to that
 * Dependencia. It then upserts the Emergencia inside a TransactionScope and returns its Codigo.
 * Filter and ObtenerPorID project rows through caller-supplied expressions.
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

    public class Emergencias
    {
        public List<EmergenciaDTO> Filter(Expression<Func<Emergencia, EmergenciaDTO>> select)
        {
            List<EmergenciaDTO> itemList = new List<EmergenciaDTO>();

            using (Repository<Emergencia> repository = new Repository<Emergencia>())
            {
                itemList = repository.Filter(select);
            }

            return itemList;
        }

        public List<EmergenciaDTO> ObtenerMultiplesPorID(string user, Expression<Func<Emergencia, EmergenciaDTO>> select)
        {

            return new List<EmergenciaDTO>();
        }

        public Int32 Guardar(EmergenciaDTO item)
        {
            Int32 itemEntitySave = 0;

            // The user name comes from the "MIRSession" session entry; a missing entry throws
            // NullReferenceException.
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

                // Only a Dependencia's link user may save, and a user who is only a titular is
                // refused.
                Dependencia dep = repository.Retrieve(x => x.CodigoUsuarioEnlace == idusuario);
                dependencia = dep == null ? (short)0 : dep.Codigo;

                if (dep == null)
                    throw new EmergenciaException("Solo el enlace Puede Realizar Acciones de Guardado de Emergencia");
            }

            using (Repository<Anteproyecto> repository = new Repository<Anteproyecto>())
            {
                // The null-conditional makes an unknown Anteproyecto code compare null with the
                // dependency code. That comparison is unequal, so the save is refused with
                // EmergenciaException rather than failing with NullReferenceException.
                if (repository.Retrieve(x => x.Codigo == item.CodigoAnteproyecto)?.CodigoDependencia != dependencia)
                    throw new EmergenciaException("Solo el enlace de esta Dependencia tiene permiso de realizar esta acción");
            }

            // Complete is reached only if no exception is thrown, and disposing an uncompleted
            // scope rolls back any work enlisted in it.
            using (System.Transactions.TransactionScope transaction = new System.Transactions.TransactionScope())
            {

                using (Repository<Emergencia> repository = new Repository<Emergencia>())
                {

                    Emergencia itemSave = repository.Retrieve(x => x.Codigo == item.Codigo);

                    bool isNew = itemSave == null;
                    if (isNew)
                    {
                        itemSave = new Emergencia();
                    }
                    else if (itemSave.CodigoAnteproyecto != item.CodigoAnteproyecto)
                    {
                        // An existing Emergencia cannot be moved to another Anteproyecto, since
                        // only the incoming one was checked.
                        throw new EmergenciaException("Solo el enlace de esta Dependencia tiene permiso de realizar esta acción");
                    }

                    itemSave.CodigoAnteproyecto = item.CodigoAnteproyecto;
                    itemSave.Sector = item.Sector;
                    itemSave.pregunta1 = item.pregunta1;
                    itemSave.pregunta2 = item.pregunta2;

                    if (isNew)
                    {
                        repository.Create(itemSave);
                        // The new code is written back into the caller's DTO, so the caller sees
                        // the key without reading the return value.
                        item.Codigo = itemSave.Codigo;
                    }
                    else
                    {

                        repository.Update(itemSave, x => x.First(y => y.Codigo == itemSave.Codigo));

                    }
                    // The same code is returned for both new and updated records.
                    itemEntitySave = itemSave.Codigo;
                }

                transaction.Complete();
            }

            return itemEntitySave;
        }

        public EmergenciaDTO ObtenerPorID(Int16 id, Expression<Func<Emergencia, EmergenciaDTO>> select)
        {
            EmergenciaDTO item = new EmergenciaDTO();

            using (Repository<Emergencia> repository = new Repository<Emergencia>())
            {
                // The empty DTO created above is replaced by whatever Retrieve returns for this
                // Codigo.
                item = repository.Retrieve(x => x.Codigo == id, select);
            }

            return item;
        }
    }
}
