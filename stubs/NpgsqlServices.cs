// Stand-in for the EntityFramework6.Npgsql provider, not served here: PostgreSQL for the site's queries.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.SqlServer;
using System.Linq;

namespace Npgsql
{
    public class NpgsqlConfiguration : DbConfiguration
    {
        public NpgsqlConfiguration()
        {
            SetProviderFactory("Npgsql", NpgsqlFactory.Instance);
            SetProviderServices("Npgsql", new NpgsqlServices());
        }
    }

    public class NpgsqlServices : DbProviderServices
    {
        /// <summary>
        /// Always reports the fixed token 2008, whatever the connection; the real Npgsql provider
        /// reads the server version from the connection.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection) => "2008";

        /// <summary>
        /// Borrows SQL Server's manifest for type mapping, where the real provider uses its own
        /// PostgreSQL manifest.
        /// </summary>
        protected override DbProviderManifest GetDbProviderManifest(string token) => SqlProviderServices.Instance.GetProviderManifest(token);

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest manifest, DbCommandTree tree)
        {
            var command = new NpgsqlCommand();
            foreach (var p in tree.Parameters)
                command.Parameters.Add(new NpgsqlParameter(p.Key, (DbType)Enum.Parse(typeof(DbType), p.Value.EdmType.Name)));
            command.CommandText = new SqlWriter { Command = command }.Sql(tree);
            return CreateCommandDefinition(command);
        }
    }

    class SqlWriter
    {
        static readonly Dictionary<DbExpressionKind, string> Operators = new Dictionary<DbExpressionKind, string>
            { { DbExpressionKind.And, "AND" }, { DbExpressionKind.Or, "OR" }, { DbExpressionKind.Equals, "=" } };

        public NpgsqlCommand Command;

        static string Name(string name) => "\"" + name + "\"";

        string From(DbExpressionBinding input) => Sql(input.Expression) + " AS " + Name(input.VariableName);

        string List(DbExpression row) => string.Join(", ", ((DbNewInstanceExpression)row).Arguments.Select(Sql));

        public string Sql(DbCommandTree tree)
        {
            switch (tree)
            {
                case DbQueryCommandTree q: return Sql(q.Query);
                case DbInsertCommandTree i:
                    var set = i.SetClauses.Cast<DbSetClause>();
                    return "INSERT INTO " + From(i.Target) + " (" + string.Join(", ", set.Select(c => Name(((DbPropertyExpression)c.Property).Property.Name)))
                        + ") VALUES (" + string.Join(", ", set.Select(c => Sql(c.Value))) + ")" + (i.Returning == null ? "" : " RETURNING " + List(i.Returning));
                case DbDeleteCommandTree d: return "DELETE FROM " + From(d.Target) + " WHERE " + Sql(d.Predicate);
            }
            // Update trees fall through to here and throw, while the real provider writes UPDATE
            // statements.
            throw new NotSupportedException(tree.CommandTreeKind.ToString());
        }

        string Sql(DbExpression e)
        {
            switch (e)
            {
                case DbScanExpression s: return Name(s.Target.Table ?? s.Target.Name);
                case DbProjectExpression p: return "(SELECT " + List(p.Projection) + " FROM " + From(p.Input) + ")";
                case DbFilterExpression f: return "(SELECT * FROM " + From(f.Input) + " WHERE " + Sql(f.Predicate) + ")";
                case DbSortExpression s: return "(SELECT * FROM " + From(s.Input) + " ORDER BY " + string.Join(", ", s.SortOrder.Select(k => Sql(k.Expression) + (k.Ascending ? "" : " DESC"))) + ")";
                case DbLimitExpression l: return "(SELECT * FROM " + Sql(l.Argument) + " AS l LIMIT " + Sql(l.Limit) + ")";
                case DbPropertyExpression p: return Sql(p.Instance) + "." + Name(p.Property.Name);
                case DbVariableReferenceExpression v: return Name(v.VariableName);
                case DbParameterReferenceExpression p: return "@" + p.ParameterName;
                case DbConstantExpression c: return "@" + Command.Parameters.AddWithValue("c" + Command.Parameters.Count, c.Value).ParameterName;
                case DbNullExpression _: return "NULL";
                case DbIsNullExpression n: return "(" + Sql(n.Argument) + " IS NULL)";
                case DbBinaryExpression b when Operators.ContainsKey(b.ExpressionKind): return "(" + Sql(b.Left) + " " + Operators[b.ExpressionKind] + " " + Sql(b.Right) + ")";
                case DbLikeExpression l: return "(" + Sql(l.Argument) + " LIKE " + Sql(l.Pattern) + " ESCAPE " + Sql(l.Escape) + ")";
            }
            // Comparisons other than equality, arithmetic, joins and function calls fall through
            // and throw, unlike the real provider.
            throw new NotSupportedException(e.ExpressionKind.ToString());
        }
    }
}
