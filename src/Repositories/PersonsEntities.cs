/*
 * Entity Framework context exposing the Persons set, connecting either through a supplied
 * connection string or the configured connection named PersonsEntities.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace Repositories
{
    public class PersonsEntities : DbContext
    {
        public PersonsEntities(string connectionString)
            : base(connectionString)
        {
        }
        public PersonsEntities()
            : base("name=PersonsEntities")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Entity Framework calls this only when it builds the model from the classes, so
            // throwing forces the model to come from mapping metadata.
            throw new UnintentionalCodeFirstException();
        }
    
        public virtual DbSet<Core.Domain.Person> Persons { get; set; }
    }
}
