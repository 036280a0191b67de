using Nop.Web.Framework.Models;
using Nop.Web.Framework.Mvc.ModelBinding;

namespace MelveVo.Plugin.Misc.OutOfStockLast.Models
{
    /// <summary> ConfigurationModel model </summary>
    public record ConfigureModel : BaseNopModel
    {
        /// <summary> Plugin enabled </summary>
        [NopResourceDisplayName("Admin.MelveVo.Plugin.Misc.OutOfStockLast.Settings.Enabled")]
        public bool Enabled { get; set; }

        /// <summary> showDebugInfo </summary>
        [NopResourceDisplayName("Admin.MelveVo.Plugin.Misc.OutOfStockLast.Settings.showDebugInfo")]
        public bool showDebugInfo { get; set; }

        /// <summary> SerialNumber </summary>
        [NopResourceDisplayName("Admin.MelveVo.Plugin.Misc.OutOfStockLast.Settings.SerialNumber")]
        public string SerialNumber { get; set; }

        /// <summary> StoreUrl </summary>
        [NopResourceDisplayName("Admin.MelveVo.Plugin.Misc.OutOfStockLast.Settings.StoreUrl")]
        public string StoreUrl { get; set; }

        /// <summary> IsRegisted </summary>
        public bool IsRegisted { get; set; }
    }
}
