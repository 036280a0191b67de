/*
 * Maps OutOfStockProduct to the OutOfStockProduct table keyed by Id, with an index on ProductId
 * for lookups by product; the base configuration runs after these settings.
 */
using MelveVo.Plugin.Misc.OutOfStockLast.Domain;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Nop.Data.Mapping;

namespace MelveVo.Plugin.Misc.OutOfStockLast.Data
{
    public class OutOfStockProductMap : NopEntityTypeConfiguration<OutOfStockProduct>
    {
        public override void Configure(EntityTypeBuilder<OutOfStockProduct> builder)
        {
            builder.ToTable("OutOfStockProduct");

            builder.HasKey(p => p.Id);
            builder.Property(p => p.ProductId);
            builder.Property(p => p.DisplayOrder);
            builder.HasIndex(p => p.ProductId);
            base.Configure(builder);
        }
    }
}
