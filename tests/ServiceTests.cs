/*
 * Tests the three statistic services against the migrated database: saved payments found by id and
 * owner, payment queries filtered by type and amount bounds, counter changes found with all five
 * filters at once, and the running totals kept by CreateOrUpdate. xUnit builds a new instance for
 * each test, so each gets its own user id from the clock and runs the migrations first.
 */
using System;
using System.Linq;
using Sellerix.Common;
using Sellerix.PaymentStatistic.DAL.Migrations;
using Sellerix.PaymentStatistic.DAL.Model;
using Sellerix.PaymentStatistic.DAL.Services;
using Xunit;

namespace Sellerix.PaymentStatistic.DAL.Tests
{
    public class ServiceTests
    {
        /// <summary>
        /// The database file outlives a run, so each test works on a user of its own.
        /// </summary>
        private readonly long _userId = DateTime.UtcNow.Ticks;

        public ServiceTests()
        {
            Migrate.RunMigrations();
        }

        [Fact]
        public void Payment_SavedIsFoundById()
        {
            using (var context = PaymentContext.Create())
            {
                var created = PaymentStatisticService.Create(context, _userId, amountType: 1, paymentType: 2, amount: 100);
                context.SaveChanges();

                var found = PaymentStatisticService.FindById(context, created.Id);
                Assert.Equal(_userId, found.UserId);
                Assert.Equal(100, found.Amount);
                // The test expects Createad in Unix seconds at creation time; the 60-second window
                // allows for a slow run.
                Assert.InRange(found.Createad, CustomDate.Now - 60, CustomDate.Now);
                Assert.True(PaymentStatisticService.Any(context, created.Id, _userId));
                // Any needs both the id and the owner to match, so the next user id finds nothing.
                Assert.False(PaymentStatisticService.Any(context, created.Id, _userId + 1));
            }
        }

        [Fact]
        public void Payment_QueryFiltersByTypeAndAmount()
        {
            using (var context = PaymentContext.Create())
            {
                PaymentStatisticService.Create(context, _userId, amountType: 1, paymentType: 1, amount: 10);
                PaymentStatisticService.Create(context, _userId, amountType: 2, paymentType: 1, amount: 50);
                PaymentStatisticService.Create(context, _userId, amountType: 1, paymentType: 2, amount: 100);
                context.SaveChanges();

                // Of the amounts 10, 50 and 100, amount type 1 keeps 10 and 100; minAmount 50 and
                // maxAmount 50 both keep 50, so the bounds are inclusive.
                Assert.Equal(new[] { 10, 100 }, Amounts(PaymentStatisticService.Query(context, userId: _userId, amountType: 1)));
                Assert.Equal(new[] { 100 }, Amounts(PaymentStatisticService.Query(context, userId: _userId, paymentType: 2)));
                Assert.Equal(new[] { 50, 100 }, Amounts(PaymentStatisticService.Query(context, userId: _userId, minAmount: 50)));
                Assert.Equal(new[] { 10, 50 }, Amounts(PaymentStatisticService.Query(context, userId: _userId, maxAmount: 50)));
            }
        }

        private static int[] Amounts(IQueryable<Payment> payments)
        {
            // Sorting keeps the comparison independent of the order the query returns rows in.
            return payments.Select(x => x.Amount).OrderBy(x => x).ToArray();
        }

        [Fact]
        public void CountableItemStatistic_FoundByQueryFilters()
        {
            using (var context = PaymentContext.Create())
            {
                var change = CountableItemStatisticService.Create(context, _userId, baseItemId: 3, prevValue: 5, currentValue: 4, changedAt: 1000);
                // This change differs only in baseItemId, so Single fails if that filter is
                // ignored.
                CountableItemStatisticService.Create(context, _userId, baseItemId: 4, prevValue: 5, currentValue: 4, changedAt: 1000);
                context.SaveChanges();

                var found = CountableItemStatisticService
                    .Query(context, userId: _userId, baseItemId: 3, prevValue: 5, currentValue: 4, changedAt: 1000)
                    .Single();
                Assert.Equal(change.Id, found.Id);
            }
        }

        [Fact]
        public void SimpleStatistic_CreateOrUpdateAddsOntoSavedRow()
        {
            int before;
            using (var context = PaymentContext.Create())
            {
                // Row (11, 1) may already hold a total from earlier runs, so the test measures the
                // change from it.
                before = SimpleStatisticService.Find(context, 11, 1)?.Amount ?? 0;
                SimpleStatisticService.CreateOrUpdate(context, 11, 30, 1);
                context.SaveChanges();
                // The row is saved by now; the expected before + 50 means the -20 is added as 20.
                SimpleStatisticService.CreateOrUpdate(context, 11, -20, 1);
                context.SaveChanges();
            }

            using (var context = PaymentContext.Create())
            {
                Assert.Equal(before + 50, SimpleStatisticService.Find(context, 11, 1).Amount);
            }
        }

        [Fact]
        public void SimpleStatistic_CreateOrUpdateTwiceBeforeSaveSumsAbsoluteAmounts()
        {
            using (var context = PaymentContext.Create())
            {
                // With any saved row removed, the second call has to find the first call's unsaved
                // entity; -30 and -20 are expected to give 50.
                context.ExecuteSql("DELETE FROM SimpleStatistics WHERE AmountType = 12");
                SimpleStatisticService.CreateOrUpdate(context, 12, -30, 1);
                SimpleStatisticService.CreateOrUpdate(context, 12, -20, 1);
                context.SaveChanges();
            }

            using (var context = PaymentContext.Create())
            {
                Assert.Equal(50, SimpleStatisticService.Query(context, amountType: 12).Single().Amount);
            }
        }
    }
}
