// SQL Server stand-in: turns the migration operations that this schema's migrations send into SQLite SQL,
// since the SQLite EF6 package has no MigrationSqlGenerator. Other operations throw NotSupportedException.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using System.Linq;

namespace Sellerix.PaymentStatistic.DAL.Stubs
{
    public class SQLiteMigrationSqlGenerator : MigrationSqlGenerator
    {
        private readonly DbProviderServices _services;

        public SQLiteMigrationSqlGenerator(DbProviderServices services)
        {
            _services = services;
        }

        public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken)
        {
            ProviderManifest = _services.GetProviderManifest(providerManifestToken);
            return migrationOperations.Select(operation => new MigrationStatement { Sql = Generate(operation) }).ToList();
        }

        private string Generate(MigrationOperation operation)
        {
            switch (operation)
            {
                case CreateTableOperation create:
                    return Generate(create);
                case HistoryOperation history:
                    return string.Join(";\n", history.CommandTrees.Select(tree => Generate((DbInsertCommandTree) tree)));
                default:
                    throw new NotSupportedException(operation.GetType().Name + " is not supported on SQLite.");
            }
        }

        private string Generate(CreateTableOperation create)
        {
            // An identity column becomes an inline INTEGER PRIMARY KEY AUTOINCREMENT, and other
            // columns get the bare store type name with no length or precision facets; SQL
            // Server's generator instead writes IDENTITY and a named PRIMARY KEY constraint.
            var definitions = create.Columns.Select(column => column.IsIdentity
                ? Quote(column.Name) + " INTEGER PRIMARY KEY AUTOINCREMENT"
                : Quote(column.Name) + " " + ProviderManifest.GetStoreType(column.TypeUsage).EdmType.Name
                  + (column.IsNullable == false ? " NOT NULL" : "")).ToList();
            if (!create.Columns.Any(column => column.IsIdentity))
                definitions.Add("PRIMARY KEY (" + string.Join(", ", create.PrimaryKey.Columns.Select(Quote)) + ")");

            // The schema prefix is cut, so "dbo.Payments" becomes [Payments]; SQL Server's
            // generator keeps the schema.
            return "CREATE TABLE " + Quote(TableName(create.Name)) + " (" + string.Join(", ", definitions) + ")";
        }

        private static string Generate(DbInsertCommandTree insert)
        {
            var table = ((DbScanExpression) insert.Target.Expression).Target.Table;
            var clauses = insert.SetClauses.Cast<DbSetClause>().ToList();
            var columns = clauses.Select(clause => Quote(((DbPropertyExpression) clause.Property).Property.Name));
            var values = clauses.Select(clause => Literal(((DbConstantExpression) clause.Value).Value));

            return "INSERT INTO " + Quote(table) + " (" + string.Join(", ", columns) + ") VALUES (" + string.Join(", ", values) + ")";
        }

        /// <summary>
        /// The history row's values come from EF, never from a caller, and a MigrationStatement carries
        /// SQL text only, so they are written as escaped literals.
        /// </summary>
        private static string Literal(object value)
        {
            return value is byte[] bytes
                ? "X'" + Convert.ToHexString(bytes) + "'"
                : "'" + value.ToString().Replace("'", "''") + "'";
        }

        private static string TableName(string name) => name.Substring(name.LastIndexOf('.') + 1);

        private static string Quote(string name) => "[" + name + "]";
    }
}
