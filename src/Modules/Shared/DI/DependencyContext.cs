/*
 * Holds one process-wide resolver in a static field; CurrentContainer returns null until something
 * assigns it.
 */
namespace Shared.DI
{
    public static class DependencyContext
    {
        static IDependencyResolver _container;
        public static IDependencyResolver CurrentContainer
        {
            get
            {
                return _container;
            }
            set
            {
                _container = value;

            }
        }
    }
}
