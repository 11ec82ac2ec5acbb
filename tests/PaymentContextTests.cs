/*
 * Tests the context helpers: ExecuteSql returning the affected row count, Added listing entries
 * not yet saved, and queries reaching the debug log. Each test migrates first through the
 * constructor, and the data uses negative user ids to stay apart from the other tests' rows.
 */
using System;
using System.IO;
using System.Linq;
using Sellerix.Logger;
using Sellerix.PaymentStatistic.DAL.Migrations;
using Sellerix.PaymentStatistic.DAL.Model;
using Sellerix.PaymentStatistic.DAL.Services;
using Xunit;

namespace Sellerix.PaymentStatistic.DAL.Tests
{
    public class PaymentContextTests
    {
        public PaymentContextTests()
        {
            Migrate.RunMigrations();
        }

        [Fact]
        public void ExecuteSql_ReturnsChangedRowCount()
        {
            using (var context = PaymentContext.Create())
            {
                // Clears rows left by an earlier run, so exactly the two rows made here remain to
                // be deleted.
                context.ExecuteSql("DELETE FROM Payments WHERE UserId = -1");
                PaymentStatisticService.Create(context, -1, 1, 1, 10);
                PaymentStatisticService.Create(context, -1, 1, 1, 20);
                context.SaveChanges();

                Assert.Equal(2, context.ExecuteSql("DELETE FROM Payments WHERE UserId = -1"));
            }
        }

        [Fact]
        public void Added_YieldsUnsavedEntriesOnly()
        {
            using (var context = PaymentContext.Create())
            {
                var payment = PaymentStatisticService.Create(context, -2, 1, 1, 10);
                Assert.Same(payment, context.Added<Payment>().Single().Entity);

                context.SaveChanges();
                Assert.Empty(context.Added<Payment>());
            }
        }

        [Fact]
        public void Queries_ReachDebugLog()
        {
            // Console output and Log.Level are global, so the finally restores both even if the
            // query throws; test parallelization is off, so no other test writes meanwhile.
            var console = Console.Out;
            var output = new StringWriter();
            Log.Level = LogLevel.Debug;
            Console.SetOut(output);
            try
            {
                using (var context = PaymentContext.Create())
                    PaymentStatisticService.FindById(context, -1);
            }
            finally
            {
                Console.SetOut(console);
                Log.Level = LogLevel.Warning;
            }

            Assert.Contains("[Debug]", output.ToString());
            Assert.Contains("FROM [Payments]", output.ToString());
        }
    }
}
