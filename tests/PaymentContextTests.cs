using Sellerix.PaymentStatistic.DAL.Migrations;
using Sellerix.PaymentStatistic.DAL.Services;
using Xunit;

namespace Sellerix.PaymentStatistic.DAL.Tests
{
    public class PaymentContextTests
    {
        public PaymentContextTests()
        {
            Migrate.RunMigrations();
        }

        [Fact]
        public void ExecuteSql_ReturnsChangedRowCount()
        {
            using (var context = PaymentContext.Create())
            {
                context.ExecuteSql("DELETE FROM Payments WHERE UserId = -1");
                PaymentStatisticService.Create(context, -1, 1, 1, 10);
                PaymentStatisticService.Create(context, -1, 1, 1, 20);
                context.SaveChanges();

                Assert.Equal(2, context.ExecuteSql("DELETE FROM Payments WHERE UserId = -1"));
            }
        }
    }
}
