// Stand-in for the shop host: what a plug-in implements to register its services.
using Microsoft.Extensions.DependencyInjection;
using Nop.Core.Configuration;

namespace Nop.Core.Infrastructure.DependencyManagement
{
    /// <summary> Registers services at start-up </summary>
    public interface IDependencyRegistrar
    {
        void Register(IServiceCollection services, ITypeFinder typeFinder, AppSettings appSettings);

        /// <summary> Registrars run by this order </summary>
        int Order { get; }
    }
}
