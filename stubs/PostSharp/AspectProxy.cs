// Stand-in for PostSharp's weaving: a proxy over a service's interface that runs the aspects
// of each implementing method around it, the first declared outermost.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace PostSharp.Aspects
{
    /// <summary>
    /// Aspects run only on calls made through the interface proxy, so a service calling its own
    /// methods skips them, unlike PostSharp, which weaves them into the method bodies at build
    /// time.
    /// </summary>
    public class AspectProxy : RealProxy
    {
        private static readonly ConcurrentDictionary<MethodInfo, MethodLevelAspect[]> aspects = new ConcurrentDictionary<MethodInfo, MethodLevelAspect[]>();
        private readonly object target;

        private AspectProxy(Type contract, object target) : base(contract)
        {
            this.target = target;
        }

        /// <summary>
        /// Wraps target in a proxy of the contract interface
        /// </summary>
        public static object Weave(Type contract, object target)
        {
            return new AspectProxy(contract, target).GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var map = target.GetType().GetInterfaceMap(call.MethodBase.DeclaringType);
            var method = map.TargetMethods[Array.IndexOf(map.InterfaceMethods, call.MethodBase)];
            try
            {
                var returnValue = Run(method, aspects.GetOrAdd(method, Initialize), 0, call.Args);
                return new ReturnMessage(returnValue, null, 0, call.LogicalCallContext, call);
            }
            catch (Exception ex)
            {
                return new ReturnMessage(ex, call);
            }
        }

        private static MethodLevelAspect[] Initialize(MethodInfo method)
        {
            var methodAspects = method.GetCustomAttributes<MethodLevelAspect>().ToArray();
            foreach (var aspect in methodAspects)
                aspect.RuntimeInitialize(method);
            return methodAspects;
        }

        private object Run(MethodInfo method, MethodLevelAspect[] methodAspects, int index, object[] args)
        {
            if (index == methodAspects.Length)
            {
                try
                {
                    return method.Invoke(target, args);
                }
                catch (TargetInvocationException ex)
                {
                    ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                    throw;
                }
            }

            Func<object> next = () => Run(method, methodAspects, index + 1, args);
            if (methodAspects[index] is MethodInterceptionAspect interception)
            {
                var invokeArgs = new MethodInterceptionArgs(target, new Arguments(args), next);
                interception.OnInvoke(invokeArgs);
                return invokeArgs.ReturnValue;
            }

            try
            {
                return next();
            }
            catch (Exception ex)
            {
                var executionArgs = new MethodExecutionArgs { Method = method, Exception = ex };
                ((OnExceptionAspect)methodAspects[index]).OnException(executionArgs);
                // Only Return changes the outcome here; PostSharp's FlowBehavior also offers
                // Continue, RethrowException and ThrowException, which this stub lacks.
                if (executionArgs.FlowBehavior == FlowBehavior.Return)
                    return executionArgs.ReturnValue;
                throw;
            }
        }
    }
}
