/*
 * Runs the migrations, then within one context stages two payments, one counter change and two
 * running totals for user 7, writes them with a single SaveChanges, and prints each kind as read
 * back through its service.
 */
using System;
using System.Linq;
using Sellerix.Common;
using Sellerix.PaymentStatistic.DAL;
using Sellerix.PaymentStatistic.DAL.Migrations;
using Sellerix.PaymentStatistic.DAL.Services;

namespace Sellerix.PaymentStatistic.DAL.Example
{
    public class Program
    {
        public static void Main()
        {
            // The tables must exist before a context is used; the migration history keeps a second
            // run from creating them again.
            Migrate.RunMigrations();

            using (var context = PaymentContext.Create())
            {
                var gold = PaymentStatisticService.Create(context, userId: 7, amountType: 1, paymentType: 1, amount: 100);
                var silver = PaymentStatisticService.Create(context, userId: 7, amountType: 2, paymentType: 2, amount: 40);
                var counter = CountableItemStatisticService.Create(context, userId: 7, baseItemId: 3, prevValue: 5, currentValue: 4, changedAt: CustomDate.Now);
                SimpleStatisticService.CreateOrUpdate(context, amountType: 1, amount: 100, action: 1);
                SimpleStatisticService.CreateOrUpdate(context, amountType: 2, amount: 40, action: 1);
                // The creates above only stage rows, and gold.Id and counter.Id are identity
                // values read below, so this save has to come first.
                context.SaveChanges();

                var payment = PaymentStatisticService.FindById(context, gold.Id);
                Console.WriteLine($"Payment {payment.Id}: user {payment.UserId}, amount {payment.Amount}, created {payment.Createad}");
                Console.WriteLine($"Payments of user 7: {PaymentStatisticService.Query(context, userId: 7).Count()}");
                Console.WriteLine($"Payment {silver.Id} belongs to user 7: {PaymentStatisticService.Any(context, silver.Id, 7)}");
                var change = CountableItemStatisticService.FindById(context, counter.Id);
                Console.WriteLine($"Counter {change.BaseItemId}: {change.PrevValue} -> {change.CurrentValue}");
                // Lists the totals with action 1, one row per amount type, since amount type and
                // action together form the table's key.
                foreach (var statistic in SimpleStatisticService.Query(context, action: 1).ToList())
                    Console.WriteLine($"Total of amount type {statistic.AmountType}: {statistic.Amount}");
            }
        }
    }
}
