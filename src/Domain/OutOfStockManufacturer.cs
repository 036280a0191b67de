using Nop.Core;

namespace MelveVo.Plugin.Misc.OutOfStockLast.Domain
{
    /// <summary>
    /// 缺貨商品在製造商中的設定
    /// </summary>
    /// <remarks>
    /// 思考
    /// 因為設為缺貨時商品顯示屬性會被改變, 如果設定還原取消勾選缺貨時商品不會自動切回介面顯示項目, 資料表設定可參考以下資料表
    /// Table [Product] value
    /// IsRental = 0
    /// StockQuantity > 0
    /// DisableBuyButton = 0
    /// AddToCartProductInfo（購物車）超連結不顯示
    /// Availability（可用性）不顯示
    /// DeliveryDateName（交付時間）不顯示
    /// </remarks>
    public class OutOfStockManufacturer : BaseEntity
    {
        /// <summary>
        /// 商品編號
        /// </summary>
        public int ProductId { get; set; }

        /// <summary>
        /// 製造商編號
        /// </summary>
        public int ManufacturerId { get; set; }

        /// <summary>
        /// 是否為精選商品
        /// </summary>
        public bool IsFeaturedProduct { get; set; }

        /// <summary>
        /// 顯示順序
        /// </summary>
        public int DisplayOrder { get; set; }
    }
}
