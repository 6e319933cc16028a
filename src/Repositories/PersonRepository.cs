/*
 * Specializes the generic repository for Person entities keyed by int, over a PersonsEntities
 * context.
 */
using Core.Domain;
using Core.IRepository;

namespace Repositories
{
    public class PersonRepository : Repository<int, Person>, IPersonRepository
    {

        public PersonRepository(PersonsEntities context) : base(context)
        {

        }
    }
}
