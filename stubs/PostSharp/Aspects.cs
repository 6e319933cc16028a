// Stand-in for PostSharp.Aspects, which is not to be had here: the aspect types that
// Services uses. PostSharp wove them at build time; AspectProxy weaves them at run time.
using System;
using System.Reflection;

namespace PostSharp.Aspects
{
    /// <summary>
    /// Only Default and Return exist here. PostSharp's FlowBehavior also has Continue,
    /// RethrowException and ThrowException.
    /// </summary>
    public enum FlowBehavior
    {
        Default,
        Return
    }

    public abstract class MethodLevelAspect : Attribute
    {
        /// <summary>
        /// Called once for each aspect instance, before its first use
        /// </summary>
        public virtual void RuntimeInitialize(MethodBase method)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public abstract class MethodInterceptionAspect : MethodLevelAspect
    {
        public virtual void OnInvoke(MethodInterceptionArgs args)
        {
            args.Proceed();
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public abstract class OnExceptionAspect : MethodLevelAspect
    {
        public virtual void OnException(MethodExecutionArgs args)
        {
        }
    }

    public class Arguments
    {
        private readonly object[] values;

        public Arguments(object[] values)
        {
            this.values = values;
        }

        public int Count => values.Length;

        public object this[int index] => values[index];
    }

    public class MethodInterceptionArgs
    {
        private readonly Func<object> proceed;

        public MethodInterceptionArgs(object instance, Arguments arguments, Func<object> proceed)
        {
            Instance = instance;
            Arguments = arguments;
            this.proceed = proceed;
        }

        public object Instance { get; }
        public Arguments Arguments { get; }
        public object ReturnValue { get; set; }

        /// <summary>
        /// Runs the next aspect or the method itself
        /// </summary>
        public void Proceed()
        {
            ReturnValue = proceed();
        }
    }

    /// <summary>
    /// Lacks the Instance and Arguments that PostSharp's MethodExecutionArgs carries.
    /// </summary>
    public class MethodExecutionArgs
    {
        public MethodBase Method { get; set; }
        public Exception Exception { get; set; }
        public object ReturnValue { get; set; }
        public FlowBehavior FlowBehavior { get; set; }
    }
}
