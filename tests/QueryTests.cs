/*
 * Unit tests for PersonQuery's name filter, compiled from its expression and run against an
 * in-memory Person, and for how QueryResponse derives its page count.
 */
using Core.Domain;
using Core.Messages;
using Core.Queries;
using Xunit;

namespace Tests
{
    public class QueryTests
    {
        [Theory]
        [InlineData("Jo", true)]
        [InlineData("Sm", true)]
        [InlineData("oh", false)]
        [InlineData("", true)]
        public void NameMatchesAPrefixOfFirstOrLastName(string name, bool matches)
        {
            // oh appears inside John but starts neither name, so only prefixes count as matches.
            var match = new PersonQuery { Name = name }.ToExpression().Compile();

            Assert.Equal(matches, match(new Person { FirstName = "John", LastName = "Smith" }));
        }

        [Theory]
        [InlineData(10, 3, 4)]
        [InlineData(9, 3, 3)]
        [InlineData(9, 0, 0)]
        public void PageCountRoundsUp(int totalCount, int pageSize, int pageCount)
        {
            // Ten rows in pages of three need four pages, the last holding one row; nine rows need
            // three, and a page size of zero gives zero pages.
            Assert.Equal(pageCount, new QueryResponse<Person> { TotalCount = totalCount, PageSize = pageSize }.PageCount);
        }
    }
}
