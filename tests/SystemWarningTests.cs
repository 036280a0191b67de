/*
 * Checks that the plug-in adds its registration status to the admin system warnings. An installed
 * host with an empty serial gets one warning with a fixed text. A malformed serial leaves
 * TestDataPlugin unregistered and not expired, with an error message set.
 */
using System.Threading.Tasks;
using MelveVo.Plugin.Misc.OutOfStockLast.Logger;
using Microsoft.Extensions.DependencyInjection;
using Nop.Services.Configuration;
using Nop.Services.Events;
using Nop.Web.Areas.Admin.Models.Common;
using Xunit;

namespace MelveVo.Plugin.Misc.OutOfStockLast.Tests
{
    public class SystemWarningTests
    {
        [Fact]
        public async Task UnregisteredPluginAddsWarning()
        {
            var services = await TestHost.StartInstalledAsync();
            var warnings = new SystemWarningCreatedEvent();

            // Publishing the event lets the plug-in's consumer add its entries to the event's
            // list.
            await services.GetRequiredService<IEventPublisher>().PublishAsync(warnings);

            var warning = Assert.Single(warnings.SystemWarnings);
            Assert.Equal(SystemWarningLevel.Warning, warning.Level);
            // The warning text is the resource string with the plug-in name and a colon in front.
            Assert.Equal("MelveVo.OutOfStockLast: The plug-in is not registered.", warning.Text);
        }

        [Fact]
        public async Task MalformedDatedSerialStaysUnregisteredWithError()
        {
            var services = TestHost.Start(out _);
            // Only the saved setting is used here, so this test runs without an install.
            await services.GetRequiredService<ISettingService>().SaveSettingAsync(new OutOfStockLastSettings { SerialNumber = "[12]xxxxxxId0123" });

            // TestDataPlugin is built after the serial is saved, and its state reflects that
            // setting.
            var testData = new TestDataPlugin();

            Assert.False(testData.IsRegisted);
            Assert.False(testData.IsExpired);
            // A malformed serial counts as neither registered nor expired, and the failure shows
            // only as a non-empty ErrorMessage.
            Assert.NotEmpty(testData.ErrorMessage);
        }
    }
}
