// Stands in for the maker's Common.Data library: only what Common.Providers.Email uses.
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

using Common.Data.Entities;
using Common.Data.Interfaces;

namespace Common.Data
{
    /// <summary>
    /// Stages changes on the context's set of T; nothing is saved until IUnitOfWork.Commit.
    /// </summary>
    public class GenericRepository<T> where T : EntityBase
    {
        private readonly IDbContext _context;

        public GenericRepository(IDbContext context)
        {
            _context = context;
        }

        public void Create(T entity)
        {
            _context.Set<T>().Add(entity);
        }

        public T Get(long id)
        {
            return _context.Set<T>().Find(id);
        }

        public void Update(T entity)
        {
            _context.Entry(entity).State = EntityState.Modified;
        }

        /// <summary>
        /// An id that is not stored makes Remove throw.
        /// </summary>
        public void Delete(long id)
        {
            _context.Set<T>().Remove(Get(id));
        }

        public IEnumerable<T> GetAll()
        {
            return _context.Set<T>().ToList();
        }

        public T GetBy(Expression<Func<T, bool>> predicate)
        {
            return _context.Set<T>().FirstOrDefault(predicate);
        }
    }
}
