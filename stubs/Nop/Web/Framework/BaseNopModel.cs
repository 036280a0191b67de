// Stand-in for the shop host: the base of the host's models.
namespace Nop.Web.Framework.Models
{
    /// <summary> Base model </summary>
    public record BaseNopModel
    {
    }
}
