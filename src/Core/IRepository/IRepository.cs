/*
 * Storage contract for entities of type TEntity keyed by TId. It covers adding, editing and
 * deleting, plus lookups by id, by expression or by a Query object.
 */
using Core.Queries;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Core.IRepository
{
    public interface IRepository<TId, TEntity>
    {
        void Add(TEntity entity);
        void Delete(TEntity entity);
        void Delete(Expression<Func<TEntity, bool>> predicate);
        void Edit(TEntity entity);
        TEntity FindBy(TId id);
        IList<TEntity> FindAll();
        IList<TEntity> FindBy(Query<TEntity> query);
        IList<TEntity> FindBy(Expression<Func<TEntity, bool>> predicate);
        /// <summary>
        /// Takes the same Query type as FindBy, so one filter can be both fetched and counted.
        /// </summary>
        int Count(Query<TEntity> query);
    }
}
