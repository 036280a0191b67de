// Stand-in for the shop host: the system warnings of the admin area.
using System.Collections.Generic;
using Nop.Web.Framework.Models;

namespace Nop.Web.Areas.Admin.Models.Common
{
    /// <summary> Raised while the system warnings are gathered </summary>
    public class SystemWarningCreatedEvent
    {
        public IList<SystemWarningModel> SystemWarnings { get; } = new List<SystemWarningModel>();
    }

    /// <summary> A system warning </summary>
    public record SystemWarningModel : BaseNopModel
    {
        public SystemWarningLevel Level { get; set; }

        public string Text { get; set; }

        public bool DontEncode { get; set; }
    }

    /// <summary> Level of a system warning </summary>
    public enum SystemWarningLevel
    {
        Warning
    }
}
