// Stand-in for the shop host: marks a miscellaneous plug-in.
namespace Nop.Services.Common
{
    /// <summary> Miscellaneous plug-in </summary>
    public interface IMiscPlugin
    {
    }
}
