using Nop.Core.Configuration;

namespace MelveVo.Plugin.Misc.OutOfStockLast
{
    /// <summary> OutOfStockLastSettings class </summary>
    public class OutOfStockLastSettings : ISettings
    {
        /// <summary> Plugin enabled </summary>
        public bool Enabled { get; set; }

        /// <summary> showDebugInfo </summary>
        public bool showDebugInfo { get; set; }

        /// <summary> SerialNumber </summary>
        public string SerialNumber { get; set; }
    }
}
