using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DAL
{
    /// <summary>
    /// Acceso a una tabla. Cada llamada guarda en el acto; varias dentro de un TransactionScope
    /// se confirman o se deshacen juntas.
    /// </summary>
    public class Repository<T> : IDisposable where T : class
    {
        private readonly Contexto contexto = new Contexto();

        /// <summary>
        /// La tabla en el orden de su llave, de modo que el último renglón es el más reciente.
        /// </summary>
        private IQueryable<T> Tabla
        {
            get
            {
                IQueryable<T> tabla = contexto.Set<T>();
                var x = Expression.Parameter(typeof(T), "x");
                string metodo = "OrderBy";
                foreach (var llave in contexto.Model.FindEntityType(typeof(T)).FindPrimaryKey().Properties)
                {
                    var orden = Expression.Lambda(Expression.Property(x, llave.PropertyInfo), x);
                    tabla = tabla.Provider.CreateQuery<T>(Expression.Call(typeof(Queryable), metodo,
                        new[] { typeof(T), llave.ClrType }, tabla.Expression, Expression.Quote(orden)));
                    metodo = "ThenBy";
                }
                return tabla;
            }
        }

        public List<T> Filter(Expression<Func<T, bool>> criteria)
        {
            return Tabla.Where(criteria).ToList();
        }

        public List<TResult> Filter<TResult>(Expression<Func<T, TResult>> select)
        {
            return Tabla.Select(select).ToList();
        }

        public List<TResult> Filter<TResult>(Expression<Func<T, bool>> criteria, Expression<Func<T, TResult>> select)
        {
            return Tabla.Where(criteria).Select(select).ToList();
        }

        public T Retrieve(Expression<Func<T, bool>> criteria)
        {
            return Tabla.FirstOrDefault(criteria);
        }

        public TResult Retrieve<TResult>(Expression<Func<T, bool>> criteria, Expression<Func<T, TResult>> select)
        {
            return Tabla.Where(criteria).Select(select).FirstOrDefault();
        }

        public T Create(T entity)
        {
            contexto.Set<T>().Add(entity);
            contexto.SaveChanges();
            return entity;
        }

        /// <summary>
        /// find localiza en la tabla el renglón guardado, que toma los valores de entity.
        /// </summary>
        public void Update(T entity, Func<IQueryable<T>, T> find)
        {
            T guardado = find(contexto.Set<T>());
            contexto.Entry(guardado).CurrentValues.SetValues(entity);
            contexto.SaveChanges();
        }

        public void Delete(T entity)
        {
            contexto.Set<T>().Remove(entity);
            contexto.SaveChanges();
        }

        public void Dispose()
        {
            contexto.Dispose();
        }
    }
}
