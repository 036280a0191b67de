// Stand-in for the shop host: the engine that resolves the host's services from anywhere.
using System;
using Microsoft.Extensions.DependencyInjection;

namespace Nop.Core.Infrastructure
{
    /// <summary> Gives access to the host's service provider once it is built </summary>
    public class EngineContext
    {
        private readonly IServiceProvider _serviceProvider;

        public EngineContext(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        /// <summary> The running engine, set by NopServiceProviderFactory </summary>
        public static EngineContext Current { get; internal set; }

        /// <summary> Resolves a service, null when it is not registered </summary>
        public T Resolve<T>() where T : class
        {
            return _serviceProvider.GetService<T>();
        }
    }

    /// <summary> Finds types in the loaded assemblies </summary>
    public interface ITypeFinder
    {
    }
}
