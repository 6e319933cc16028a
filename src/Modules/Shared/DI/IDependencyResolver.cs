/*
 * Contract for obtaining an instance of a requested type T.
 */
namespace Shared.DI
{
    public interface IDependencyResolver  
    {
        T Resolve<T>();
    }

}
