/*
 * Serves the plug-in's admin configuration page. The GET action loads OutOfStockLastSettings
 * through the setting service and adds StoreUrl and IsRegisted from a new TestDataPlugin. It then
 * renders Configure.cshtml. The POST action copies the three edited fields into the settings,
 * saves them and calls the GET action again, so the page shows the values just stored.
 */
using System.Threading.Tasks;
using MelveVo.Plugin.Misc.OutOfStockLast.Logger;
using MelveVo.Plugin.Misc.OutOfStockLast.Models;
using Microsoft.AspNetCore.Mvc;
using Nop.Services.Configuration;
using Nop.Web.Framework.Controllers;

namespace MelveVo.Plugin.Misc.OutOfStockLast.Controllers
{
    /// <summary> The plug-in's configuration page </summary>
    [Area("Admin")]
    public class OutOfStockController : BasePluginController
    {
        private readonly ISettingService _settingService;

        public OutOfStockController(ISettingService settingService)
        {
            _settingService = settingService;
        }

        /// <summary> Shows the settings and the licence state </summary>
        public async Task<IActionResult> Configure()
        {
            var settings = await _settingService.LoadSettingAsync<OutOfStockLastSettings>();
            var testData = new TestDataPlugin();

            var model = new ConfigureModel
            {
                Enabled = settings.Enabled,
                showDebugInfo = settings.showDebugInfo,
                SerialNumber = settings.SerialNumber,
                StoreUrl = testData.StoreUrl,
                IsRegisted = testData.IsRegisted
            };

            return View("~/Views/Configure.cshtml", model);
        }

        /// <summary> Saves the settings and shows the page again </summary>
        [HttpPost]
        public async Task<IActionResult> Configure(ConfigureModel model)
        {
            // The stored settings are loaded first so that properties the form does not carry keep
            // their values, since SaveSettingAsync writes every property of the object back.
            var settings = await _settingService.LoadSettingAsync<OutOfStockLastSettings>();
            settings.Enabled = model.Enabled;
            settings.showDebugInfo = model.showDebugInfo;
            settings.SerialNumber = model.SerialNumber;
            await _settingService.SaveSettingAsync(settings);

            // The page is rendered directly as the POST response, with no redirect.
            return await Configure();
        }
    }
}
