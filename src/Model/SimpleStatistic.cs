/*
 * Running all-time total for each pair of currency type and action, keyed by both columns. The key
 * values come from code, not from the database. Amounts are always stored and added as absolute
 * values, so a negative input grows the total just as a positive one of the same size does.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Sellerix.Common;
namespace Sellerix.PaymentStatistic.DAL.Model
{
    /// <summary>
    /// Собираемые сведения за все время
    /// </summary>
    public class SimpleStatistic
    {
        /// <summary>
        /// Тип потраченной валюты
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column(Order = 0)]
        public short AmountType { get; set; }

        /// <summary>
        /// Произведенное действие
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column(Order = 10)]
        public byte Action { get; set; }

        /// <summary>
        /// Сумма потраченного
        /// </summary>
        public int Amount { get; set; }

        public SimpleStatistic(short amountType, int amount, byte action)
        {
            this.AmountType = amountType;
            // A negative input is stored positive, so -50 becomes 50. Math.Abs throws
            // OverflowException for int.MinValue.
            this.Amount = Math.Abs(amount);
            this.Action = action;
        }

        public SimpleStatistic()
        {

        }

        /// <summary>
        /// Метод обновления
        /// </summary>
        public void Update(short? amountType = null,
            int? amount = null, 
            byte? action = null)
        {
            if (amountType != null) AmountType = amountType.Value;
            // Unlike the other fields, the amount accumulates instead of being replaced. With
            // Amount 50, Update(amount: -20) gives 70.
            if (amount != null) Amount += Math.Abs(amount.Value);
            if (action != null) Action = action.Value;
        }
    }
}
