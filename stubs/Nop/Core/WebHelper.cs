// Stand-in for the shop host: the web helper, read from the current request.
using Microsoft.AspNetCore.Http;

namespace Nop.Core
{
    /// <summary> Web helper </summary>
    public interface IWebHelper
    {
        /// <summary> Store location with a trailing slash, empty when there is no request </summary>
        string GetStoreLocation();

        /// <summary> Store host with a trailing slash, empty when there is no request </summary>
        string GetStoreHost(bool useSsl);
    }

    /// <summary> Web helper over the current HTTP request </summary>
    public class WebHelper : IWebHelper
    {
        private readonly IHttpContextAccessor _httpContextAccessor;

        public WebHelper(IHttpContextAccessor httpContextAccessor)
        {
            _httpContextAccessor = httpContextAccessor;
        }

        public string GetStoreLocation()
        {
            return GetStoreHost(_httpContextAccessor.HttpContext?.Request.IsHttps ?? false);
        }

        public string GetStoreHost(bool useSsl)
        {
            var request = _httpContextAccessor.HttpContext?.Request;
            return request == null ? string.Empty : $"{(useSsl ? "https" : "http")}://{request.Host}/";
        }
    }
}
