using Core.IServices;
using Core.Queries;
using DI;
using StructureMap.Pipeline;
using Xunit;

namespace Tests
{
    public class PersonServiceTests
    {
        private readonly IPersonService service;

        static PersonServiceTests()
        {
            Bootstrapper.Init(new TransientLifecycle(), "name=PersonsEntities");
        }

        public PersonServiceTests()
        {
            service = Bootstrapper.Resolve<IPersonService>();
        }

        [Fact]
        public void PagingWithoutSortColumnBecomesAnErrorResponse()
        {
            var response = service.FindBy(new PersonQuery { PagingEnabled = true });

            Assert.False(response.Success);
            Assert.Contains("SortColumn not defined", response.ErrorMessage);
        }
    }
}
