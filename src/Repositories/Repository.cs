/*
 * Generic Entity Framework repository over one entity set of a shared DbContext. Add, Edit and
 * Delete only stage changes in the context's change tracker, and nothing reaches the database
 * until the context saves, as UnitOfWork.Commit does. The query methods turn a predicate or a
 * Query object into a LINQ filter and load the matches into a list.
 */
using Core.IRepository;
using Core.Queries;
using Shared.Expressions;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Repositories
{
    public class Repository<TId, TEntity> : IRepository<TId, TEntity> where TEntity : class
    {
        private readonly DbContext Context;
        /// <summary>
        /// This is looked up again on each access, and subclasses can override which set is used.
        /// </summary>
        protected virtual DbSet<TEntity> Set => Context.Set<TEntity>();

        public Repository(DbContext context)
        {
            this.Context = context;
        }

        public virtual TEntity FindBy(TId id)
        {
            return Set.Find(id);
        }

        public virtual void Add(TEntity entity)
        {
            this.Set.Add(entity);
        }

        public virtual void Edit(TEntity entity)
        {
            // Marking the entity Modified attaches it if it is not tracked, so saving updates all
            // of its columns.
            Context.Entry(entity).State = EntityState.Modified;
        }

        public void Delete(TEntity entity)
        {
            this.Set.Remove(entity);
        }

        public void Delete(Expression<Func<TEntity, bool>> predicate)
        {
            // The query runs as the loop enumerates it, and each match is loaded before it is
            // marked for removal.
            IEnumerable<TEntity> records = Set.Where(predicate);
            foreach(TEntity record in records)
            {
                Set.Remove(record);
            }
        }

        public IList<TEntity> FindBy(Query<TEntity> query)
        {
            // Skip and Take need a defined order, so paging without a sort column is rejected
            // before any query is built.
            if (query.PagingEnabled && String.IsNullOrEmpty(query.SortColumn))
                throw new Exception("PagingEnabled enabled but SortColumn not defined");
            var preQuery = this.Set.Where(query.ToExpression());
            if (query.PagingEnabled && !String.IsNullOrEmpty(query.SortColumn))
            {
                if (query.SortAscending)
                    preQuery = preQuery.OrderBy(query.SortColumn);
                else
                    preQuery = preQuery.OrderByDescending(query.SortColumn);
                // Page numbers start at 1. For example, PageNumber 3 with PageSize 20 skips 40
                // rows and takes the next 20.
                preQuery = preQuery.Skip((query.PageNumber - 1) * query.PageSize).Take(query.PageSize);
            }
            return preQuery.ToList();
        }

        public int Count(Query<TEntity> query)
        {
            // The isolation level is lowered for the count and set back to read committed
            // afterwards.
            if(Context != null)
                Context.Database.ExecuteSqlCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED;");
            var count =  this.Set.Where(query.ToExpression()).Count();
            if(Context != null)
                Context.Database.ExecuteSqlCommand("SET TRANSACTION ISOLATION LEVEL READ COMMITTED;");
            return count;
        }

        public IList<TEntity> FindBy(Expression<Func<TEntity, bool>> predicate)
        {
            return this.Set.Where(predicate).ToList();
        }

        public IList<TEntity> FindAll()
        {
            return this.Set.ToList();
        }
    }
}
