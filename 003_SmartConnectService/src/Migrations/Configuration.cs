/*
 * Sets up Entity Framework migrations for Model_SCS on SQLite, with automatic migrations turned on
 * and an empty seed step.
 */
namespace SmartConnectService.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;

    //EntityFramework用のコードベースマイグレーションのコンフィギュレーションを追加し、
    //app.config / web.config を触らなくてもマイグレーションできるようにする。
    internal sealed class Configuration : DbMigrationsConfiguration<Model_SCS>
    {
        public Configuration()
        {
            // Automatic migrations apply model changes without generated migration classes, and
            // the SQLite generator set below writes the SQL.
            AutomaticMigrationsEnabled = true;

            //SQLiteのEFにマイグレーションを教える
            SetSqlGenerator("System.Data.SQLite", new System.Data.SQLite.EF6.Migrations.SQLiteMigrationSqlGenerator());

        }

        /// <summary>
        /// Seed is empty, so running a migration adds no default rows.
        /// </summary>
        protected override void Seed(Model_SCS context)
        {
        }
    }
}
