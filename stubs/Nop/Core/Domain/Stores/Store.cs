// Stand-in for the shop host: a store.
namespace Nop.Core.Domain.Stores
{
    /// <summary> Store </summary>
    public class Store : BaseEntity
    {
        /// <summary> Store URL </summary>
        public string Url { get; set; }
    }
}
