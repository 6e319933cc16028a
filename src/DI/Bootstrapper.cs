/*
 * Builds the StructureMap container from the adapter, repository and service registries. It stores
 * the container in CurrentContainer and in DependencyContext, then logs startup. Init must run
 * before Logger or Resolve is used, because both read CurrentContainer.
 */
using Shared.DI;
using Shared.Loggers;
using StructureMap;
using StructureMap.Pipeline;

namespace DI
{
	public static class Bootstrapper
    {
        public static Container CurrentContainer { get; set; }

        /// <summary>
        /// Инициализация
        /// </summary>
        public static void Init(ILifecycle serviceLifecycle, string connectionString)
        {
			try
			{
                CurrentContainer = new Container(x =>
                {
                    x.AddRegistry(new AdapterRegistry());
                    x.AddRegistry(new RepositoryRegistry(serviceLifecycle, connectionString));
                    x.AddRegistry(new ServiceRegistry(serviceLifecycle));
                });
                DependencyContext.CurrentContainer = new DependencyResolverAdapter(CurrentContainer);

                Logger.Log("App started");
            }
			catch (System.Exception ex)
			{
				// Logging the failure has its own guard, so a broken logger cannot replace the
				// startup exception that is rethrown below.
				try
				{
                    Logger.Log("App failed on start", ex);
                }
				catch (System.Exception)
				{
				}

                throw;
            }
            
        }


        /// <summary>
        /// The logger is looked up from the container on every access and is never cached.
        /// </summary>
        public static ILogger Logger { get => Resolve<ILogger>(); }

        /// <summary>
        /// Получение обьекта из контейнера
        /// </summary>
        public static T Resolve<T>() where T : class => (T)CurrentContainer.TryGetInstance(typeof(T));
    }
}
