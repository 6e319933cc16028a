/*
 * Contract for object mapping: to a new instance, list to list, or into an existing destination
 * object.
 */
using System.Collections.Generic;

namespace Shared.Mappers
{
    public interface IObjMapper
    {
        TDestination Map<TDestination>(object source);
        IList<TDestination> MapList<TSource, TDestination>(IList<TSource> list);
        TDestination Map<TSource, TDestination>(TSource source, TDestination destination); 
    }
}
