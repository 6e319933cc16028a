/*
 * Builds the AutoMapper configuration with two-way Person and PersonDto mappings that rely on
 * AutoMapper's default member matching.
 */
using AutoMapper;
using Core.Domain;
using Core.Dtos;

namespace DI
{
	public static class AutoMapperConfig
    {
        public static MapperConfiguration CreateMapperConfiguration()
        {
            return new MapperConfiguration(cfg => {
                cfg.CreateMap<Person, PersonDto>();
                cfg.CreateMap<PersonDto, Person>();
            });
        }
    }
}
