/*
 * Shared holder, reached through SingletonManager, that creates one instance each of the account,
 * claims, clinics, content, FAQ, member and resources API clients when it is built, and hands out
 * those same instances afterwards.
 */
using QuanoLin.Mobile.Services.Api;
using SymeFen.Mobile.Core.Manager;

namespace QuanoLin.Mobile
{
    public class ApiServicesManager
    {
        public static ApiServicesManager Default => SingletonManager<ApiServicesManager>.Default;

        public AccountApiService AccountApiService { get; } = new AccountApiService();

        public ClaimsApiService ClaimsApiService { get; } = new ClaimsApiService();

        public ClinicsApiService ClinicsApiService { get; } = new ClinicsApiService();

        /// <summary>
        /// The content client is exposed under the name ContentCacheService, so callers must use
        /// that name.
        /// </summary>
        public ContentApiService ContentCacheService { get; } = new ContentApiService();

        public FaqApiService FaqApiService { get; } = new FaqApiService();

        public MemberApiService MemberApiService { get; } = new MemberApiService();

        public ResourcesApiService ResourcesApiService { get; } = new ResourcesApiService();
    }
}
