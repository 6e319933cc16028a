/*
 * Person filter that becomes a LINQ expression for the repository lookups.
 */
using System;
using System.Linq.Expressions;

namespace Core.Queries
{
    [Serializable]
    public class PersonQuery : Query<Core.Domain.Person>
    {
        public string Name { get; set; }       

        public override Expression<Func<Core.Domain.Person, bool>> ToExpression()
        {
            // With no name, the filter matches every person.
            Expression<Func<Core.Domain.Person, bool>> query = x => true;

            // Whitespace-only names count as absent. The name "Jo" matches anyone whose first or
            // last name starts with "Jo".
            if (!string.IsNullOrWhiteSpace(Name))
                query = x => x.FirstName.StartsWith(Name) ||
                             x.LastName.StartsWith(Name);

            return query;
        }
    }
}
