/*
 * Keeps running totals for each pair of currency type and action. CreateOrUpdate is the main entry
 * point: it finds the pair's total among unsaved additions or in the database, then either creates
 * the total or adds the amount onto it. Find and Any are both built on Query. Nothing here saves;
 * the caller must run SaveChanges on the context.
 */
using System;
using System.Linq;
using Sellerix.PaymentStatistic.DAL.Model;

namespace Sellerix.PaymentStatistic.DAL.Services
{
    public class SimpleStatisticService
    {
        public static SimpleStatistic Create(PaymentContext context, short amountType, int amount, byte action)
        {
            return context.SimpleStatistics.Add(new SimpleStatistic(amountType, amount, action));
        }

        public static SimpleStatistic Find(PaymentContext context, short amountType, byte action)
        {
            return Query(context, amountType: amountType, action: action)
                .FirstOrDefault();
        }

        public static bool Any(PaymentContext context, short amountType)
        {
            // Checks only the currency type, so it is true if a total exists for that type under
            // any action.
            return Query(context, amountType: amountType).FirstOrDefault() != null;
        }
        public static IQueryable<SimpleStatistic> Query(PaymentContext context, short? amountType = null, byte? action = null)
        {
            var query = context.SimpleStatistics.AsQueryable();
            if (amountType != null) query = query.Where(x => x.AmountType == amountType.Value);
            if (action != null) query = query.Where(x => x.Action == action.Value);

            return query;
        }

        /// <summary>
        /// Adds a new total or accumulates onto the existing one for the amountType and action
        /// pair. The existing row is looked up first among rows added but not yet saved, then with
        /// a database query.
        /// </summary>
        public static void CreateOrUpdate(PaymentContext context, short amountType, int amount, byte action)
        {
            // Checking pending additions first matters. Without it, two calls for the same pair
            // before SaveChanges would both miss the database and queue two rows with the same
            // composite key.
            var statistic = context.Added<SimpleStatistic>()
                                .Select(entry => entry.Entity)
                                .FirstOrDefault(x => x.AmountType == amountType && x.Action == action)
                            ?? Find(context, amountType, action);

            // Example: with no row for (1, 3) and amount -40, Create stores 40. A later call with
            // amount 25 finds that row, and Update raises it to 65.
            if (statistic == null)
            {
                Create(context, amountType, amount, action);
                return;
            }

            // The amountType and action passed here equal the found row's key, so reassigning them
            // leaves the key as it was; only Amount changes.
            statistic.Update(amountType: amountType, amount: amount, action: action);
        }
    }
}
