/*
 * Handles user accounts and their per-menu permissions by passing entity predicates and
 * caller-supplied projections to a Repository opened and disposed around each call. Passwords are
 * encrypted with Contraseñas both when checking credentials and when saving, so lookups compare
 * encrypted values. Save validates a UsuarioDTO, rejects a name already used by another record,
 * then inserts or updates. SavePermisos upserts each user/menu permission pair inside one
 * TransactionScope.
 */
using DAL;
using Entities;
using Entities.DTO;
using System;
using System.Collections.Generic;
using System.Linq;
using Exceptions;
using System.Linq.Expressions;
using System.Transactions;

namespace BL
{
    public class Usuarios
    {
        /// <summary>
        /// Saber si el usuario es valido
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="pass"></param>
        /// <returns></returns>
        public bool UserNamePassExist(string userName, string pass)
        {
            bool bresult;
            Contraseñas cont = new Contraseñas();
            // The plain password is encrypted before the query because Save stores only the
            // encrypted form, so both sides must be in the same form to match.
            pass= cont.EncriptaContraseña(pass);
            using(var repo = new Repository<Usuario>())
            {
                // A match also needs Estatus to be true, so an inactive account with correct
                // credentials still yields false.
                bresult = repo.Retrieve(x => x.UsuarioNombre == userName && x.Contraseña == pass && x.Estatus) != null;

            }
            return bresult;
        }

        public UsuarioDTO obtenerUsuario(string user ,Expression<Func<Usuario, UsuarioDTO>> select)
        {
            UsuarioDTO usuario = new UsuarioDTO();
            using(var repo = new Repository<Usuario>())
            {
                // Matches on the exact UsuarioNombre and applies the caller's projection, the same
                // query ObtenerPorUsuario runs.
                usuario = repo.Retrieve<UsuarioDTO>(
                     x=>x.UsuarioNombre == user,
                    select
                    );
            }
            return usuario;
        }

        public List<UsuarioDTO> Filter(Expression<Func<Usuario, UsuarioDTO>> select)
        {
            List<UsuarioDTO> usuarios = new List<UsuarioDTO>();
            using (var repo = new Repository<Usuario>())
            {
                // No criteria are applied: every user row is projected and returned.
                usuarios = repo.Filter(select);
            }
            
            return usuarios;
        }
        public UsuarioDTO ObtenerPorId(short codigo, Expression<Func<Usuario, UsuarioDTO>> select)
        {
            UsuarioDTO usuario = null;
            using(var repo = new Repository<Usuario>())
            {
                // Looks the user up by its numeric Codigo, then applies the caller's projection.
                usuario = repo.Retrieve(x => x.Codigo == codigo, select);

            }
            return usuario;

        }
        public UsuarioDTO ObtenerPorUsuario(string user, Expression<Func<Usuario, UsuarioDTO>> select)
        {
            UsuarioDTO usuario = null;
            using (var repo = new Repository<Usuario>())
            {
                usuario = repo.Retrieve(x => x.UsuarioNombre == user, select);

            }
            return usuario;

        }
        public List<MenuPorUsuarioDTO> ObtenerPermisosList(int usuario, Expression<Func<UsuarioPermiso, MenuPorUsuarioDTO>> select)
        {
            List<MenuPorUsuarioDTO> lista = new List<MenuPorUsuarioDTO>();
            using(var repo = new Repository<UsuarioPermiso>())
            {
                // Rows where both Escritura and Lectura are false are excluded, so the list holds
                // only menus the user can at least read or write.
                lista = repo.Filter(x => x.CodigoUsuario == usuario && (x.Escritura || x.Lectura), select);

            }
            return lista;
        }

        public List<MenuPorUsuarioDTO> ObtenerMenuPadre( Expression<Func<Menu, MenuPorUsuarioDTO>> select)
        {
            List<MenuPorUsuarioDTO> lista = new List<MenuPorUsuarioDTO>();
            using(var repo = new Repository<Menu>())
            {
                // Only top-level menus, those with a null Padre, are returned.
                lista = repo.Filter(x => x.Padre == null , select);

            }
            return lista;
        }
        /// <summary>
        /// Inserts a new user when no row has item.Codigo, otherwise updates that row. Validation
        /// failures raise UsuarioException; a null string among the checked fields fails on Length
        /// with a NullReferenceException instead.
        /// </summary>
        public void Save(Entities.DTO.UsuarioDTO item)
        {
            //Validaciones
            if (item.UsuarioNombre.Length == 0)
                throw new UsuarioException("Debe proporcionar el usuario del sistema");
            if (item.Nombre.Length == 0)
                throw new UsuarioException("Debe proporcionar el nombre del usuario");
            if (item.ApellidoPaterno.Length == 0)
                throw new UsuarioException("Debe proporcionar el apellido paterno");
            // A CodigoDependencia of zero counts as missing.
            if (item.CodigoDependencia == 0)
                throw new UsuarioException("Debe proporcionar la dependencia del usuario");
            if (item.Contraseña.Length == 0)
            {
                throw new UsuarioException("Debe proporcionar una contraseña");
            }
            using (var repo = new Repository<Usuario>())
            {
                // The check excludes the record's own Codigo, so saving an existing user under its
                // current name does not trip it. It compares stored names with the upper-cased
                // input, for example "jperez" is checked as "JPEREZ".
                if (repo.Filter(x => x.Codigo != item.Codigo && x.UsuarioNombre == item.UsuarioNombre.ToUpper()).Count > 0)
                    throw new UsuarioException("Ya existe un usuario " + item.UsuarioNombre.ToUpper());
                Usuario itemSave = repo.Retrieve(x => x.Codigo.Equals(item.Codigo));
                // esNuevo decides both how the password is handled and whether Create or Update
                // runs at the end.
                bool esNuevo = itemSave == null;
                if (esNuevo)
                {
                    itemSave = new Usuario();
                    // A new user's password is always encrypted and stored here, whatever its
                    // value.
                    itemSave.Contraseña = new Contraseñas().EncriptaContraseña(item.Contraseña);
                }
                itemSave.Nombre = item.Nombre;
                itemSave.ApellidoPaterno = item.ApellidoPaterno;
                itemSave.ApellidoMaterno = item.ApellidoMaterno;
                itemSave.Calle = item.Calle;
                itemSave.Colonia = item.Colonia;
                itemSave.HC = item.HC;
                itemSave.Localidad = item.Localidad;
                // RFC is stored upper-cased; a null RFC throws here.
                itemSave.RFC = item.RFC.ToUpper();
                itemSave.UsuarioNombre = item.UsuarioNombre;
                // A value of "0" is stored as an empty string for LadaCelular, Celular, CP and
                // Extension. LadaTelefono and Telefono are copied unchanged.
                itemSave.LadaCelular = item.LadaCelular == "0" ? string.Empty : item.LadaCelular;
                itemSave.LadaTelefono = item.LadaTelefono;
                itemSave.Celular = item.Celular == "0" ? string.Empty : item.Celular;
                itemSave.Telefono = item.Telefono;
                itemSave.CP = item.CP == "0" ? string.Empty : item.CP;
                itemSave.Curp = item.Curp;
                itemSave.Correo = item.Correo;
                itemSave.NumeroExt = item.NumeroExt;
                itemSave.NumeroInt = item.NumeroInt;
                itemSave.CodigoMunicipio = item.CodigoMunicipio;
                itemSave.Genero = item.Genero;
                itemSave.CodigoDependencia = item.CodigoDependencia;
                itemSave.CodigoCargo = item.CodigoCargo;
                itemSave.TipoUsuario = item.TipoUsuario;
                itemSave.Extension = item.Extension == "0" ? string.Empty : item.Extension;
                itemSave.Estatus = item.Estatus;
                // For an existing user, a password equal to the literal "aaaaaaaa" leaves the
                // stored encrypted password untouched. Any other value is encrypted and replaces
                // it.
                if (!esNuevo && item.Contraseña != "aaaaaaaa")
                {
                    Contraseñas cont = new Contraseñas();
                    itemSave.Contraseña = cont.EncriptaContraseña(item.Contraseña);
                }
                // The update locates the stored row by Codigo through the selector passed to
                // Update.
                if (esNuevo)
                    repo.Create(itemSave);
                else
                    repo.Update(itemSave, x => x.First(y => y.Codigo.Equals(itemSave.Codigo)));
            }
        }

        /// <summary>
        /// Each permission is matched on the pair CodigoUsuario and CodigoMenu. A pair with no row
        /// is inserted, and an existing row has only its Escritura and Lectura flags overwritten.
        /// </summary>
        public void SavePermisos(List<Entities.UsuarioPermiso> permisos)
        {
            using(var trans  = new TransactionScope())
            {
                using(var repo = new Repository<UsuarioPermiso>())
                {
                    foreach (var item in permisos)
                    {
                        // Duplicate pairs in the input are each processed in turn, so the last
                        // one's flags win.
                        var permiso = repo.Retrieve(x => x.CodigoUsuario == item.CodigoUsuario && x.CodigoMenu==item.CodigoMenu);
                        //Cuando no existe insertamos
                        if(permiso == null)
                        {
                            permiso = new Entities.UsuarioPermiso();
                            permiso.CodigoUsuario = item.CodigoUsuario;
                            permiso.CodigoMenu = item.CodigoMenu;
                            permiso.Escritura = item.Escritura;
                            permiso.Lectura = item.Lectura;
                            repo.Create(permiso);
                            continue;
                        }
                        permiso.Escritura = item.Escritura;
                        permiso.Lectura= item.Lectura;
                        repo.Update(permiso, x => x.First(y => y.CodigoUsuario == permiso.CodigoUsuario && y.CodigoMenu == permiso.CodigoMenu));
                    }
                }
                // Complete runs only after every item is processed. An exception earlier leaves
                // the scope without Complete, so its transaction is rolled back on dispose.
                trans.Complete();
            }
        }


    }
}
