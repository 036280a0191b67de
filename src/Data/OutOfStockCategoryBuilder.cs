/*
 * Maps the OutOfStockCategory entity for table creation, declaring its CategoryId column as a
 * 32-bit integer that carries an index.
 */
using FluentMigrator.Builders.Create.Table;
using MelveVo.Plugin.Misc.OutOfStockLast.Domain;
using Nop.Data.Mapping.Builders;

namespace MelveVo.Plugin.Misc.OutOfStockLast.Data
{
    /// <summary>
    /// 初始化資料表欄位
    /// </summary>
    public class OutOfStockCategoryBuilder : NopEntityBuilder<OutOfStockCategory>
    {
        /// <summary>
        /// 初始化 FluentMigrator.Expressions.AlterTableExpression
        /// </summary>
        /// <param name="table"></param>
        public override void MapEntity(CreateTableExpressionBuilder table)
        {
            // CategoryId is the only column this override configures, and the index name passed is
            // the entity's type name.
            table.WithColumn(nameof(OutOfStockCategory.CategoryId)).AsInt32().Indexed(nameof(OutOfStockCategory));
        }
    }
}
