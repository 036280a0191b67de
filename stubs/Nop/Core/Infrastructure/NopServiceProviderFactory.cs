// Stand-in for the shop host: its start-up. The one registration that the example and the tests call.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Nop.Core.Data;
using Nop.Core.Infrastructure.DependencyManagement;
using Nop.Data;
using Nop.Data.DataProviders;
using Nop.Data.Migrations;
using Nop.Services.Configuration;
using Nop.Services.Events;
using Nop.Services.Localization;
using Nop.Services.Stores;

namespace Nop.Core.Infrastructure
{
    /// <summary> Registers the host's services, the plug-in's registrars and consumers,
    /// and sets EngineContext once the provider is built </summary>
    public class NopServiceProviderFactory : IServiceProviderFactory<IServiceCollection>
    {
        private readonly string _rootPath;
        private readonly string _connectionString;
        private readonly Assembly _pluginAssembly;

        /// <param name="rootPath">The folder that ~/ maps to</param>
        /// <param name="connectionString">The database's connection string (SQLite)</param>
        /// <param name="pluginAssembly">The plug-in's assembly</param>
        public NopServiceProviderFactory(string rootPath, string connectionString, Assembly pluginAssembly)
        {
            _rootPath = rootPath;
            _connectionString = connectionString;
            _pluginAssembly = pluginAssembly;
        }

        public IServiceCollection CreateBuilder(IServiceCollection services)
        {
            Directory.CreateDirectory(Path.Combine(_rootPath, "App_data"));
            MsSqlNopDataProvider.ConnectionString = _connectionString;

            services.AddHttpContextAccessor();
            services.AddSingleton<INopFileProvider>(new NopFileProvider(_rootPath));
            services.AddSingleton<IWebHelper, WebHelper>();
            services.AddSingleton<INopDataProvider, MsSqlNopDataProvider>();
            services.AddSingleton<IMigrationManager, MigrationManager>();
            services.AddSingleton(typeof(IRepository<>), typeof(EntityRepository<>));
            services.AddSingleton<ISettingService, SettingService>();
            services.AddSingleton<ILocalizationService, LocalizationService>();
            services.AddSingleton<IStoreService, StoreService>();
            services.AddSingleton<IEventPublisher, EventPublisher>();

            var types = _pluginAssembly.GetTypes().Where(t => !t.IsAbstract).ToList();
            foreach (var type in types)
                foreach (var consumer in type.GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IConsumer<>)))
                    services.AddTransient(consumer, type);

            // the plug-in's registrars read neither the type finder nor the app settings
            foreach (var registrar in types.Where(typeof(IDependencyRegistrar).IsAssignableFrom)
                .Select(t => (IDependencyRegistrar)Activator.CreateInstance(t)).OrderBy(r => r.Order))
                registrar.Register(services, null, null);

            return services;
        }

        public IServiceProvider CreateServiceProvider(IServiceCollection services)
        {
            var provider = services.BuildServiceProvider();
            EngineContext.Current = new EngineContext(provider);
            return provider;
        }
    }
}
