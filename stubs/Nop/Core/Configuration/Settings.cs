// Stand-in for the shop host: the settings marker and the application settings.
namespace Nop.Core.Configuration
{
    /// <summary> Marks a class whose properties are stored as settings </summary>
    public interface ISettings
    {
    }

    /// <summary> Application settings handed to dependency registrars </summary>
    public class AppSettings
    {
    }
}
