using System;

namespace MelveVo.Plugin.Misc.OutOfStockLast.Logger
{
    /// <summary> The plug-in's names, as the logger and the licence check read them </summary>
    public static class PluginLog
    {
        /// <summary> The plug-in's system name (plugin.json) and folder </summary>
        public const string SystemName = "MelveVo.OutOfStockLast";

        /// <summary> The plug-in's folder </summary>
        public const string Folder = "~/Plugins/" + SystemName;

        /// <summary> Fixed text mixed into the licence check of a single site </summary>
        public const string SystemName2 = "OutOfStockLast";

        /// <summary> Fixed text mixed into the licence check of all sites </summary>
        public const string SystemName2All = "OutOfStockLastAll";

        /// <summary> Settings key of the serial number </summary>
        public const string SystemName3 = nameof(OutOfStockLastSettings) + "." + nameof(OutOfStockLastSettings.SerialNumber);

        /// <summary> Release date of the host version (4.40) </summary>
        public static readonly DateTime NopCommerceReleaseDate = new DateTime(2021, 3, 11);
    }
}
