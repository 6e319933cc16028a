// Stand-in, part of the EF6 provider for PostgreSQL: PostgreSQL's SQL for the command trees
// of the five operations; each relational node is a subquery named by its binding variable.
using Npgsql;
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;

namespace EFPostgres
{
    internal class SqlGenerator
    {
        private static readonly Dictionary<DbExpressionKind, string> Operators = new Dictionary<DbExpressionKind, string>
        {
            { DbExpressionKind.Equals, "=" }, { DbExpressionKind.NotEquals, "<>" },
            { DbExpressionKind.LessThan, "<" }, { DbExpressionKind.LessThanOrEquals, "<=" },
            { DbExpressionKind.GreaterThan, ">" }, { DbExpressionKind.GreaterThanOrEquals, ">=" },
            { DbExpressionKind.And, "AND" }, { DbExpressionKind.Or, "OR" }
        };

        private readonly NpgsqlCommand command;

        public SqlGenerator(NpgsqlCommand command)
        {
            this.command = command;
        }

        public string Generate(DbCommandTree tree)
        {
            switch (tree)
            {
                case DbQueryCommandTree query:
                    return Sql(query.Query);
                case DbInsertCommandTree insert:
                    var clauses = insert.SetClauses.Cast<DbSetClause>();
                    return $"INSERT INTO {Target(insert.Target)} ({string.Join(", ", clauses.Select(c => Column(c.Property)))}) VALUES ({string.Join(", ", clauses.Select(c => Sql(c.Value)))}){Returning(insert.Returning)}";
                case DbUpdateCommandTree update:
                    var assignments = update.SetClauses.Cast<DbSetClause>().Select(c => Column(c.Property) + " = " + Sql(c.Value));
                    return $"UPDATE {Target(update.Target)} SET {string.Join(", ", assignments)} WHERE {Sql(update.Predicate)}{Returning(update.Returning)}";
                case DbDeleteCommandTree delete:
                    return $"DELETE FROM {Target(delete.Target)} WHERE {Sql(delete.Predicate)}";
            }
            throw new NotSupportedException(tree.CommandTreeKind.ToString());
        }

        /// <summary>
        /// Only the kinds below are translated and IndexOf is the only canonical function; any
        /// other throws NotSupportedException, where the full provider translates the canonical
        /// functions and operators broadly.
        /// </summary>
        private string Sql(DbExpression e)
        {
            switch (e)
            {
                case DbScanExpression scan:
                    return "SELECT * FROM " + Quote(scan.Target.Name);
                case DbFilterExpression filter:
                    return $"SELECT * FROM {From(filter.Input)} WHERE {Sql(filter.Predicate)}";
                case DbProjectExpression project:
                    return $"SELECT {Columns(project.Projection)} FROM {From(project.Input)}";
                case DbSortExpression sort:
                    return $"SELECT * FROM {From(sort.Input)} ORDER BY {OrderBy(sort.SortOrder)}";
                case DbSkipExpression skip:
                    return $"SELECT * FROM {From(skip.Input)} ORDER BY {OrderBy(skip.SortOrder)} OFFSET {Sql(skip.Count)}";
                case DbLimitExpression limit:
                    return $"{Sql(limit.Argument)} LIMIT {Sql(limit.Limit)}";
                // Only a keyless group made entirely of Count aggregates, as Count() produces, is
                // handled; grouping keys or other aggregates fall through and throw.
                case DbGroupByExpression groupBy when groupBy.Keys.Count == 0 && groupBy.Aggregates.All(a => (a as DbFunctionAggregate)?.Function.Name == "Count"):
                    var counts = groupBy.Aggregates.Select(a => $"COUNT({Sql(a.Arguments[0])})");
                    var row = ((CollectionType)groupBy.ResultType.EdmType).TypeUsage;
                    return $"SELECT {Columns(counts, row)} FROM ({Sql(groupBy.Input.Expression)}) AS {Quote(groupBy.Input.VariableName)}";
                case DbPropertyExpression property:
                    return Sql(property.Instance) + "." + Quote(property.Property.Name);
                case DbVariableReferenceExpression variable:
                    return Quote(variable.VariableName);
                case DbParameterReferenceExpression parameter:
                    return "@" + parameter.ParameterName;
                case DbConstantExpression constant:
                    var name = "c" + command.Parameters.Count;
                    command.Parameters.AddWithValue(name, constant.Value);
                    return "@" + name;
                case DbNullExpression _:
                    return "NULL";
                case DbBinaryExpression binary when Operators.ContainsKey(e.ExpressionKind):
                    return $"({Sql(binary.Left)} {Operators[e.ExpressionKind]} {Sql(binary.Right)})";
                case DbNotExpression not:
                    return $"(NOT {Sql(not.Argument)})";
                case DbIsNullExpression isNull:
                    return $"({Sql(isNull.Argument)} IS NULL)";
                case DbFunctionExpression function when function.Function.Name == "IndexOf":
                    return $"strpos({Sql(function.Arguments[1])}, {Sql(function.Arguments[0])})";
            }
            throw new NotSupportedException(e.ExpressionKind.ToString());
        }

        private string From(DbExpressionBinding input)
        {
            return $"({Sql(input.Expression)}) AS {Quote(input.VariableName)}";
        }

        private string OrderBy(IEnumerable<DbSortClause> keys)
        {
            return string.Join(", ", keys.Select(k => Sql(k.Expression) + (k.Ascending ? "" : " DESC")));
        }

        private string Columns(DbExpression projection)
        {
            return Columns(((DbNewInstanceExpression)projection).Arguments.Select(Sql), projection.ResultType);
        }

        private static string Columns(IEnumerable<string> values, TypeUsage row)
        {
            return string.Join(", ", values.Select((v, i) => v + " AS " + Quote(((RowType)row.EdmType).Properties[i].Name)));
        }

        private static string Target(DbExpressionBinding target)
        {
            return Quote(((DbScanExpression)target.Expression).Target.Name) + " AS " + Quote(target.VariableName);
        }

        private static string Column(DbExpression property)
        {
            return Quote(((DbPropertyExpression)property).Property.Name);
        }

        private string Returning(DbExpression returning)
        {
            return returning == null ? "" : " RETURNING " + Columns(returning);
        }

        private static string Quote(string name)
        {
            return "\"" + name + "\"";
        }
    }
}
