/*
 * Turns off automatic migrations, so the schema changes only through explicit migration classes
 * such as InitialCreate.
 */
namespace Sellerix.PaymentStatistic.DAL.Migrations
{
    using System.Data.Entity.Migrations;

    internal sealed class Configuration : DbMigrationsConfiguration<Sellerix.PaymentStatistic.DAL.PaymentContext>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = false;
        }
    }
}
