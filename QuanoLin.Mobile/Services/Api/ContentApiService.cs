/*
 * Fetches all content items. An unexpired cached copy is served unless force is set; fresh results
 * are stored for the configured number of days.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MonkeyCache.SQLite;
using QuanoLin.Data.Models;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.Services.Api
{
    public class ContentApiService : PrinelorApiService
    {
        private readonly string CONTENT_PATH = "content/all?wlkey=zenvovel";

        public ContentApiService()
        {
        }

        public async Task<List<ContentItem>> GetContent(bool force = false)
        {
            try
            {
                // The cache key is the bare relative path, while the request itself uses the
                // composed URL with the API prefix.
                if (!force && !Barrel.Current.IsExpired(CONTENT_PATH))
                {
                    return Barrel.Current.Get<List<ContentItem>>(CONTENT_PATH);
                }


                var result = await base.Get<List<ContentItem>>(ComposeUrl(CONTENT_PATH));
                Barrel.Current.Add(CONTENT_PATH, result, TimeSpan.FromDays(AppSettings.CacheValidLengthDays));
                return result;
            }
            // if content fails to load or is not accessable return empty list
            catch (ApiException) { return new List<ContentItem>(0); }
        }
    }
}
