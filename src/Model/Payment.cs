/*
 * Entity row for one user payment: who paid, the currency type, the payment method, the amount and
 * a creation time. The full constructor stamps Createad from CustomDate.Now. Update never touches
 * Createad, so it keeps the moment the object was built, not the moment it was saved.
 */
using System.ComponentModel.DataAnnotations;
using Sellerix.Common;

namespace Sellerix.PaymentStatistic.DAL.Model
{
    /// <summary>
    /// История трат пользователя
    /// </summary>
    public class Payment
    {
        /// <summary>
        /// Идентификатор записи
        /// </summary>
        [Key]
        public long Id { get; set; }

        /// <summary>
        /// Идентификатор платящего
        /// </summary>
        public long UserId { get; set; }

        /// <summary>
        /// Тип потраченной валюты
        /// </summary>
        public short AmountType { get; set; }

        /// <summary>
        /// Способ оплаты
        /// </summary>
        public short PaymentType { get; set; }

        /// <summary>
        /// Сумма оплаты
        /// </summary>
        public int Amount { get; set; }

        /// <summary>
        /// Время создания
        /// </summary>
        public int Createad { get; set; }

        public Payment(long userId, short amountType, short paymentType, int amount)
        {
            this.UserId = userId;
            this.AmountType = amountType;
            this.PaymentType = paymentType;
            this.Amount = amount;
            // The time is taken once, at construction, in whatever integer form CustomDate.Now
            // returns.
            this.Createad = CustomDate.Now;
        }

        public Payment()
        {
        }
        /// <summary>
        /// Null arguments leave the matching field unchanged. Id and Createad cannot be changed
        /// through this method.
        /// </summary>
        public void Update(long? userId = null,
            short? amountType = null,
            short? paymentType = null,
            int? amount = null)
        {
            if (userId != null) UserId = userId.Value;
            if (amountType != null) AmountType = amountType.Value;
            if (paymentType != null) PaymentType = paymentType.Value;
            if (amount != null) Amount = amount.Value;
        }
    }
}
