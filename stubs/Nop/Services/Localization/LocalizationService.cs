// Stand-in for the shop host: the localization service, one language, kept in memory.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Nop.Services.Localization
{
    /// <summary> Localization service </summary>
    public interface ILocalizationService
    {
        /// <summary> The resource's text, or the key when there is none </summary>
        Task<string> GetResourceAsync(string resourceKey);

        /// <summary> Adds the resources, or updates those that exist </summary>
        Task AddLocaleResourceAsync(IDictionary<string, string> resources);

        Task DeleteLocaleResourcesAsync(IList<string> resourceNames);
    }

    /// <summary> In-memory localization service </summary>
    public class LocalizationService : ILocalizationService
    {
        private readonly ConcurrentDictionary<string, string> _resources = new(StringComparer.OrdinalIgnoreCase);

        public Task<string> GetResourceAsync(string resourceKey)
        {
            return Task.FromResult(_resources.TryGetValue(resourceKey, out var value) ? value : resourceKey);
        }

        public Task AddLocaleResourceAsync(IDictionary<string, string> resources)
        {
            foreach (var resource in resources)
                _resources[resource.Key] = resource.Value;
            return Task.CompletedTask;
        }

        public Task DeleteLocaleResourcesAsync(IList<string> resourceNames)
        {
            foreach (var name in resourceNames)
                _resources.TryRemove(name, out _);
            return Task.CompletedTask;
        }
    }
}
