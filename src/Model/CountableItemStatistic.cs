/*
 * Entity row that records one change of a user's countable value: the value before, the value
 * after and an integer time stamp. The full constructor routes every argument through Update, so
 * both ways of setting fields follow the same rules. The parameterless constructor leaves every
 * field at its default, which is the form Entity Framework needs to materialize rows from the
 * database.
 */
using System.ComponentModel.DataAnnotations;

namespace Sellerix.PaymentStatistic.DAL.Model
{
    /// <summary>
    /// История изменения счетчиков
    /// </summary>
    public class CountableItemStatistic
    {
        /// <summary>
        /// Идентификатор записи
        /// </summary>
        [Key]
        public long Id { get; set; }

        /// <summary>
        /// Идентификатор пользователя, потратившего счетчик
        /// </summary>
        public long UserId { get; set; }

        /// <summary>
        /// Идентификатор счетчика
        /// </summary>
        public short BaseItemId { get; set; }

        /// <summary>
        /// Прошлое значение
        /// </summary>
        public float PrevValue { get; set; }

        /// <summary>
        /// Текущее значение
        /// </summary>
        public float CurrentValue { get; set; }

        /// <summary>
        /// Время изменения
        /// </summary>
        public int ChangedAt { get; set; }


        public CountableItemStatistic()
        {
        }

        public CountableItemStatistic(long userId,
            short baseItemId,
            float prevValue,
            float currentValue,
            int changedAt)
        {
            // Every argument here is non-null, so this call sets all five fields. Id stays at its
            // default for the database to supply.
            Update(userId: userId,
                baseItemId: baseItemId,
                prevValue: prevValue,
                currentValue: currentValue,
                changedAt: changedAt);
        }

        /// <summary>
        /// Метод обновления
        /// </summary>
        public void Update(long? userId = null,
            short? baseItemId = null,
            float? prevValue = null,
            float? currentValue = null,
            int? changedAt = null
            )
        {
            // A null argument means "leave as is", so Update changes only what is passed. For
            // example, Update(currentValue: 5f) sets CurrentValue to 5 and keeps the other fields.
            // A field cannot be cleared back to its default through this method.
            if (userId != null) UserId = userId.Value;
            if (baseItemId != null) BaseItemId = baseItemId.Value;
            if (prevValue != null) PrevValue = prevValue.Value;
            if (currentValue != null) CurrentValue = currentValue.Value;
            if (changedAt != null) ChangedAt = changedAt.Value;
        }
    }
}
