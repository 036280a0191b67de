// Stand-in for the shop host: the table names a plug-in gives its entities.
using System;
using System.Collections.Generic;

namespace Nop.Data.Mapping
{
    /// <summary> Table names by entity type </summary>
    public interface INameCompatibility
    {
        Dictionary<Type, string> TableNames { get; }
    }
}
