// Stand-in for the shop host: the base of a plug-in.
using System.Threading.Tasks;

namespace Nop.Services.Plugins
{
    /// <summary> Base plug-in </summary>
    public abstract class BasePlugin
    {
        /// <summary> The plug-in's configuration page, none by default </summary>
        public virtual string GetConfigurationPageUrl()
        {
            return null;
        }

        public virtual Task InstallAsync()
        {
            return Task.CompletedTask;
        }

        public virtual Task UninstallAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary> Called when the installed version differs from the plug-in's descriptor </summary>
        public virtual Task UpdateAsync(string currentVersion, string targetVersion)
        {
            return Task.CompletedTask;
        }
    }
}
