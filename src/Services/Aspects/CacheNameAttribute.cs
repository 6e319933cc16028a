/*
 * A class-level attribute that carries a name, which is set once through the constructor and is
 * read-only afterwards.
 */
using System;

namespace Services.Aspects
{
    [AttributeUsage(AttributeTargets.Class)]
    public class CacheNameAttribute : Attribute
    {
        public CacheNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
