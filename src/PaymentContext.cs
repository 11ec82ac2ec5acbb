/*
 * Entity Framework context over the three statistic tables in the dbo schema. Database
 * initialization is switched off, so the schema must already exist and is never created or altered
 * at startup. Every message EF logs goes through CustomLog, which counts it and writes it at debug
 * level. Added<T> exposes entities that are tracked as added but not yet saved, which
 * SimpleStatisticService uses to find totals before SaveChanges.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using Sellerix.Logger;
using Sellerix.PaymentStatistic.DAL.Model;

namespace Sellerix.PaymentStatistic.DAL
{
    public class PaymentContext : DbContext, IDbContext
    {
        /// <summary>
        /// Для отслеживания кол-ва запросов
        /// </summary>
        private int _queryCount;

        static PaymentContext()
        {
            // Passing null turns off initialization for every instance of this context type, not
            // just one.
            Database.SetInitializer<PaymentContext>(null);
        }

        /// <summary>
        /// Resolves "PaymentEntities" as a connection string name from the application
        /// configuration.
        /// </summary>
        public PaymentContext()
            : this("PaymentEntities")
        {
        }

        public PaymentContext(string nameOrConnectionString)
            : base(nameOrConnectionString)
        {
            Configuration.LazyLoadingEnabled = true;
            Database.Log = CustomLog;
        }

        private void CustomLog(string message)
        {
            // Counts each logged message. EF6 can write several messages for one command (text,
            // parameters, timing), so this is a message count.
            _queryCount++;
            Log.Debug(message);
        }

        #region Tables

        public DbSet<Payment> Payments { get; set; }
        public DbSet<SimpleStatistic> SimpleStatistics { get; set; }
        public DbSet<CountableItemStatistic> CountableItemStatistics { get; set; }

        #endregion

        #region

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.HasDefaultSchema("dbo");
        }

        public int ExecuteSql(string sql)
        {
            // Raw SQL is written at warning level before it runs, and only if that level is
            // enabled.
            if (Log.ShouldLog(LogLevel.Warning))
            {
                Log.Warn(sql);
            }
            return Database.ExecuteSqlCommand(sql);
        }

        public IEnumerable<DbEntityEntry<T>> Added<T>() where T : class
        {
            // Only entries already tracked by this context are returned, filtered to the Added
            // state, so inserts that are still pending are visible even though a database query
            // cannot see them.
            return ChangeTracker.Entries<T>().Where(entry => entry.State == EntityState.Added);
        }

        public static PaymentContext Create()
        {
            return new PaymentContext();
        }

        #endregion


        public class Initializer : IDatabaseInitializer<PaymentContext>
        {
            public void InitializeDatabase(PaymentContext context)
            {
            }
        }
    }
}
