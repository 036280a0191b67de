/*
 * Works out whether the plugin is registered for the current site from a code stored in settings.
 * RefreshRegisterAsync resets the public state, loads and trims the code, and passes it to
 * CheckRegisterAsync. CheckRegisterAsync first unpacks an optional "[12]…Id" header holding an
 * encoded date, and rejects it when it falls too far before PluginLog.NopCommerceReleaseDate. It
 * then compares a digit string made from each normalized store URL, and finally from the request
 * host, with the rest of the code. The results land in IsRegisted, IsExpired, ErrorMessage and
 * StoreUrl.
 */
using Nop.Services.Configuration;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace MelveVo.Plugin.Misc.OutOfStockLast.Logger
{
    /// <summary>
    /// 限制網址授權, 未登錄從[ ]開始, 登錄為2位數字[12][2個英數字]XXXXXXXXXXXXId
    /// </summary>
    public class TestDataPlugin
    {
        #region Fields

        /// <summary>
        /// Trimmed code from settings; CheckRegisterAsync works on a local copy, so this field
        /// keeps the full code.
        /// </summary>
        private string regCode;
        public string StoreUrl;
        /// <summary>
        /// Set to true only by CheckRegisterAsync; any early return leaves it false.
        /// </summary>
        public bool IsRegisted = false;
        public bool IsExpired = false;
        public string ErrorMessage = "";

        #endregion

        #region Ctor

        /// <summary>
        /// Blocks on the async refresh, so creating the object needs EngineContext to resolve
        /// ISettingService, IStoreService and IWebHelper.
        /// </summary>
        public TestDataPlugin()
        {
            RefreshRegisterAsync().Wait();
        }

        #endregion

        #region Methods

        public async Task RefreshRegisterAsync()
        {
            // Every refresh resets all results first, so a repeated call never keeps an earlier
            // outcome.
            this.StoreUrl = "//www.shop.example";
            this.IsRegisted = false;
            this.IsExpired = false;
            this.ErrorMessage = "";

            var settingService = Nop.Core.Infrastructure.EngineContext.Current.Resolve<Nop.Services.Configuration.ISettingService>();
            if (settingService == null)
            {
                // With no setting service, the flags stay false and ErrorMessage stays empty.
                return;
            }
            var code = await settingService.GetSettingByKeyAsync<string>(PluginLog.SystemName3);
            if (string.IsNullOrWhiteSpace(code))
            {
                // A missing or blank code becomes empty, so the Trim below never sees null.
                code = "";
            }
            this.regCode = code.Trim();

            // These two codes end the check at once, leaving IsRegisted false and ErrorMessage
            // empty.
            if (this.regCode.Equals("[Demo]") || this.regCode.Equals("[Admin]"))
            {
                return;
            }

            await CheckRegisterAsync();
        }

        private string FormatStoreUrl(string url)
        {
            url = (url ?? "DEV").Trim().ToLower();

            if (url.StartsWith("/"))
            {
                url = url.Substring(1);
            }
            url = url.Replace("https:", "").Replace("http:", "");

            if (url.EndsWith("/"))
            {
                url = url.Substring(0, url.Length - 1);
            }

            if (url.StartsWith("www."))
            {
                url = url.Substring(4, url.Length - 4);
            }

            // A URL left empty by the stripping steps also becomes "DEV".
            if (string.IsNullOrEmpty(url))
            {
                url = "DEV";
            }

            return url.Trim();
        }

        private async Task CheckRegisterAsync()
        {
            var regCode = this.regCode;

            string key3 = "";

            string storeUrl = "";
            // All stores are loaded up front, because both the single-domain branch and the URL
            // loop below use them.
            var storeService = Nop.Core.Infrastructure.EngineContext.Current.Resolve<Nop.Services.Stores.IStoreService>();
            var allStores = await storeService.GetAllStoresAsync();

            // Without this header, regCode stays whole and key3 stays empty, so the URL comparison
            // runs on the entire code.
            if (!string.IsNullOrWhiteSpace(regCode) &&
                regCode.StartsWith("[12]") &&
                regCode.Length >= 12)
            {
                // Characters 10 and 11 pick the mode: "Id" or lowercase "id" for single-domain
                // codes.
                var id = regCode.Substring(10, 2);
                if (id.Equals("Id") ||
                    id.Equals("id"))
                {
                    int d = 0;
                    int m = 0;
                    int y = 0;

                    if (!int.TryParse(regCode.Substring(2, 2), out d) ||
                        !int.TryParse(regCode.Substring(4, 2), out m) ||
                        !int.TryParse(regCode.Substring(6, 4), out y))
                    {
                        this.IsRegisted = false;
                        this.ErrorMessage = "授權碼內容不是日期";
                    }
                    else
                    {
                        if (d == 0 ||
                            m == 0 ||
                            y == 0)
                        {
                            this.IsRegisted = false;
                            this.ErrorMessage = "授權碼內容不是日期";
                        }
                        else
                        {
                            // Fixed offsets are removed before the date is built; any combination
                            // DateTime rejects is caught below.
                            d -= 36;
                            m -= 32;
                            y -= 4136;

                            DateTime? dt = null;
                            try
                            {
                                dt = new DateTime(y, m, d);
                            }
                            catch
                            {
                                dt = null;
                            }

                            if (!dt.HasValue)
                            {
                                this.ErrorMessage = "授權碼內容不是日期";
                                this.IsRegisted = false;
                            }
                            else
                            {
                                var releaseDate = dt.Value;
                                // The decoded date plus one year and two days must not be earlier
                                // than PluginLog.NopCommerceReleaseDate, otherwise IsExpired is
                                // set.
                                releaseDate = releaseDate.AddYears(1);

                                if (releaseDate.AddDays(2) < PluginLog.NopCommerceReleaseDate)
                                {
                                    this.ErrorMessage = "授權碼超出範圍";
                                    this.IsRegisted = false;
                                    this.IsExpired = true;
                                }
                                else
                                {
                                    // For "id", registration is granted here, and the first
                                    // store's raw Url is returned without normalization.
                                    if (id.Equals("id"))
                                    {
                                        this.IsRegisted = true;

                                        // 單域名授權碼返回授權URL
                                        var store = allStores.FirstOrDefault();
                                        if (store != null &&
                                            !string.IsNullOrWhiteSpace(store.Url))
                                        {
                                            this.StoreUrl = store.Url;
                                            return;
                                        }
                                    }

                                    // The header is dropped, and the decoded date as yyyyMMdd
                                    // becomes the prefix of the XOR key.
                                    regCode = regCode.Substring(12);
                                    key3 = dt.Value.ToString("yyyyMMdd");
                                }
                            }
                        }
                    }
                }
            }

            // StoreUrl holds the last store URL tried, or the matching one when the loop breaks.
            foreach (var store in allStores)
            {
                if (string.IsNullOrWhiteSpace(store.Url))
                {
                    continue;
                }

                this.StoreUrl = FormatStoreUrl(store.Url);

                if (CheckSiteKey(this.StoreUrl.ToCharArray(), regCode, key3))
                {
                    this.IsRegisted = true;
                    break;
                }
            }

            if (!this.IsRegisted)
            {
                // Fallback: the host of the current request, normalized the same way.
                var webHelper = Nop.Core.Infrastructure.EngineContext.Current.Resolve<Nop.Core.IWebHelper>();

                storeUrl = webHelper.GetStoreHost(false);
                this.StoreUrl = FormatStoreUrl(storeUrl);

                if (CheckSiteKey(this.StoreUrl.ToCharArray(), regCode, key3))
                {
                    this.IsRegisted = true;
                }
            }
        }
       
        /// <summary>
        /// Each character of key1 is XORed with the same position in key2, or with 'F' once key2
        /// runs out, and the last decimal digit is kept. Example: 'a' (97) ^ 'F' (70) = 39 gives
        /// '9'. The result has key1's length.
        /// </summary>
        private string CheckSiteKeyBase32(char[] key1, char[] key2)
        {
            StringBuilder AllText = new StringBuilder();

            for (short i = 0; i < key1.Length; i++)
            {
                string str = "";

                if (i < key2.Length)
                {
                    str = (key1[i] ^ key2[i]).ToString();
                }
                else
                {
                    str = (key1[i] ^ 'F').ToString();
                }

                AllText.Append(str.Last()); // 兩個字元互斥或後取個位數
            }

            return AllText.ToString();
        }

        private bool CheckSiteKey(char[] siteKey, string regCode, string regDate)
        {
            // Two key suffixes are accepted, and the comparison with the code ignores case.
            if (CheckSiteKeyBase32(siteKey, (regDate + PluginLog.SystemName2).ToCharArray()).Equals(regCode, StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }
            if (CheckSiteKeyBase32(siteKey, (regDate + PluginLog.SystemName2All).ToCharArray()).Equals(regCode, StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            return false;
        }

        #endregion
    }
}
