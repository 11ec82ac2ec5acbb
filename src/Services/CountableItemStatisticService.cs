/*
 * Static helpers for the change-history table that work on the caller's context. Create only
 * queues a new row in that context. Every lookup goes through Query, which composes optional
 * equality filters into one deferred query. Rows are stored only when the caller runs SaveChanges,
 * and queued rows do not appear in Query results before that.
 */
using System.Linq;
using Sellerix.PaymentStatistic.DAL.Model;

namespace Sellerix.PaymentStatistic.DAL.Services
{
    public class CountableItemStatisticService
    {
        public static CountableItemStatistic Create(PaymentContext context, long userId, short baseItemId, float prevValue, float currentValue, int changedAt)
        {
            // DbSet.Add returns the same entity, now in the Added state. Its Id stays at the
            // default until SaveChanges.
            return context
                .CountableItemStatistics
                .Add(
                    new CountableItemStatistic(userId, baseItemId, prevValue, currentValue, changedAt)
                );
        }

        public static CountableItemStatistic FindById(PaymentContext context, long id)
        {
            return Query(context, id: id)
                .FirstOrDefault();
        }

        public static bool Any(PaymentContext context, long id, long userId)
        {
            // True only when a row with this id exists and belongs to this user.
            return Query(context, id: id, userId: userId).Any();
        }

        public static IQueryable<CountableItemStatistic> Query(PaymentContext context,
            long? id = null,
            long? userId = null,
            short? baseItemId = null,
            float? prevValue = null,
            float? currentValue = null,
            int? changedAt = null)
        {
            // Each non-null argument adds another Where, so the filters combine with AND. For
            // example, Query(ctx, userId: 7, baseItemId: 2) yields rows with UserId 7 and
            // BaseItemId 2. With no arguments the whole table is returned.
            var query = context.CountableItemStatistics.AsQueryable();

            if (id != null)
                query = query.Where(x => x.Id == id.Value);
            if (userId != null)
                query = query.Where(x => x.UserId == userId.Value);
            if (baseItemId != null)
                query = query.Where(entry => entry.BaseItemId == baseItemId.Value);
            // Float values are compared for exact equality in the database, so a row matches only
            // if its stored value is identical.
            if (prevValue != null)
                query = query.Where(entry => entry.PrevValue == prevValue.Value);
            if (currentValue != null)
                query = query.Where(entry => entry.CurrentValue == currentValue.Value);
            if (changedAt != null)
                query = query.Where(entry => entry.ChangedAt == changedAt.Value);

            return query;
        }
    }
}
