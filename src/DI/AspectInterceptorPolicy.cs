/*
 * A StructureMap interceptor policy that wraps a resolved service in AspectProxy when it is
 * requested through an interface and its concrete type has a method carrying a MethodLevelAspect.
 * The plugin type is known only as a Type at run time, so the policy builds a typed lambda with
 * expression trees and hands it to a FuncInterceptor made for that type.
 */
using PostSharp.Aspects;
using StructureMap.Building.Interception;
using StructureMap.Pipeline;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DI
{
    /// <summary>
    /// Hands out the classes that declare aspects woven behind their interface, as PostSharp's build did
    /// </summary>
    public class AspectInterceptorPolicy : IInterceptorPolicy
    {
        public string Description => "Weaves the aspects of the services";

        public IEnumerable<IInterceptor> DetermineInterceptors(Type pluginType, Instance instance)
        {
            // The inherit flag of IsDefined also finds aspects on base methods that these methods
            // override; a type with no such method gets no interceptor.
            if (pluginType.IsInterface && instance.ReturnedType.GetMethods().Any(m => m.IsDefined(typeof(MethodLevelAspect), true)))
            {
                var target = Expression.Parameter(pluginType);
                // Builds target => (pluginType)AspectProxy.Weave(pluginType, target), passing the
                // interface as a constant so the proxy exposes exactly that contract.
                var weave = Expression.Call(typeof(AspectProxy), nameof(AspectProxy.Weave), null, Expression.Constant(pluginType), target);
                // Weave returns object, so the result is converted back to the plugin type to fit
                // Func<T, T>.
                var lambda = Expression.Lambda(typeof(Func<,>).MakeGenericType(pluginType, pluginType), Expression.Convert(weave, pluginType), target);
                yield return (IInterceptor)Activator.CreateInstance(typeof(FuncInterceptor<>).MakeGenericType(pluginType), lambda, null);
            }
        }
    }
}
