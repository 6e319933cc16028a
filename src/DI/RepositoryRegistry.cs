/*
 * Registers the PersonsEntities context and every concrete Repository- or UnitOfWork-suffixed type
 * from the Repositories assembly under the caller's lifecycle.
 */
using Repositories;
using StructureMap;
using StructureMap.Pipeline;

namespace DI
{
	public class RepositoryRegistry : Registry
    {
		public RepositoryRegistry(ILifecycle lifecycle, string connectionString)
        {
            For<PersonsEntities>().LifecycleIs(lifecycle).Use<PersonsEntities>(() => new PersonsEntities(connectionString));


            Scan(
				x =>
				{
                    x.Assembly("Repositories");
                    x.Include(t => !t.IsAbstract && (t.Name.EndsWith("Repository") || t.Name.EndsWith("UnitOfWork")));
                    // Default conventions map IName to Name for each scanned type.
                    x.WithDefaultConventions().OnAddedPluginTypes(c => c.LifecycleIs(lifecycle));
                });
		}
	}
}
