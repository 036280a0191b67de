using MelveVo.Plugin.Misc.OutOfStockLast.Data;
using MelveVo.Plugin.Misc.OutOfStockLast.Services;
using Microsoft.Extensions.DependencyInjection;
using Nop.Core.Configuration;
using Nop.Core.Infrastructure;
using Nop.Core.Infrastructure.DependencyManagement;

namespace MelveVo.Plugin.Misc.OutOfStockLast.Infrastructure
{
    /// <summary>
    /// 建構時要的服務
    /// </summary>
    public class DependencyRegistrar : IDependencyRegistrar
    {
        /// <summary>
        /// 註冊服務用, 有用到本插件其它服務就要註冊, 沒用到就不用
        /// 修改原來的 Nop Service 則不需要註冊
        /// 因為會取代原來的設定, 預設只要修改原來的 Nop Service 就會自動使用新的
        /// </summary>
        /// <param name="services"></param>
        /// <param name="typeFinder"></param>
        /// <param name="appSettings"></param>
        public virtual void Register(IServiceCollection services, ITypeFinder typeFinder, AppSettings appSettings)
        {
            // data layer
            services.AddTransient<OutOfStockLastDataProvider, OutOfStockLastDataProvider>();
            services.AddScoped<IOutOfStockLastService, OutOfStockLastService>();
        }

        /// <summary>
        /// Gets order of this dependency registrar implementation
        /// </summary>
        public int Order
        {
            get { return 10; }
        }
    }
}
