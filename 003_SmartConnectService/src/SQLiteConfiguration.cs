/*
 * Registers the System.Data.SQLite ADO.NET and EF6 provider factories, and the EF provider
 * services, in code, so Entity Framework can reach the SQLite database without provider entries in
 * a config file.
 */
using System.Data.Entity;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

namespace SmartConnectService
{
    //EntityFramework用のコードベースのマイグレーションのコンフィギュレーションを追加し、
    //app.config / web.config を触らなくてもマイグレーションできるようにする。
    //SQLiteのEFにマイグレーションを教える
    public class SQLiteConfiguration : DbConfiguration
    {
        public SQLiteConfiguration()
        {
            SetProviderFactory(providerInvariantName: "System.Data.SQLite", providerFactory: SQLiteFactory.Instance);
            SetProviderFactory(providerInvariantName: "System.Data.SQLite.EF6", providerFactory: SQLiteProviderFactory.Instance);
            // The services are fetched from the EF6 factory but registered under the plain
            // "System.Data.SQLite" name, so EF finds them for connections made through
            // SQLiteFactory.
            SetProviderServices(providerInvariantName: "System.Data.SQLite", provider: ((System.Data.Entity.Core.Common.DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(System.Data.Entity.Core.Common.DbProviderServices))));
        }
    }
}
