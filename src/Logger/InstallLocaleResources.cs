/*
 * Puts the plug-in's English locale texts into the host's localization service and takes them out
 * again by the same keys. Each method resolves that service through EngineContext.Current, so it
 * must run after the host's service provider is built.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nop.Core.Infrastructure;
using Nop.Services.Localization;

namespace MelveVo.Plugin.Misc.OutOfStockLast.Logger
{
    /// <summary> The plug-in's locale resources (English) </summary>
    public static class InstallLocaleResources
    {
        /// <summary>
        /// These keys are also the list that UnInstallAsync deletes, so an entry added here is
        /// removed on uninstall with no other change.
        /// </summary>
        private static readonly Dictionary<string, string> _resources = new()
        {
            { "Admin.MelveVo.Plugin.Misc.OutOfStockLast.Settings.Enabled", "Enabled" },
            { "Admin.MelveVo.Plugin.Misc.OutOfStockLast.Settings.showDebugInfo", "Show debug info" },
            { "Admin.MelveVo.Plugin.Misc.OutOfStockLast.Settings.SerialNumber", "Serial number" },
            { "Admin.MelveVo.Plugin.Misc.OutOfStockLast.Settings.StoreUrl", "Store URL" },
            { Constants.TestDataPluginIsExpired, "The serial number has expired." },
            { Constants.TestDataPluginIsNotRegistered, "The plug-in is not registered." },
        };

        /// <summary> Adds the resources </summary>
        public static async Task InstallAsync()
        {
            await EngineContext.Current.Resolve<ILocalizationService>().AddLocaleResourceAsync(_resources);
        }

        /// <summary> Adds the resources, or updates those that exist </summary>
        public static async Task UpdateAsync()
        {
            // The in-memory service overwrites the text of a key that already exists, so one
            // install both adds new keys and refreshes changed texts.
            await InstallAsync();
        }

        /// <summary> Removes the resources </summary>
        /// <param name="pluginName">The plug-in's name</param>
        public static async Task UnInstallAsync(string pluginName)
        {
            // Deletes these keys and no others; the in-memory service skips a key that is already
            // gone.
            await EngineContext.Current.Resolve<ILocalizationService>().DeleteLocaleResourcesAsync(_resources.Keys.ToList());
        }
    }
}
