/*
 * Checks the plug-in's configure page end to end on an installed host. A GET shows the installed
 * defaults. A POST with an invalid serial saves every posted field, keeps the page unregistered
 * and stores the serial as a setting.
 */
using System.Threading.Tasks;
using MelveVo.Plugin.Misc.OutOfStockLast.Controllers;
using MelveVo.Plugin.Misc.OutOfStockLast.Logger;
using MelveVo.Plugin.Misc.OutOfStockLast.Models;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Nop.Services.Configuration;
using Xunit;

namespace MelveVo.Plugin.Misc.OutOfStockLast.Tests
{
    public class ConfigureTests
    {
        [Fact]
        public async Task ConfigureShowsSettingsAndSavesSerial()
        {
            // Installing first means the settings exist, so the GET below shows the installed
            // defaults rather than empty values.
            var services = await TestHost.StartInstalledAsync();
            var controller = ActivatorUtilities.CreateInstance<OutOfStockController>(services);

            // The installed defaults are Enabled on and not registered, because the serial starts
            // empty.
            var shown = Assert.IsType<ConfigureModel>(Assert.IsType<ViewResult>(await controller.Configure()).Model);
            Assert.True(shown.Enabled);
            Assert.False(shown.IsRegisted);

            var posted = new ConfigureModel { Enabled = false, showDebugInfo = true, SerialNumber = "NOT-A-SERIAL" };
            var saved = Assert.IsType<ConfigureModel>(Assert.IsType<ViewResult>(await controller.Configure(posted)).Model);
            // The returned model echoes each posted value, and a bad serial leaves IsRegisted
            // false.
            Assert.Equal(("NOT-A-SERIAL", false, true, false), (saved.SerialNumber, saved.Enabled, saved.showDebugInfo, saved.IsRegisted));
            // The serial is stored under the PluginLog.SystemName3 key, the same key that
            // uninstall is expected to clear.
            Assert.Equal("NOT-A-SERIAL", await services.GetRequiredService<ISettingService>().GetSettingByKeyAsync<string>(PluginLog.SystemName3));
        }
    }
}
