using Shared.DI;
using StructureMap;

namespace DI
{
    /// <summary>
    /// Адаптер для IoC
    /// </summary>
    public class DependencyResolverAdapter : IDependencyResolver
    {
        private Container container;

        public DependencyResolverAdapter(Container container)
        {
            this.container = container;
        }


        /// <summary>
        /// Получить экземпляр объекта
        /// </summary>
        public T Resolve<T>() => (T)container.TryGetInstance(typeof(T));
    }
}
