/*
 * Exposes an AutoMapper IMapper through IObjMapper, forwarding each call unchanged to the wrapped
 * mapper supplied at construction.
 */
using Shared.Mappers;
using System.Collections.Generic;

namespace DI
{
    public class AutoMapperAdapter : IObjMapper
    {
        AutoMapper.IMapper autoMapper;
        public AutoMapperAdapter(AutoMapper.IMapper autoMapper)
        {
            this.autoMapper = autoMapper;
        }
        public IList<TDestination> MapList<TSource, TDestination>(IList<TSource> list)
        {
            // Maps the whole list in one call, so AutoMapper's collection mapping builds the
            // destination list from the configured element maps.
            return autoMapper.Map<IList<TSource>, IList<TDestination>>(list);
        }

        public TDestination Map<TDestination>(object source)
        {
            return autoMapper.Map<TDestination>(source);
        }

        public TDestination Map<TSource, TDestination>(TSource source, TDestination destination)
        {
            return autoMapper.Map<TSource, TDestination>(source, destination);
        }
    }
}
