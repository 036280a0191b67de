/*
 * Adds a warning to the admin system warnings when a new TestDataPlugin reports IsExpired or not
 * IsRegisted, prefixed with the plugin system name.
 */
using System.Threading.Tasks;
using MelveVo.Plugin.Misc.OutOfStockLast.Logger;
using Nop.Services.Events;
using Nop.Services.Localization;
using Nop.Web.Areas.Admin.Models.Common;

namespace MelveVo.Plugin.Misc.OutOfStockLast
{
    /// <summary> SystemWarningCreatedEventConsumer </summary>
    public class SystemWarningCreatedEventConsumer : IConsumer<SystemWarningCreatedEvent>
    {
        private readonly ILocalizationService _localizationService;

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="localizationService">localizationService</param>
        public SystemWarningCreatedEventConsumer(ILocalizationService localizationService)
        {
            _localizationService = localizationService;
        }

        /// <summary>
        /// Handle event
        /// </summary>
        /// <param name="eventMessage">eventMessage</param>
        public async Task HandleEventAsync(SystemWarningCreatedEvent eventMessage)
        {
            var message = "";
            // A new instance is created for each event, so the check reflects its state at the
            // moment the event is handled.
            var testData = new TestDataPlugin();
            // Expiry is checked first, so an expired instance gets only the expiry message even
            // when it is registered, and at most one warning is added.
            if (testData.IsExpired)
            {
                message = await _localizationService.GetResourceAsync(Constants.TestDataPluginIsExpired);
            }
            else if (!testData.IsRegisted)
            {
                message = await _localizationService.GetResourceAsync(Constants.TestDataPluginIsNotRegistered);
            }
            // An empty localized resource also suppresses the warning.
            if (string.IsNullOrEmpty(message)) return;

            // DontEncode is set so the localized text is shown as written rather than
            // HTML-encoded.
            eventMessage.SystemWarnings.Add(new SystemWarningModel
            {
                Level = SystemWarningLevel.Warning,
                Text = $"{PluginLog.SystemName}: {message}",
                DontEncode = true
            });
        }
    }
}
