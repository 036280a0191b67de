/*
 * Covers the plug-in's install, uninstall and version update against the host's migration manager,
 * localization and settings. Install expects three tables, their indexes, English resources and
 * default settings to appear. Uninstall followed by down migrations is expected to remove the
 * resources, the serial setting and every recorded migration expression. An update from 1.02 is
 * expected to refresh resources and run an install script cut into batches at GO lines.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using FluentMigrator.Expressions;
using LinqToDB.Data;
using MelveVo.Plugin.Misc.OutOfStockLast.Logger;
using Microsoft.Extensions.DependencyInjection;
using Nop.Data.DataProviders;
using Nop.Data.Migrations;
using Nop.Services.Configuration;
using Nop.Services.Localization;
using Xunit;

namespace MelveVo.Plugin.Misc.OutOfStockLast.Tests
{
    public class PluginTests
    {
        /// <summary>
        /// This resource key serves both as a check for installed text and, after uninstall, as the
        /// expected fallback value.
        /// </summary>
        private const string EnabledKey = "Admin.MelveVo.Plugin.Misc.OutOfStockLast.Settings.Enabled";

        [Fact]
        public async Task InstallBuildsTablesAddsResourcesAndSavesDefaultSettings()
        {
            var services = TestHost.Start(out _);
            var migrationManager = services.GetRequiredService<IMigrationManager>();
            // Up migrations run before InstallAsync, which is the order the host follows.
            migrationManager.ApplyUpMigrations(typeof(OutOfStockLastPlugin).Assembly);
            await ActivatorUtilities.CreateInstance<OutOfStockLastPlugin>(services).InstallAsync();

            var tables = migrationManager.Expressions.OfType<CreateTableExpression>().ToList();
            // Tables are created in this order, so tables[1] below is the category table.
            Assert.Equal(new[] { "OutOfStockProduct", "OutOfStockCategory", "OutOfStockManufacturer" }, tables.Select(t => t.TableName));
            Assert.Equal(new[] { "Id", "CategoryId", "ProductId", "IsFeaturedProduct", "DisplayOrder" }, tables[1].Columns.Select(c => c.Name));
            // The first column, Id, is an identity column.
            Assert.True(tables[1].Columns[0].IsIdentity);
            Assert.Equal(new[] { "IX_OutOfStockLast_ProductId", "OutOfStockCategory", "IX_OutOfStockLast_ManufacturerId" },
                migrationManager.Expressions.OfType<CreateIndexExpression>().Select(i => i.Index.Name));

            var localization = services.GetRequiredService<ILocalizationService>();
            Assert.Equal("Enabled", await localization.GetResourceAsync(EnabledKey));
            Assert.Equal("The plug-in is not registered.", await localization.GetResourceAsync(Constants.TestDataPluginIsNotRegistered));

            // The default settings are Enabled on, debug info off and an empty serial.
            var settings = await services.GetRequiredService<ISettingService>().LoadSettingAsync<OutOfStockLastSettings>();
            Assert.True(settings.Enabled);
            Assert.Equal("", settings.SerialNumber);
            Assert.False(settings.showDebugInfo);
        }

        [Fact]
        public async Task UninstallRemovesResourcesAndSettings()
        {
            var services = await TestHost.StartInstalledAsync();
            var migrationManager = services.GetRequiredService<IMigrationManager>();

            await ActivatorUtilities.CreateInstance<OutOfStockLastPlugin>(services).UninstallAsync();
            // Down migrations run after UninstallAsync, the reverse of the install order.
            migrationManager.ApplyDownMigrations(typeof(OutOfStockLastPlugin).Assembly);

            // Once the resource is removed, the lookup returns the key itself.
            Assert.Equal(EnabledKey, await services.GetRequiredService<ILocalizationService>().GetResourceAsync(EnabledKey));
            Assert.Null(await services.GetRequiredService<ISettingService>().GetSettingByKeyAsync<string>(PluginLog.SystemName3));
            // The down migrations clear every expression that the up migrations recorded.
            Assert.Empty(migrationManager.Expressions);
        }

        [Fact]
        public async Task UpdateFrom102RefreshesResourcesAndRunsInstallScriptSplitOnGo()
        {
            var services = TestHost.Start(out var rootPath);
            // The update looks for its script in Plugins, then the plug-in's system name, then
            // Data, under the host root.
            var scripts = Directory.CreateDirectory(Path.Combine(rootPath, "Plugins", PluginLog.SystemName, "Data"));
            // The script holds two batches separated by a GO line. The INSERT can only succeed if
            // the CREATE ran as its own batch first.
            File.WriteAllText(Path.Combine(scripts.FullName, "install.sql"),
                "CREATE TABLE OutOfStockNote (Version int);\nGO\nINSERT INTO OutOfStockNote VALUES (102);\n");

            await ActivatorUtilities.CreateInstance<OutOfStockLastPlugin>(services).UpdateAsync("1.02", "1.03");

            Assert.Equal("Enabled", await services.GetRequiredService<ILocalizationService>().GetResourceAsync(EnabledKey));
            using var connection = await new MsSqlNopDataProvider().CreateDataConnectionAsync();
            // Reading back 102 shows that both batches ran in order.
            Assert.Equal(102, await connection.ExecuteAsync<int>("SELECT Version FROM OutOfStockNote"));
        }
    }
}
