using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Nop.Core.Infrastructure;
using Xunit;

// the host's engine and connection string are static, as in the host
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelveVo.Plugin.Misc.OutOfStockLast.Tests
{
    /// <summary> The stand-in host as the example starts it, on a fresh root folder and SQLite file </summary>
    public static class TestHost
    {
        public static IServiceProvider Start(out string rootPath)
        {
            rootPath = Directory.CreateTempSubdirectory("OutOfStockLast").FullName;
            var factory = new NopServiceProviderFactory(rootPath, $"Data Source={Path.Combine(rootPath, "host.db")}", typeof(OutOfStockLastPlugin).Assembly);
            return factory.CreateServiceProvider(factory.CreateBuilder(new ServiceCollection()));
        }

        /// <summary> A started host with the plug-in installed </summary>
        public static async Task<IServiceProvider> StartInstalledAsync()
        {
            var services = Start(out _);
            await ActivatorUtilities.CreateInstance<OutOfStockLastPlugin>(services).InstallAsync();
            return services;
        }
    }
}
