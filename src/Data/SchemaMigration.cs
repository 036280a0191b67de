/*
 * Creates the plugin's schema as a nopCommerce migration. Up clears old objects with
 * uninstall.sql, builds the product, category and manufacturer tables from their entity builders,
 * and then runs the install scripts. Down runs only uninstall.sql.
 */
using FluentMigrator;
using Nop.Data.Migrations;
using MelveVo.Plugin.Misc.OutOfStockLast.Domain;

namespace MelveVo.Plugin.Misc.OutOfStockLast.Data
{
    [SkipMigrationOnUpdate]
    [NopMigration("2020/07/08 23:32:23:6451431", "MelveVo.OutOfStockLast base schema")]
    public class SchemaMigration : Migration
    {
        protected IMigrationManager _migrationManager;
        protected OutOfStockLastDataProvider _outOfStockLastDataProvider;

        public SchemaMigration(IMigrationManager migrationManager
            , OutOfStockLastDataProvider outOfStockLastDataProvider)
        {
            this._migrationManager = migrationManager;
            _outOfStockLastDataProvider = outOfStockLastDataProvider;
        }

        /// <summary>
        /// Collect the UP migration expressions
        /// </summary>
        public override void Up()
        {

            // Up and Down are synchronous, so each async script call is blocked on with Wait.
            _outOfStockLastDataProvider.UninstallAsync().Wait();
            _migrationManager.BuildTable<OutOfStockProduct>(Create);
            _migrationManager.BuildTable<OutOfStockCategory>(Create);
            _migrationManager.BuildTable<OutOfStockManufacturer>(Create);

            // This runs after the three BuildTable calls, so install.sql sees the new tables;
            // InstallAsync also reruns uninstall.sql first.
            _outOfStockLastDataProvider.InstallAsync().Wait();

        }

        /// <summary>
        /// Collects the DOWN migration expressions
        /// </summary>
        public override void Down()
        {
            _outOfStockLastDataProvider.UninstallAsync().Wait();
        }
    }
}
