/*
 * Reaches member resources: the benefit card, the prior authorization list and resource files by
 * type. It also turns a relative file URL into an absolute one on the configured host. Only the
 * benefit card goes through the cache, which is read on request and always rewritten after a
 * fetch. The other lists are fetched fresh on each call.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MonkeyCache.SQLite;
using QuanoLin.Data.Models;
using QuanoLin.Data.Models.FileUrls;
using QuanoLin.Data.Models.Member;

namespace QuanoLin.Mobile.Services.Api
{
    public class ResourcesApiService : PrinelorApiService
    {
        private readonly string RESOURCES_BENEFITCARD_PATH = "/members/{0}/BenefitCard";
        private readonly string RESOURCES_PRIORAUTH_PATH = "/members/{0}/priorauthlist";
        private readonly string RESOURCES_MEMBER_PATH = "/resources/{0}/{1}";

        public ResourcesApiService()
        {
        }

        public string GetComposedURL(string url)
        {
            string serviceUrl = null;
            if (url.ToLower().Contains("http://") || url.ToLower().Contains("https://"))
            {
                serviceUrl = url;
            }
            else
                serviceUrl = string.Format("{0}{1}", System.Environment.GetEnvironmentVariable("QUANOLIN_API_URL") ?? "https://api.quanolin.com", url);
            return serviceUrl;
        }

        public async Task<List<MemberPriorAuth>> GetPriorAuths()
        {
            var path = string.Format(RESOURCES_PRIORAUTH_PATH, CurrentMemberId);
            // Fetched each time, with no cache read or write.
            return await base.Get<List<MemberPriorAuth>>(ComposeUrl(path));
        }

        public void ClearPriorAuthCache()
        {
            var path = string.Format(RESOURCES_PRIORAUTH_PATH, CurrentMemberId);
            Barrel.Current.Empty(path);
        }

        public async Task<MemberBenefitCard> GetMemberBenefitCard(bool useCache = false)
        {
            var path = string.Format(RESOURCES_BENEFITCARD_PATH, CurrentMemberId);

            // The cache is read only when useCache is set, and the fetched card always replaces
            // the cached copy.
            if (useCache && !Barrel.Current.IsExpired(path))
            {
                return Barrel.Current.Get<MemberBenefitCard>(path);
            }

            var result = await base.Get<MemberBenefitCard>(ComposeUrl(path));
            Barrel.Current.Add(path, result, System.TimeSpan.FromDays(AppSettings.CacheValidLengthDays));
            return result;
        }

        public void ClearBeneftiCardCache()
        {
            var path = string.Format(RESOURCES_BENEFITCARD_PATH, CurrentMemberId);
            // Must format the same template and member id as GetMemberBenefitCard, so the emptied
            // key matches the one that method writes.
            Barrel.Current.Empty(path);
        }

        public async Task<List<MemberResourceFile>> GetResourceFiles(string fileType)
        {
            // The file type becomes the last path segment, after the member id.
            var path = string.Format(RESOURCES_MEMBER_PATH, CurrentMemberId, fileType);
            return await base.Get<List<MemberResourceFile>>(ComposeUrl(path));
        }
    }
}
