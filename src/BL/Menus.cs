/*
 * Reads menus as MenuPorUsuarioDTO lists through a Repository that each call opens and disposes;
 * one overload applies a filter expression, the other projects with no filter.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DAL;
using Entities;
using Entities.DTO;

namespace BL
{
    public class Menus
    {

        /// <summary>
        /// The criteria are applied before the projection, so only matching menus become DTOs, and
        /// the repository is disposed before the list is returned.
        /// </summary>
        public List<MenuPorUsuarioDTO> Filter(System.Linq.Expressions.Expression<Func<Menu, bool>> criteria, System.Linq.Expressions.Expression<Func<Menu, MenuPorUsuarioDTO>> select)
        {
            List<MenuPorUsuarioDTO> db = null;
            using (Repository<Menu> repository = new Repository<Menu>())
            {
                db = repository.Filter(criteria,select);
            }

            return db;
        }

        public List<MenuPorUsuarioDTO> Filter(System.Linq.Expressions.Expression<Func<Menu,  MenuPorUsuarioDTO>> select)
        {
            List<MenuPorUsuarioDTO> db = null;
            using (Repository<Menu> repository = new Repository<Menu>())
            {
                db = repository.Filter(select);
            }

            return db;
        }

 
    }
}
