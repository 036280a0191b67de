using MelveVo.Plugin.Misc.OutOfStockLast.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Nop.Data.Mapping;

namespace MelveVo.Plugin.Misc.OutOfStockLast.Data
{
    /// <summary>
    /// Mapping class for OutOfStockCategory
    /// </summary>
    public class OutOfStockCategoryMap : NopEntityTypeConfiguration<OutOfStockCategory>
    {
        #region Methods

        /// <summary>
        /// Configures the entity
        /// </summary>
        /// <param name="builder">The builder to be used to configure the entity</param>
        public override void Configure(EntityTypeBuilder<OutOfStockCategory> builder)
        {
            builder.ToTable(nameof(OutOfStockCategory));
            builder.HasKey(ps => ps.Id);
            builder.Property(ps => ps.CategoryId);
            builder.Property(ps => ps.DisplayOrder);
            builder.HasIndex(ps => ps.CategoryId);

            base.Configure(builder);
        }

        #endregion
    }
}
