/*
 * Registers the shared infrastructure as singletons: an object mapper that wraps one AutoMapper
 * instance, a logger and a memory cache.
 */
using AutoMapper;
using Shared.Cache;
using Shared.Loggers;
using Shared.Mappers;
using StructureMap;

namespace DI
{
	public class AdapterRegistry : Registry
    {
		public AdapterRegistry()
		{
            var config = AutoMapperConfig.CreateMapperConfiguration();
            IMapper mapper = config.CreateMapper();

            // Every IObjMapper request gets this one prebuilt adapter instance.
            For<IObjMapper>().Singleton().Use(new AutoMapperAdapter(mapper));
            For<ILogger>().Singleton().Use<NLogAdapter>();
            For<ICacheStorage>().Singleton().Use<MemoryCacheStorage>();
			
		}

        
	}
}
