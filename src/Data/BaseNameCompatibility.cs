using MelveVo.Plugin.Misc.OutOfStockLast.Domain;
using Nop.Data.Mapping;
using System;
using System.Collections.Generic;

namespace MelveVo.Plugin.Misc.OutOfStockLast.Data
{
    /// <summary>
    /// 建構 資料表名稱對應(字典)
    /// </summary>
    public class BaseNameCompatibility : INameCompatibility
    {
        /// <summary>
        /// 類別名稱, 資料表名稱
        /// </summary>
        public Dictionary<Type, string> TableNames =>
            new()
            {
                { typeof(OutOfStockProduct), "OutOfStockProduct" },
                { typeof(OutOfStockCategory), "OutOfStockCategory" },
                { typeof(OutOfStockManufacturer), "OutOfStockManufacturer" },
            };

        /// <summary>
        /// 類別名稱, 欄名, 欄名改名
        /// </summary>
        public Dictionary<(Type, string), string> ColumnName =>
            new()
            {

            };
    }
}
