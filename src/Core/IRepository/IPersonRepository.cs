/*
 * A repository contract for Person entities keyed by int, adding no members.
 */
using Core.Domain;

namespace Core.IRepository
{
    public interface IPersonRepository : IRepository<int, Person>
    {
    }
}
