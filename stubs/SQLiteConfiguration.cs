// SQL Server stand-in: SQL Server can't run here, so this registers SQLite (System.Data.SQLite and its
// EF6 provider) under the provider name "System.Data.SQLite". App.config selects it with
// <entityFramework codeConfigurationType="..." />, so the library itself names no SQLite type.
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

namespace Sellerix.PaymentStatistic.DAL.Stubs
{
    public class SQLiteConfiguration : DbConfiguration
    {
        public const string ProviderName = "System.Data.SQLite";

        public SQLiteConfiguration()
        {
            var services = (DbProviderServices) SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices));
            SetProviderFactory(ProviderName, SQLiteFactory.Instance);
            SetProviderServices(ProviderName, services);
            SetMigrationSqlGenerator(ProviderName, () => new SQLiteMigrationSqlGenerator(services));
        }
    }
}
