/*
 * Checks a user's access to menu entries by URL through a Repository of UsuarioPermiso rows,
 * following each row's Menu and Usuario navigation properties.
 */
using DAL;
using Entities;
using Entities.DTO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BL
{
    public class UsuariosPermisos
    {
        public List<MenuPorUsuarioDTO> Filter(Expression<Func<UsuarioPermiso, bool>> criteria, Expression<Func<UsuarioPermiso, MenuPorUsuarioDTO>> select)
        {
            List<MenuPorUsuarioDTO> list = null;
            using(var repo = new Repository<UsuarioPermiso>())
            {
                list = repo.Filter(criteria, select);
            }
            return list;
        }
        public bool  ObtenerPermiso(string url, string usuario)
        {
            bool bresult = false;
            using(var repo = new Repository<UsuarioPermiso>())
            {
                // The URL test is a substring match on Url or UrlChild. For example, "Usuarios"
                // matches a menu whose Url contains "/Usuarios/Index". The row must also grant
                // read or write.
                bresult = repo.Retrieve(x => (x.Menu.Url.Contains(url) || x.Menu.UrlChild.Contains(url)) && x.Usuario.UsuarioNombre == usuario && (x.Lectura || x.Escritura))!=null;
            }
            return bresult;
        }

        public MenuPorUsuarioDTO ObtenerPermisoLecturaEscritura(string url, string usuario)
        {
            MenuPorUsuarioDTO  result= new MenuPorUsuarioDTO();
            using(var repo = new Repository<UsuarioPermiso>())
            {
                // Unlike ObtenerPermiso, this does not filter on the flags, so a matching row with
                // both false still returns Lectura and Escritura as false.
                result = repo.Retrieve(x => (x.Menu.Url.Contains(url) || x.Menu.UrlChild.Contains(url)) && x.Usuario.UsuarioNombre == usuario, x => new Entities.DTO.MenuPorUsuarioDTO { Escritura = x.Escritura, Lectura = x.Lectura });
            }
            return result;
        }
    }
}
