/*
 * Static helpers for payment rows that follow the same pattern as the other services: Create adds
 * a row to the caller's context without saving, and lookups go through Query. Query composes
 * optional filters for id, user, currency type, payment method and an inclusive amount range. Rows
 * are written only when the caller saves the context.
 */
using System.Linq;
using Sellerix.PaymentStatistic.DAL.Model;

namespace Sellerix.PaymentStatistic.DAL.Services
{
    public class PaymentStatisticService
    {
        public static Payment Create(PaymentContext context, long userId, short amountType, short paymentType, int amount)
        {
            // Createad is stamped by the Payment constructor at this call, not at save time.
            return context.Payments.Add(new Payment(userId, amountType, paymentType, amount));
        }

        public static Payment FindById(PaymentContext context, long id)
        {
            return Query(context, id: id).FirstOrDefault();
        }

        public static bool Any(PaymentContext context, long id, long userId)
        {
            // Loads the first match and checks it for null. It is true only when the payment with
            // this id belongs to this user.
            return Query(context, id: id, userId: userId).FirstOrDefault() != null;
        }

        public static IQueryable<Payment> Query(PaymentContext context,
            long? id = null,
            long? userId = null,
            short? amountType = null,
            short? paymentType = null,
            int? minAmount = null,
            int? maxAmount = null
            )
        {
            var query = context.Payments.AsQueryable();

            if (id != null)
                query = query.Where(x => x.Id == id.Value);
            if (userId != null)
                query = query.Where(x => x.UserId == userId.Value);
            if (amountType != null)
                query = query.Where(x => x.AmountType == amountType.Value);
            if (paymentType != null)
                query = query.Where(x => x.PaymentType == paymentType.Value);
            // Both bounds are inclusive: minAmount 100 with maxAmount 200 keeps amounts of 100 and
            // 200. A minAmount above maxAmount returns nothing.
            if (minAmount != null)
                query = query.Where(x => x.Amount >= minAmount.Value);
            if (maxAmount != null)
                query = query.Where(x => x.Amount <= maxAmount.Value);

            return query;
        }
    }
}
