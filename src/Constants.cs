namespace MelveVo.Plugin.Misc.OutOfStockLast
{
    /// <summary> Locale resource keys of the licence state </summary>
    public static class Constants
    {
        /// <summary> The serial number has expired </summary>
        public const string TestDataPluginIsExpired = "Admin.MelveVo.Plugin.Misc.OutOfStockLast.TestDataPluginIsExpired";

        /// <summary> No serial number registers the plug-in </summary>
        public const string TestDataPluginIsNotRegistered = "Admin.MelveVo.Plugin.Misc.OutOfStockLast.TestDataPluginIsNotRegistered";
    }
}
