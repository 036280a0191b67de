// Stand-in for the shop host: the store service over the store repository.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nop.Core.Data;
using Nop.Core.Domain.Stores;

namespace Nop.Services.Stores
{
    /// <summary> Store service </summary>
    public interface IStoreService
    {
        Task<IList<Store>> GetAllStoresAsync();
    }

    /// <summary> Store service over the store repository </summary>
    public class StoreService : IStoreService
    {
        private readonly IRepository<Store> _storeRepository;

        public StoreService(IRepository<Store> storeRepository)
        {
            _storeRepository = storeRepository;
        }

        public Task<IList<Store>> GetAllStoresAsync()
        {
            return Task.FromResult<IList<Store>>(_storeRepository.Table.ToList());
        }
    }
}
