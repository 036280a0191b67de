// Stand-in for the shop host: the data provider the host registers.
namespace Nop.Data
{
    /// <summary> The host's data provider </summary>
    public interface INopDataProvider
    {
    }
}
