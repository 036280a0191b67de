/*
 * Maps OutOfStockManufacturer to the OutOfStockManufacturer table keyed by Id, with an index on
 * ManufacturerId for lookups by manufacturer; the base configuration runs after these settings.
 */
using MelveVo.Plugin.Misc.OutOfStockLast.Domain;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Nop.Data.Mapping;

namespace MelveVo.Plugin.Misc.OutOfStockLast.Data
{
    public class OutOfStockManufacturerMap : NopEntityTypeConfiguration<OutOfStockManufacturer>
    {
        public override void Configure(EntityTypeBuilder<OutOfStockManufacturer> builder)
        {
            builder.ToTable("OutOfStockManufacturer");

            builder.HasKey(p => p.Id);
            builder.Property(p => p.ManufacturerId);
            builder.Property(p => p.DisplayOrder);
            builder.HasIndex(p => p.ManufacturerId);
            base.Configure(builder);
        }
    }
}
