/*
 * Sorts an IQueryable by a property named at run time, building the key selector as an expression
 * tree so the query provider can translate it.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Shared.Expressions
{
    public static class OrderByExtension
    {
        private static IOrderedQueryable<T> OrderBy<T>(this IQueryable<T> query, string memberName, string methodName)
        {
            var parameters = new ParameterExpression[] { Expression.Parameter(typeof(T), String.Empty) };
            // A name that is not a public property of T gives null here, and reading PropertyType
            // below then throws NullReferenceException.
            PropertyInfo propInfo = typeof(T).GetProperty(memberName);


            // For example, memberName "Name" of type string yields Queryable.OrderBy<T,
            // string>(source, x => x.Name).
            return query.Provider.CreateQuery(
                Expression.Call(
              typeof(Queryable), methodName,
               new Type[] { typeof(T), propInfo.PropertyType },
               query.Expression,
               Expression.Lambda(Expression.Property(parameters[0], propInfo), parameters))
                ) as IOrderedQueryable<T>;
        }

        public static IOrderedQueryable<T> OrderBy<T>(this IQueryable<T> query, string memberName)
        {
            return query.OrderBy(memberName, "OrderBy");
        }

        public static IOrderedQueryable<T> OrderByDescending<T>(this IQueryable<T> query, string memberName)
        {
            return query.OrderBy(memberName,  "OrderByDescending");
        }


    }
}
