/*
 * Checks that running the migrations twice on a fresh database file leaves empty tables and a
 * single migration history row.
 */
using System;
using System.IO;
using System.Linq;
using Sellerix.PaymentStatistic.DAL.Migrations;
using Xunit;

// The tests share one SQLite file, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Sellerix.PaymentStatistic.DAL.Tests
{
    public class MigrateTests
    {
        [Fact]
        public void RunMigrations_CreatesSchemaOnce()
        {
            // Deleting the file makes the first run start with no schema, so the second run has to
            // find InitialCreate already applied.
            File.Delete(Path.Combine(AppContext.BaseDirectory, "payments.db"));

            Migrate.RunMigrations();
            Migrate.RunMigrations();

            using (var context = PaymentContext.Create())
            {
                Assert.Equal(0, context.Payments.Count());
                Assert.Equal(0, context.SimpleStatistics.Count());
                Assert.Equal(0, context.CountableItemStatistics.Count());
                Assert.Equal(1, context.Database.SqlQuery<int>("SELECT COUNT(*) FROM __MigrationHistory").Single());
            }
        }
    }
}
