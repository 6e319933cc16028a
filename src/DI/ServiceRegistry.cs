/*
 * Registers concrete Service-suffixed types from the Services assembly under the given lifecycle
 * by naming convention, and adds AspectInterceptorPolicy.
 */
using StructureMap;
using StructureMap.Pipeline;

namespace DI
{
	public class ServiceRegistry : Registry
    {
		public ServiceRegistry(ILifecycle lifecycle)
		{
			Scan(
			 x =>
			 {
				 x.Assembly("Services");
				 x.Include(t => !t.IsAbstract && t.Name.EndsWith("Service"));
				 x.WithDefaultConventions()
				  .OnAddedPluginTypes(c => c.LifecycleIs(lifecycle));


			 });
			Policies.Interceptors(new AspectInterceptorPolicy());
		}
	}
}
