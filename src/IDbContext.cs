/*
 * Declares an Entity Framework data context with payment and simple-statistic sets, a save call,
 * and a generic Added query over tracked entries.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using Sellerix.PaymentStatistic.DAL.Model;

namespace Sellerix.PaymentStatistic.DAL
{
    public interface IDbContext
    {
        DbSet<Payment> Payments { get; set; }
        DbSet<SimpleStatistic> SimpleStatistics { get; set; }

        int SaveChanges();

        IEnumerable<DbEntityEntry<T>> Added<T>() where T : class;
    }
}
