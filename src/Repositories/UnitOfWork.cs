/*
 * Groups repository changes made on one DbContext into a single save, and disposing it also
 * disposes that context.
 */
using Core.IRepository;
using System;
using System.Data.Entity;

namespace Repositories
{
    public class UnitOfWork<TDbContext> : IUnitOfWork, IDisposable
        where TDbContext : DbContext
    {
        private readonly TDbContext context;

        public UnitOfWork(TDbContext context)
        {
            this.context = context;
        }

        public bool Commit()
        {
            // Returns false when SaveChanges reports no affected rows, for example when nothing
            // was pending.
            return context.SaveChanges() > 0;
        }

        public void Dispose()
        {
            context.Dispose();
        }

    }

    public class UnitOfWork : UnitOfWork<PersonsEntities>
    {
        public UnitOfWork(PersonsEntities context) : base(context)
        {

        }
    }
}
