/*
 * Generic data-access contract for one entity class that covers add, update, delete, lookup by key
 * or predicate, and batched inserts. Filters are passed as expression trees rather than delegates.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace JALNETRA.Data.Infrastructure
{
    public interface IRepository<T> where T : class
    {
        void Add(T entity);
        void Update(T entity);
        void Update(T entityOriginal, T entityUpdated);
        void Delete(T entity);
        void Delete(Expression<Func<T, bool>> where);
        T GetById(long id);
        T GetById(string id);
        T GetById(params object[] CompositeId);
        T Get(Expression<Func<T, bool>> where);
        IEnumerable<T> GetAll();
        IEnumerable<T> GetMany(Expression<Func<T, bool>> where);
        IEnumerable<T> GetWherePredicate(Expression<Func<T, bool>> where);
        /// <summary>
        /// A caller that omits the batch size gets 100 records per context.
        /// </summary>
        void BulkAdd(IEnumerable<T> list, int recordsPerContext = 100);
    }
}
