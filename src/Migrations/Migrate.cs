/*
 * Brings the database up to date with code-first migrations, using Configuration by default or any
 * migrations configuration given as the type argument.
 */
using System.Data.Entity.Migrations;
using System.Linq;
using Sellerix.Logger;

namespace Sellerix.PaymentStatistic.DAL.Migrations
{
    public class Migrate
    {
        public static void RunMigrations() =>
            RunMigrations<Configuration>();

        protected static void RunMigrations<T>() where T : DbMigrationsConfiguration, new()
        {
            var migrator = new DbMigrator(new T());

            if (migrator.GetPendingMigrations().Any())
                migrator.Update();
        }
    }
}
