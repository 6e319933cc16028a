/*
 * Integration tests that run IPersonService against the PersonsEntities database through the
 * container, plus one test through a self-hosted WCF endpoint over HTTP. The static constructor
 * sets up the container once for the class. The instance constructor empties the Persons table, so
 * each test starts with no rows. Service resolves a fresh instance on every use, matching how the
 * host's instance provider takes one per call.
 */
using Core.Dtos;
using Core.IServices;
using Core.Queries;
using DI;
using Host;
using Repositories;
using StructureMap.Pipeline;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using Xunit;

namespace Tests
{
    public class PersonServiceTests
    {
        /// <summary>
        /// Each call's own service and PersonsEntities, as the host takes them
        /// </summary>
        private static IPersonService Service => Bootstrapper.Resolve<IPersonService>();

        static PersonServiceTests()
        {
            Bootstrapper.Init(new TransientLifecycle(), "name=PersonsEntities");
        }

        public PersonServiceTests()
        {
            Execute("DELETE FROM \"Persons\"");
        }

        private static void Execute(string sql)
        {
            // Goes to the database directly and bypasses the service, so any result the service
            // has already cached does not see these changes.
            Bootstrapper.Resolve<PersonsEntities>().Database.ExecuteSqlCommand(sql);
        }

        private int Add(string firstName, string lastName)
        {
            var response = Service.Add(new PersonDto { FirstName = firstName, LastName = lastName });
            // Fails the test with the service's own error message when Add reports failure.
            Assert.True(response.Success, response.ErrorMessage);
            return response.Value;
        }

        [Fact]
        public void AddReturnsTheNewIdThatFindByIdFinds()
        {
            var id = Add("John", "Smith");

            var person = Service.FindById(id).Value;

            Assert.Equal((id, "John", "Smith"), (person.Id, person.FirstName, person.LastName));
        }

        [Fact]
        public void AddWithoutFirstNameBreaksItsRule()
        {
            var response = Service.Add(new PersonDto { FirstName = "", LastName = "Smith" });

            Assert.False(response.Success);
            Assert.Equal("FirstName", Assert.Single(response.BrokenRules).PropertyName);
        }

        [Fact]
        public void FindByMatchesANamePrefixAndPagesSortedWithCount()
        {
            Add("Ann", "Lee");
            Add("Bob", "Annan");
            Add("Cid", "Zorn");
            Add("Anna", "Berg");

            // Ann is a prefix of Ann, Annan and Anna but of none of Bob, Cid, Lee, Zorn or Berg's
            // first names, so three of the four people match.
            Assert.Equal(3, Service.FindBy(new PersonQuery { Name = "Ann" }).List.Count);

            // Sorted ascending by last name, the matches are Annan, Berg and Lee; page 1 of size 2
            // holds the first two, and 3 rows in pages of 2 make 2 pages.
            var query = new PersonQuery { Name = "Ann", PagingEnabled = true, SortColumn = "LastName", SortAscending = true, PageNumber = 1, PageSize = 2, Count = true };
            var page = Service.FindBy(query);
            Assert.Equal(new[] { "Annan", "Berg" }, page.List.Select(p => p.LastName));
            Assert.Equal(3, page.TotalCount);
            Assert.Equal(2, page.PageCount);

            // Descending, the order is Lee, Berg, Annan, so the second page holds only Annan.
            query.SortAscending = false;
            query.PageNumber = 2;
            Assert.Equal(new[] { "Annan" }, Service.FindBy(query).List.Select(p => p.LastName));
        }

        [Fact]
        public void PagingWithoutSortColumnBecomesAnErrorResponse()
        {
            var response = Service.FindBy(new PersonQuery { PagingEnabled = true });

            Assert.False(response.Success);
            Assert.Equal("PagingEnabled enabled but SortColumn not defined", response.ErrorMessage);
        }

        [Fact]
        public void FindByIdIsCachedUntilEditDropsIt()
        {
            var id = Add("John", "Smith");
            Service.FindById(id);
            // The row changes behind the service's back, yet the next FindById still sees John,
            // which shows the first result was cached.
            Execute($"UPDATE \"Persons\" SET \"FirstName\" = 'Changed' WHERE \"Id\" = {id}");
            Assert.Equal("John", Service.FindById(id).Value.FirstName);

            // The following read returns Jane, so Edit has to drop the cached entry as well as
            // update the row.
            Assert.True(Service.Edit(id, new PersonDto { Id = id, FirstName = "Jane", LastName = "Smith" }).Success);

            Assert.Equal("Jane", Service.FindById(id).Value.FirstName);
        }

        [Fact]
        public void DeleteRemovesThePersonAndAnUnknownIdStillSucceeds()
        {
            var id = Add("John", "Smith");
            Service.FindById(id);

            Assert.True(Service.Delete(id).Success);

            // The earlier FindById would have cached the person, so a null here shows that Delete
            // also drops the cached entry.
            Assert.Null(Service.FindById(id).Value);
            // Deleting an id that no longer exists still reports success.
            Assert.True(Service.Delete(id).Success);
        }

        [Fact]
        public async Task TheHostServesAddAndFindByIdOverHttp()
        {
            // On a thread of its own: Mono's WCF leaves its channels' TransactionScope on the thread that opens them
            var found = await Task.Factory.StartNew(() =>
            {
                // CreateHost takes its endpoint from the config file, and the client assumes that
                // endpoint uses BasicHttpBinding at the host's first base address.
                using (var host = Program.CreateHost())
                {
                    host.Open();
                    var client = new ChannelFactory<IPersonService>(new BasicHttpBinding(), new EndpointAddress(host.BaseAddresses[0])).CreateChannel();
                    var id = client.Add(new PersonDto { FirstName = "John", LastName = "Smith" }).Value;
                    return client.FindById(id).Value;
                }
            }, TaskCreationOptions.LongRunning);

            Assert.Equal("Smith", found.LastName);
        }
    }
}
