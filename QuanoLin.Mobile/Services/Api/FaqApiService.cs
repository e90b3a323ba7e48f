/*
 * Loads FAQ items for one language. A cached list is reused only when it is unexpired and
 * non-empty; otherwise the items are fetched and cached for the configured days.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MonkeyCache.SQLite;
using QuanoLin.Data.Models;

namespace QuanoLin.Mobile.Services.Api
{
    public class FaqApiService : PrinelorApiService
    {
        private readonly string PATH = "faqs/all?isEnglish={0}&wlkey=zenvovel&forWeb=false";

        public FaqApiService()
        {
        }

        public async Task<List<FaqItem>> GetFaqItems(bool isEnglish, bool forceRefresh = false)
        {
            // The bool formats as "True" or "False", so each language gets its own URL and its own
            // cache entry.
            string path = string.Format(PATH, isEnglish);

            if (!Barrel.Current.IsExpired(path))
            {
                var resultFromCache = Barrel.Current.Get<List<FaqItem>>(path);
                // An empty or missing cached list falls through to a network fetch.
                if (resultFromCache != null && resultFromCache.Count > 0)
                {
                    return resultFromCache;
                }
            }

            var result = await base.Get<List<FaqItem>>(ComposeUrl(path));
            Barrel.Current.Add(path, result, System.TimeSpan.FromDays(AppSettings.CacheValidLengthDays));

            return result;
        }
    }
}
