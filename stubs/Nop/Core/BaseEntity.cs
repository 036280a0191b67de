// Stand-in for the shop host: the base of every entity.
namespace Nop.Core
{
    /// <summary> Base class for entities </summary>
    public abstract class BaseEntity
    {
        /// <summary> Entity identifier </summary>
        public int Id { get; set; }
    }
}
