using MelveVo.Plugin.Misc.OutOfStockLast.Domain;
using MelveVo.Plugin.Misc.OutOfStockLast.Logger;
using Nop.Core.Data;
using Nop.Services.Events;
using System;
using System.Linq;

namespace MelveVo.Plugin.Misc.OutOfStockLast.Services
{
    /// <summary>
    /// Out Of Stock Last service
    /// </summary>
    public class OutOfStockLastService : IOutOfStockLastService
    {
        #region Fields

        private readonly IRepository<OutOfStockProduct> _outOfStockProductRepository;
        private readonly IRepository<OutOfStockCategory> _outOfStockCategoryRepository;
        private readonly IRepository<OutOfStockManufacturer> _outOfStockManufacturerRepository;
        private readonly IEventPublisher _eventPublisher;

        /// <summary>
        /// Debug logger; messages are written only when debugging is enabled.
        /// </summary>
        private readonly FNSLogger _fnsLogger = null;
        private bool _isDebuggingEnabled = false;

        #endregion

        #region Ctor

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="outOfStockProductRepository">Persistence of out of stock products repository</param>
        /// <param name="outOfStockCategoryRepository">Persistence of out of stock categories repository</param>
        /// <param name="outOfStockManufacturerRepository">Persistence of out of stock manufacturers repository</param>
        /// <param name="eventPublisher">Event publisher</param>
        public OutOfStockLastService(IRepository<OutOfStockProduct> outOfStockProductRepository,
            IRepository<OutOfStockCategory> outOfStockCategoryRepository,
            IRepository<OutOfStockManufacturer> outOfStockManufacturerRepository,
            IEventPublisher eventPublisher)
        {
            _outOfStockProductRepository = outOfStockProductRepository;
            _outOfStockCategoryRepository = outOfStockCategoryRepository;
            _outOfStockManufacturerRepository = outOfStockManufacturerRepository;
            _eventPublisher = eventPublisher;

            _fnsLogger = new FNSLogger(_isDebuggingEnabled);
        }

        #endregion

        #region Utilities
        /// <summary>
        /// DEBUG Message logger
        /// </summary>
        /// <param name="Message">Message string value</param>
        private void LogMessage(string Message)
        {
            if (_isDebuggingEnabled)
            {
                _fnsLogger.LogMessageAsync(Message).Wait();
            }
        }
        #endregion

        #region OutOfStockProduct Methods

        /// <summary>
        /// Gets out of stock product by product identifier
        /// </summary>
        /// <param name="productId">Product identifier</param>
        /// <returns>Out of stock product</returns>
        public virtual OutOfStockProduct GetOutOfStockProductByProductId(int productId)
        {
            if (productId == 0)
                return null;

            var query = from osp in _outOfStockProductRepository.Table
                        where osp.ProductId == productId
                        select osp;
            return query.FirstOrDefault();
        }

        /// <summary>
        /// Gets an out of stock product
        /// </summary>
        /// <param name="outOfStockProductId">Out of stock product identifier</param>
        /// <returns>Out of stock product</returns>
        public virtual OutOfStockProduct GetOutOfStockProductById(int outOfStockProductId)
        {
            if (outOfStockProductId == 0)
                return null;

            return _outOfStockProductRepository.GetById(outOfStockProductId);
        }

        /// <summary>
        /// Deletes an out of stock products
        /// </summary>
        /// <param name="outOfStockProduct">Out of stock product</param>
        public virtual void DeleteOutOfStockProduct(OutOfStockProduct outOfStockProduct)
        {
            if (outOfStockProduct == null)
                throw new ArgumentNullException("New Hot Product System");

            _outOfStockProductRepository.Delete(outOfStockProduct);

            //event notification
            _eventPublisher.EntityDeleted(outOfStockProduct);
        }

        /// <summary>
        /// Inserts an out of stock products
        /// </summary>
        /// <param name="outOfStockProduct">Out of stock product</param>
        public virtual void InsertOutOfStockProduct(OutOfStockProduct outOfStockProduct)
        {
            if (outOfStockProduct == null)
                throw new ArgumentNullException("Insert Out Of Stock Product");

            _outOfStockProductRepository.Insert(outOfStockProduct);

            //event notification
            _eventPublisher.EntityInserted(outOfStockProduct);
        }

        /// <summary>
        /// Updates the out of stock product mapping
        /// </summary>
        /// <param name="outOfStockProduct">Out of stock product</param>
        public virtual void UpdateOutOfStockProduct(OutOfStockProduct outOfStockProduct)
        {
            if (outOfStockProduct == null)
                throw new ArgumentNullException("Update Out Of Stock Product");

            _outOfStockProductRepository.Update(outOfStockProduct);

            //event notification
            _eventPublisher.EntityUpdated(outOfStockProduct);
        }
        #endregion
        #region OutOfStockCategory Methods

        /// <summary>
        /// Gets out of stock category by category identifier
        /// </summary>
        /// <param name="productId">Product identifier</param>
        /// <param name="categoryId">Category identifier</param>
        /// <returns>Out of stock category</returns>
        public virtual OutOfStockCategory GetOutOfStockCategoryByCategoryId(int productId, int categoryId)
        {
            if (categoryId == 0)
                return null;

            var query = from osc in _outOfStockCategoryRepository.Table
                        where osc.ProductId == productId && osc.CategoryId == categoryId
                        select osc;
            var OscDo = query.FirstOrDefault();

            LogMessage("Category Mappings: " + (OscDo == null ? 0 : query.Count()));

            return OscDo;
        }

        /// <summary>
        /// Gets an out of stock category
        /// </summary>
        /// <param name="outOfStockCategoryId">Out of stock category identifier</param>
        /// <returns>Out of stock category</returns>
        public virtual OutOfStockCategory GetOutOfStockCategoryById(int outOfStockCategoryId)
        {
            if (outOfStockCategoryId == 0)
                return null;

            return _outOfStockCategoryRepository.GetById(outOfStockCategoryId);
        }

        /// <summary>
        /// Deletes an out of stock categories
        /// </summary>
        /// <param name="outOfStockCategory">Out of stock Category</param>
        public virtual void DeleteOutOfStockCategory(OutOfStockCategory outOfStockCategory)
        {
            if (outOfStockCategory == null)
                throw new ArgumentNullException("Delete Out Of Stock Category");

            _outOfStockCategoryRepository.Delete(outOfStockCategory);

            //event notification
            _eventPublisher.EntityDeleted(outOfStockCategory);
        }

        /// <summary>
        /// Inserts an out of stock categories
        /// </summary>
        /// <param name="outOfStockCategory">Out of stock Category</param>
        public virtual void InsertOutOfStockCategory(OutOfStockCategory outOfStockCategory)
        {
            if (outOfStockCategory == null)
                throw new ArgumentNullException("Insert Out of Stock Category");

            _outOfStockCategoryRepository.Insert(outOfStockCategory);

            //event notification
            _eventPublisher.EntityInserted(outOfStockCategory);
        }

        /// <summary>
        /// Updates the out of stock category mapping
        /// </summary>
        /// <param name="outOfStockCategory">Out of stock Category</param>
        public virtual void UpdateOutOfStockCategory(OutOfStockCategory outOfStockCategory)
        {
            if (outOfStockCategory == null)
                throw new ArgumentNullException("Update Out Of Stock Category");

            _outOfStockCategoryRepository.Update(outOfStockCategory);

            _eventPublisher.EntityUpdated(outOfStockCategory);
        }
        #endregion
        #region OutOfStockManufacturer Methods

        /// <summary>
        /// Gets out of stock manufacturer by manufacturer identifier
        /// </summary>
        /// <param name="productId">Product identifier</param>
        /// <param name="manufacturerId">Manufacturer identifier</param>
        /// <returns>Out of stock manufacturer</returns>
        public virtual OutOfStockManufacturer GetOutOfStockManufacturerByManufacturerId(int productId, int manufacturerId)
        {
            if (manufacturerId == 0)
                return null;

            var query = from osm in _outOfStockManufacturerRepository.Table
                        where osm.ProductId == productId && osm.ManufacturerId == manufacturerId
                        select osm;
            return query.FirstOrDefault();
        }

        /// <summary>
        /// Gets an out of stock manufacturer
        /// </summary>
        /// <param name="outOfStockManufacturerId">Out of stock manufacturer identifier</param>
        /// <returns>Out of stock manufacturer</returns>
        public virtual OutOfStockManufacturer GetOutOfStockManufacturerById(int outOfStockManufacturerId)
        {
            if (outOfStockManufacturerId == 0)
                return null;

            return _outOfStockManufacturerRepository.GetById(outOfStockManufacturerId);
        }

        /// <summary>
        /// Deletes out of stock manufacturers
        /// </summary>
        /// <param name="outOfStockManufacturer">Out of stock Manufacturer</param>
        public virtual void DeleteOutOfStockManufacturer(OutOfStockManufacturer outOfStockManufacturer)
        {
            if (outOfStockManufacturer == null)
                throw new ArgumentNullException("Delete Out Of Stock Manufacturer");

            _outOfStockManufacturerRepository.Delete(outOfStockManufacturer);
            _eventPublisher.EntityDeleted(outOfStockManufacturer);
        }

        /// <summary>
        /// Inserts out of stock manufacturers
        /// </summary>
        /// <param name="outOfStockManufacturer">Out of stock Manufacturer</param>
        public virtual void InsertOutOfStockManufacturer(OutOfStockManufacturer outOfStockManufacturer)
        {
            if (outOfStockManufacturer == null)
                throw new ArgumentNullException("Insert Out Of Stock Manufacturer");

            _outOfStockManufacturerRepository.Insert(outOfStockManufacturer);
            _eventPublisher.EntityInserted(outOfStockManufacturer);
        }

        /// <summary>
        /// Updates the out of stock Manufacturer mapping
        /// </summary>
        /// <param name="outOfStockManufacturer">Out of stock Manufacturer</param>
        public virtual void UpdateOutOfStockManufacturer(OutOfStockManufacturer outOfStockManufacturer)
        {
            if (outOfStockManufacturer == null)
                throw new ArgumentNullException("Update Out Of Stock Manufacturer");

            _outOfStockManufacturerRepository.Update(outOfStockManufacturer);

            _eventPublisher.EntityUpdated(outOfStockManufacturer);
        }

        #endregion
    }
}
