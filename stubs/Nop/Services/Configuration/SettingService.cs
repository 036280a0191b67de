// Stand-in for the shop host: the setting service, kept in memory. Keys are ClassName.Property,
// case-insensitive, as the host stores them.
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Globalization;
using System.Threading.Tasks;
using Nop.Core.Configuration;

namespace Nop.Services.Configuration
{
    /// <summary> Setting service </summary>
    public interface ISettingService
    {
        Task<T> GetSettingByKeyAsync<T>(string key, T defaultValue = default);

        Task<T> LoadSettingAsync<T>() where T : ISettings, new();

        Task SaveSettingAsync<T>(T settings) where T : ISettings;

        Task DeleteSettingAsync<T>() where T : ISettings, new();
    }

    /// <summary> In-memory setting service </summary>
    public class SettingService : ISettingService
    {
        private readonly ConcurrentDictionary<string, string> _settings = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// A null key throws here, unlike the host, which returns defaultValue for a null or empty
        /// key.
        /// </summary>
        public Task<T> GetSettingByKeyAsync<T>(string key, T defaultValue = default)
        {
            return Task.FromResult(_settings.TryGetValue(key.Trim(), out var value) ? (T)Convert(value, typeof(T)) : defaultValue);
        }

        public Task<T> LoadSettingAsync<T>() where T : ISettings, new()
        {
            var settings = new T();
            foreach (var property in typeof(T).GetProperties())
                if (_settings.TryGetValue(Key<T>(property.Name), out var value))
                    property.SetValue(settings, Convert(value, property.PropertyType));
            return Task.FromResult(settings);
        }

        public Task SaveSettingAsync<T>(T settings) where T : ISettings
        {
            foreach (var property in typeof(T).GetProperties())
                _settings[Key<T>(property.Name)] = System.Convert.ToString(property.GetValue(settings), CultureInfo.InvariantCulture);
            return Task.CompletedTask;
        }

        public Task DeleteSettingAsync<T>() where T : ISettings, new()
        {
            foreach (var property in typeof(T).GetProperties())
                _settings.TryRemove(Key<T>(property.Name), out _);
            return Task.CompletedTask;
        }

        private static string Key<T>(string propertyName)
        {
            return $"{typeof(T).Name}.{propertyName}";
        }

        private static object Convert(string value, Type type)
        {
            return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(value);
        }
    }
}
