/*
 * Unit of work whose Commit reports success as a bool; callers dispose it afterwards.
 */
using System;

namespace Core.IRepository
{
    public interface IUnitOfWork : IDisposable
    {
        bool Commit();
    }
}
