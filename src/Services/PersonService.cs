/*
 * Service for Person records that loads, lists, adds, edits and deletes them through the
 * repository. It maps between entities and DTOs and commits writes through the unit of work. Each
 * outcome is reported in a Response object. HandleServiceError turns errors into failed responses,
 * and the Person cache name lets cached reads and their invalidations share keys.
 */
using Core.Domain;
using Core.Dtos;
using Core.IRepository;
using Core.IServices;
using Core.Messages;
using Core.Queries;
using Services.Aspects;
using Shared.Loggers;
using Shared.Mappers;
using System;

namespace Services
{
    /// <summary>
    /// With this name, FindById(5) is cached under "Person_5", and Edit(5, dto) and Delete(5)
    /// remove that same key because the DTO does not become part of the key.
    /// </summary>
    [CacheName("Person")]
    public class PersonService : IPersonService
    {
        #region Field & Ctor
        private readonly IPersonRepository personRepository;
        private readonly IUnitOfWork unitOfWork;
        private readonly IObjMapper mapper;
        public PersonService(IUnitOfWork unitOfWork, IPersonRepository personRepository, IObjMapper mapper)
        {
            this.personRepository = personRepository;
            this.unitOfWork = unitOfWork;
            this.mapper = mapper;

        }
        #endregion

        #region Select
        [Cache()]
        [HandleServiceError()]
        public Response<PersonDto> FindById(int id)
        {
            var result = new Response<PersonDto>();
            Person person = personRepository.FindBy(id);
            result.Value = mapper.Map<PersonDto>(person);
            result.Success = true;
            return result;
        }
        [HandleServiceError()]
        public QueryResponse<PersonDto> FindBy(PersonQuery query)
        {
            var result = new QueryResponse<PersonDto>();
            var people = personRepository.FindBy(query);
            result.List = mapper.MapList<Person, PersonDto>(people);
            // The total count needs a second repository call, so it is filled only when the query
            // asks for it.
            if (query.Count)
                result.TotalCount = personRepository.Count(query);
            // Paging values are copied back so the caller can tell which page the list is.
            result.PageNumber = query.PageNumber;
            result.PageSize = query.PageSize;
            result.Success = true;
            return result;
        }
        #endregion

        #region Insert
        [HandleServiceError()]
        public Response<int> Add(PersonDto dto)
        {
            var result = new Response<int>();
            Person person = mapper.Map<Person>(dto);
            // An invalid entity is never saved; its broken rules are returned with Success set to
            // false.
            if (person.Validate())
            {
                personRepository.Add(person);
                unitOfWork.Commit();
                // Id is read from the entity only after Commit.
                result.Value = person.Id;
                result.Success = true;
            }
            else
            {
                result.Success = false;
                result.BrokenRules = person.BrokenRules;
            }
            return result;
        }

        #endregion

        #region Update
        [DeleteCache()]
        [HandleServiceError()]
        public Response Edit(int id, PersonDto dto)
        {
            var result = new Response();
            Person person = personRepository.FindBy(id);
            // Maps the DTO onto the loaded entity instead of creating a new one, so the repository
            // edits the tracked record.
            mapper.Map(dto, person);
            if (person.Validate())
            {
                personRepository.Edit(person);
                unitOfWork.Commit();
                result.Success = true;
            }
            else
            {
                result.Success = false;
                result.BrokenRules = person.BrokenRules;
            }
            return result;
        }
        #endregion

        #region Delete
        [DeleteCache()]
        [HandleServiceError()]
        public Response Delete(int id)
        {
            var result = new Response();
            Person person = personRepository.FindBy(id);
            // A missing id still reports success, so deleting the same record twice is not an
            // error.
            if (person != null)
            {
                personRepository.Delete(person);
                unitOfWork.Commit();
            }
            result.Success = true;
            return result;
        }
        #endregion
    }
}
