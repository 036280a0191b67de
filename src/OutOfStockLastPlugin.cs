/*
 * Installs, uninstalls and updates the plugin and points the admin to its configuration page.
 * Install adds locale resources and default settings before the base install, uninstall removes
 * both, and update passes a numeric form of the current version to the data provider before the
 * base update.
 */
using System.Threading.Tasks;

using Nop.Core;
using Nop.Services.Common;
using Nop.Services.Configuration;
using Nop.Services.Plugins;
using Nop.Core.Infrastructure;
using MelveVo.Plugin.Misc.OutOfStockLast.Logger;

namespace MelveVo.Plugin.Misc.OutOfStockLast
{
    /// <summary> Out of stock products at the end of the list. Changes the behavior of out-of-stock products on product list </summary>
    public class OutOfStockLastPlugin : BasePlugin, IMiscPlugin
    {
        /// <summary>
        /// Set once per type from the system name and used only as the key for removing locale
        /// resources on uninstall.
        /// </summary>
        private static readonly string _pluginName = $"Nop.Plugin{PluginLog.SystemName}";
        private readonly ISettingService _settingService;
        private readonly IWebHelper _webHelper;

        public OutOfStockLastPlugin(ISettingService settingService, IWebHelper webHelper)
        {
            this._settingService = settingService;
            this._webHelper = webHelper;
        }

        public override string GetConfigurationPageUrl()
        {
            return _webHelper.GetStoreLocation() + "Admin/OutOfStock/Configure";
        }

        public override async Task InstallAsync()
        {
            await InstallLocaleResources.InstallAsync();

            // Defaults are enabled, an empty serial number and debug logging off.
            await _settingService.SaveSettingAsync(new OutOfStockLastSettings {
                Enabled = true,
                SerialNumber = "",
                showDebugInfo = false });

            await base.InstallAsync();
        }

        public override async Task UninstallAsync()
        {
            await InstallLocaleResources.UnInstallAsync(_pluginName);

            await _settingService.DeleteSettingAsync<OutOfStockLastSettings>();

            await base.UninstallAsync();
        }

        public override async Task UpdateAsync(string currentVersion, string targetVersion)
        {
            // Dots are removed before parsing, so version 1.2.3 becomes 123; a version with any
            // other non-digit character makes int.Parse throw before the base update runs.
            await EngineContext.Current.Resolve<Data.OutOfStockLastDataProvider>().UpdateAsync(int.Parse(currentVersion.Replace(".", "")));

            await base.UpdateAsync(currentVersion, targetVersion);
        }
    }
}
