using AutoMapper;
using Core.Domain;
using Core.Dtos;

namespace DI
{
	public static class AutoMapperConfig
    {
        public static MapperConfiguration CreateMapperConfiguration()
        {
            var mapperConfiguration = new MapperConfiguration(cfg => {
                cfg.CreateMap<Core.Domain.Person, Core.Dtos.PersonDto>();
                cfg.CreateMap<Core.Dtos.PersonDto, Core.Domain.Person>();
            });

            return mapperConfiguration;
        }
    }
}
