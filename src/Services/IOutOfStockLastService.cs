/*
 * Declares the data operations for the three out-of-stock record types. Each type has a lookup by
 * its own row Id, insert, update and delete, plus a lookup by the entity it refers to. The
 * category and manufacturer lookups take a product id alongside the category or manufacturer id,
 * whereas the product lookup needs only the product id.
 */
using MelveVo.Plugin.Misc.OutOfStockLast.Domain;

namespace MelveVo.Plugin.Misc.OutOfStockLast.Services
{
    public interface IOutOfStockLastService
    {
        OutOfStockProduct GetOutOfStockProductByProductId(int productId);

        OutOfStockProduct GetOutOfStockProductById(int outOfStockProductId);

        void DeleteOutOfStockProduct(OutOfStockProduct outOfStockProduct);

        void InsertOutOfStockProduct(OutOfStockProduct outOfStockProduct);

        void UpdateOutOfStockProduct(OutOfStockProduct outOfStockProduct);

        OutOfStockCategory GetOutOfStockCategoryByCategoryId(int productId, int categoryId);

        OutOfStockCategory GetOutOfStockCategoryById(int outOfStockCategoryId);

        void DeleteOutOfStockCategory(OutOfStockCategory outOfStockCategory);

        void InsertOutOfStockCategory(OutOfStockCategory outOfStockCategory);

        void UpdateOutOfStockCategory(OutOfStockCategory outOfStockCategory);

        OutOfStockManufacturer GetOutOfStockManufacturerByManufacturerId(int productId,int manufacturerId);

        OutOfStockManufacturer GetOutOfStockManufacturerById(int outOfStockManufacturerId);

        void DeleteOutOfStockManufacturer(OutOfStockManufacturer outOfStockManufacturer);

        void InsertOutOfStockManufacturer(OutOfStockManufacturer outOfStockManufacturer);

        void UpdateOutOfStockManufacturer(OutOfStockManufacturer outOfStockManufacturer);
    }
}
