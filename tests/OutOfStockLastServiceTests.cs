/*
 * Exercises the record service for its three kinds of record: product, category and manufacturer.
 * Each kind is inserted, looked up, updated and deleted. The tests also check that null records
 * throw, that lookups by zero ids give null, and that category lookups match on both product and
 * category. All calls are synchronous and go through one service resolved from a fresh host.
 */
using System;
using MelveVo.Plugin.Misc.OutOfStockLast.Domain;
using MelveVo.Plugin.Misc.OutOfStockLast.Services;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace MelveVo.Plugin.Misc.OutOfStockLast.Tests
{
    public class OutOfStockLastServiceTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test gets its own host, root
        /// folder and database file.
        /// </summary>
        private readonly IOutOfStockLastService _service = TestHost.Start(out _).GetRequiredService<IOutOfStockLastService>();

        [Fact]
        public void RecordsOfEachKindRoundTrip()
        {
            var product = new OutOfStockProduct { ProductId = 7 };
            _service.InsertOutOfStockProduct(product);
            // Lookups are expected to hand back the very instance that was inserted, not an equal
            // copy.
            Assert.Same(product, _service.GetOutOfStockProductByProductId(7));
            // The update passes a separate object that only shares the Id. The read below then
            // shows that the stored row took DisplayOrder 2.
            _service.UpdateOutOfStockProduct(new OutOfStockProduct { Id = product.Id, ProductId = 7, DisplayOrder = 2 });
            Assert.Equal(2, _service.GetOutOfStockProductById(product.Id).DisplayOrder);
            _service.DeleteOutOfStockProduct(product);
            // After delete, the same product id lookup that found the record before now gives
            // null.
            Assert.Null(_service.GetOutOfStockProductByProductId(7));

            var category = new OutOfStockCategory { ProductId = 7, CategoryId = 3 };
            _service.InsertOutOfStockCategory(category);
            // Category records are keyed by the pair of product id and category id. Here that pair
            // is (7, 3).
            Assert.Same(category, _service.GetOutOfStockCategoryByCategoryId(7, 3));
            _service.UpdateOutOfStockCategory(new OutOfStockCategory { Id = category.Id, ProductId = 7, CategoryId = 3, DisplayOrder = 2 });
            Assert.Equal(2, _service.GetOutOfStockCategoryById(category.Id).DisplayOrder);
            _service.DeleteOutOfStockCategory(category);
            Assert.Null(_service.GetOutOfStockCategoryById(category.Id));

            var manufacturer = new OutOfStockManufacturer { ProductId = 7, ManufacturerId = 4 };
            _service.InsertOutOfStockManufacturer(manufacturer);
            // Manufacturer lookups likewise take the product id first and the manufacturer id
            // second.
            Assert.Same(manufacturer, _service.GetOutOfStockManufacturerByManufacturerId(7, 4));
            _service.UpdateOutOfStockManufacturer(new OutOfStockManufacturer { Id = manufacturer.Id, ProductId = 7, ManufacturerId = 4, DisplayOrder = 2 });
            Assert.Equal(2, _service.GetOutOfStockManufacturerById(manufacturer.Id).DisplayOrder);
            _service.DeleteOutOfStockManufacturer(manufacturer);
            Assert.Null(_service.GetOutOfStockManufacturerById(manufacturer.Id));
        }

        [Fact]
        public void NullRecordThrowsAndIdZeroGivesNull()
        {
            // Insert, update and delete each throw ArgumentNullException when given null. One
            // method per record kind is checked here.
            Assert.Throws<ArgumentNullException>(() => _service.InsertOutOfStockProduct(null));
            Assert.Throws<ArgumentNullException>(() => _service.UpdateOutOfStockCategory(null));
            Assert.Throws<ArgumentNullException>(() => _service.DeleteOutOfStockManufacturer(null));

            // A record with default ids is really stored. Even so, the product id 0 lookup below
            // gives null, so zero means no record rather than a match.
            _service.InsertOutOfStockProduct(new OutOfStockProduct());
            Assert.Null(_service.GetOutOfStockProductByProductId(0));
            Assert.Null(_service.GetOutOfStockCategoryById(0));
            Assert.Null(_service.GetOutOfStockManufacturerByManufacturerId(0, 0));
        }

        [Fact]
        public void CategoryRecordIsFoundOnlyForItsOwnProduct()
        {
            // Two records share category 3 but belong to products 1 and 2.
            _service.InsertOutOfStockCategory(new OutOfStockCategory { ProductId = 1, CategoryId = 3 });
            _service.InsertOutOfStockCategory(new OutOfStockCategory { ProductId = 2, CategoryId = 3 });

            // Asking with product 2 returns that product's record, not the first one inserted for
            // category 3.
            Assert.Equal(2, _service.GetOutOfStockCategoryByCategoryId(2, 3).ProductId);
            // Product 4 has no record for category 3, so the result is null even though the
            // category exists for other products.
            Assert.Null(_service.GetOutOfStockCategoryByCategoryId(4, 3));
        }
    }
}
