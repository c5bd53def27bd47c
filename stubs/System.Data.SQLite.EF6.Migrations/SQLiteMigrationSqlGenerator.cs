/*
 * Stand-in for System.Data.SQLite.EF6.Migrations (not served here): the SQL generator that EF6
 * migrations use for SQLite. It writes what automatic migration of the service's model asks for:
 * CREATE TABLE for each entity and for __MigrationHistory, and the history row's INSERT.
 * MigrationStatement carries SQL text only, so the history row's values go in as literals.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using System.Linq;
using System.Text;

namespace System.Data.SQLite.EF6.Migrations
{
    public class SQLiteMigrationSqlGenerator : MigrationSqlGenerator
    {
        public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken)
        {
            var statements = new List<MigrationStatement>();
            foreach (var operation in migrationOperations)
            {
                if (operation is CreateTableOperation createTable)
                {
                    statements.Add(new MigrationStatement { Sql = CreateTable(createTable) });
                }
                else if (operation is HistoryOperation history)
                {
                    statements.AddRange(history.CommandTrees.Select(tree => new MigrationStatement { Sql = HistoryCommand(tree) }));
                }
                else
                {
                    // Any other operation, such as adding a column or dropping a table, throws in
                    // this stub, whereas the library's generator writes SQL for such operations.
                    throw new NotSupportedException("SQLite migration does not support " + operation.GetType().Name);
                }
            }
            return statements;
        }

        static string CreateTable(CreateTableOperation operation)
        {
            var keys = operation.PrimaryKey.Columns;
            var singleIdentityKey = keys.Count == 1 && operation.Columns.Any(c => c.Name == keys[0] && c.IsIdentity);
            var lines = new List<string>();
            foreach (var column in operation.Columns)
            {
                if (singleIdentityKey && column.Name == keys[0])
                {
                    lines.Add(Quote(column.Name) + " INTEGER PRIMARY KEY AUTOINCREMENT");
                }
                else
                {
                    lines.Add(Quote(column.Name) + " " + StoreType(column) + (column.IsNullable == false ? " NOT NULL" : ""));
                }
            }
            if (!singleIdentityKey && keys.Count > 0)
            {
                lines.Add("PRIMARY KEY (" + string.Join(", ", keys.Select(Quote)) + ")");
            }
            return "CREATE TABLE " + Quote(TableName(operation.Name)) + " (" + string.Join(", ", lines) + ")";
        }

        static string HistoryCommand(DbModificationCommandTree tree)
        {
            var table = Quote(((EntitySet)((DbScanExpression)tree.Target.Expression).Target).Table ?? ((DbScanExpression)tree.Target.Expression).Target.Name);
            if (tree is DbInsertCommandTree insert)
            {
                var clauses = insert.SetClauses.Cast<DbSetClause>().ToList();
                return "INSERT INTO " + table + " (" + string.Join(", ", clauses.Select(c => Quote(((DbPropertyExpression)c.Property).Property.Name))) + ") VALUES (" + string.Join(", ", clauses.Select(c => Literal(((DbConstantExpression)c.Value).Value))) + ")";
            }
            throw new NotSupportedException("SQLite migration does not support " + tree.GetType().Name);
        }

        static string StoreType(ColumnModel column)
        {
            switch (column.Type)
            {
                case PrimitiveTypeKind.Boolean:
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16:
                case PrimitiveTypeKind.Int32:
                case PrimitiveTypeKind.Int64:
                    return "INTEGER";
                case PrimitiveTypeKind.Single:
                case PrimitiveTypeKind.Double:
                    return "REAL";
                case PrimitiveTypeKind.Decimal:
                    return "NUMERIC";
                case PrimitiveTypeKind.Binary:
                    return "BLOB";
                case PrimitiveTypeKind.DateTime:
                case PrimitiveTypeKind.DateTimeOffset:
                    return "DATETIME";
                default:
                    return "TEXT";
            }
        }

        static string Literal(object value)
        {
            if (value == null)
            {
                return "NULL";
            }
            if (value is byte[] bytes)
            {
                return "X'" + string.Concat(bytes.Select(b => b.ToString("X2"))) + "'";
            }
            return "'" + value.ToString().Replace("'", "''") + "'";
        }

        // SQLite has no schemas: "dbo.収容回線" is the table 収容回線.
        static string TableName(string name) => name.Substring(name.LastIndexOf('.') + 1);

        static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";
    }
}
