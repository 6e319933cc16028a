/*
 * Base for method-interception aspects that work on a shared cache store. The store is resolved at
 * runtime once for each intercepted method. It builds a key from a cache name plus the call's
 * simple arguments. Subclasses read or remove entries under that key in their OnInvoke.
 */
using PostSharp.Aspects;
using Shared.Cache;
using Shared.DI;
using System;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Services.Aspects
{
    [Serializable]
    public abstract class CacheActionAttribute : MethodInterceptionAspect
    {
        /// <summary>
        /// Not serialized with the aspect because it is a runtime service; RuntimeInitialize fills
        /// it instead.
        /// </summary>
        [NonSerialized()]
        protected ICacheStorage cacheStorage;

        public string Name { get; set; }

        public override void RuntimeInitialize(MethodBase method)
        {
            cacheStorage = DependencyContext.CurrentContainer.Resolve<ICacheStorage>();
        }
        protected string GetCacheKey(MethodInterceptionArgs args)
        {
            string name = "";
            // Name precedence is the explicit Name property, then a CacheName attribute on the
            // instance's class, then the class name.
            if (!String.IsNullOrEmpty(this.Name))
                name = Name;
            else
            {
                CacheNameAttribute cacheNameAttr = args.Instance.GetType().GetCustomAttribute<CacheNameAttribute>();
                if (cacheNameAttr != null)
                    name = cacheNameAttr.Name;
                else
                    name = args.Instance.GetType().Name;
            }

            return string.Format("{0}{1}", name, GetArgumentsCacheKey(args.Arguments));
        }
        protected string GetArgumentsCacheKey(Arguments arguments)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < arguments.Count; i++)
            {
                // Only non-null primitives and strings add to the key, each as "_" plus its value;
                // for arguments (5, someDto) the suffix is "_5".
                if (arguments[i] != null && (arguments[i].GetType().IsPrimitive || arguments[i].GetType() == typeof(string)))
                {
                    sb.Append("_");
                    sb.Append(arguments[i]);
                }
            }

            return sb.ToString();
        }

    }
}
