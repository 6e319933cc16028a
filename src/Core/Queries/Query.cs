/*
 * Base for query objects: paging and sorting settings, plus a filter that each subclass builds in
 * ToExpression.
 */
using System;
using System.Linq.Expressions;

namespace Core.Queries
{
    [Serializable]
    public abstract class Query<T>
    {
        public bool PagingEnabled { get; set; }
        public string SortColumn { get; set; }
        public bool SortAscending { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }

        /// <summary>
        /// The caller also wants TotalCount
        /// </summary>
        public bool Count { get; set; }

        /// <summary>
        /// Returns an expression tree rather than a compiled delegate, so a LINQ provider can
        /// translate it.
        /// </summary>
        public abstract Expression<Func<T, bool>> ToExpression();
    }
}
