/*
 * Maps OutOfStockProduct to a table with an Int32 ProductId column indexed as
 * IX_OutOfStockLast_ProductId; SchemaMigration uses this builder when it builds the table.
 */
using FluentMigrator.Builders.Create.Table;
using Nop.Data.Mapping.Builders;
using MelveVo.Plugin.Misc.OutOfStockLast.Domain;

namespace MelveVo.Plugin.Misc.OutOfStockLast.Data
{
    public class OutOfStockProductBuilder : NopEntityBuilder<OutOfStockProduct>
    {
        public override void MapEntity(CreateTableExpressionBuilder table)
        {
            table.WithColumn("ProductId").AsInt32().Indexed("IX_OutOfStockLast_ProductId");
        }
    }
}
