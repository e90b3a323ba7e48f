/*
 * Fetches member-scoped data: HCSA, pension, benefit and member summaries, benefit history and
 * details, and a combined mobile summary. Each member-scoped call builds its relative path from
 * the current member id and uses that path as its cache key, so entries are kept per member.
 * Methods with a useCache flag read the cache only when asked, but always rewrite it after
 * fetching. The Clear methods empty single entries. GetMobileSummary skips the cache and instead
 * publishes its parts into the shared application state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MonkeyCache.SQLite;
using QuanoLin.Data.Models;
using QuanoLin.Data.Models.Mobile;
using QuanoLin.Data.Models.Pension;
using SymeFen.Mobile.Core.Manager;

namespace QuanoLin.Mobile.Services.Api
{
    public class MemberApiService : PrinelorApiService
    {
        private readonly string PENSION_SUMMARY_PATH = "members/{0}/pension";
        private readonly string BENEFIT_HISTORY_PATH = "members/{0}/benefits/{1}/{2}/history";
        private readonly string BENEFIT_DETAIL_PATH = "members/{0}/{1}/{2}/benefitDetails";
        private readonly string BENEFIT_SUMMARY_PATH = "members/{0}/benefits";
        private readonly string HCSA_SUMMARY_PATH = "members/{0}/healthCareSpendingAccount";
        private readonly string MEMBER_SUMMARY_PATH = "members/{0}/summary";
        private readonly string MOBILE_SUMMARY_PATH = "mobile/summary";

        public MemberApiService()
        {
        }

        public void ClearHCSASummaryCache()
        {
            // Must format the same template and member id as GetHCSASummary, so the emptied key
            // matches the one that method writes.
            var path = string.Format(HCSA_SUMMARY_PATH, CurrentMemberId);
            Barrel.Current.Empty(path);
        }

        public async Task<List<HCSASummary>> GetHCSASummary(bool useCache = false)
        {
            var path = string.Format(HCSA_SUMMARY_PATH, CurrentMemberId);
            // useCache defaults to false, so a plain call always goes to the network, yet it still
            // overwrites the cached entry for later cached reads.
            if (useCache && !Barrel.Current.IsExpired(path))
            {
                return Barrel.Current.Get<List<HCSASummary>>(path);
            }

            var result = await base.Get<List<HCSASummary>>(ComposeUrl(path));
            Barrel.Current.Add(path, result, System.TimeSpan.FromDays(AppSettings.CacheValidLengthDays));

            return result;
        }


        public async Task<PensionDetails> GetPension(bool useCache = false)
        {
            var path = string.Format(PENSION_SUMMARY_PATH, CurrentMemberId);
            if (useCache && !Barrel.Current.IsExpired(path))
            {
                return Barrel.Current.Get<PensionDetails>(path);
            }

            var result = await base.Get<PensionDetails>(ComposeUrl(path));
            Barrel.Current.Add(path, result, System.TimeSpan.FromDays(AppSettings.CacheValidLengthDays));

            return result;
        }

        public async Task<MemberSummary> GetMemberSummary()
        {
            var path = string.Format(MEMBER_SUMMARY_PATH, CurrentMemberId);

            // Unlike the flagged methods, this reads the cache whenever its entry is unexpired. No
            // method here empties that entry, so a cached summary is served until it expires.
            if (!Barrel.Current.IsExpired(path))
            {
                return Barrel.Current.Get<MemberSummary>(path);
            }

            var result = await base.Get<MemberSummary>(ComposeUrl(path));
            Barrel.Current.Add(path, result, System.TimeSpan.FromDays(AppSettings.CacheValidLengthDays));
            return result;
        }

        public async Task<List<BenefitSummary>> GetBenefitSummary(bool useCache = false)
        {
            var path = string.Format(BENEFIT_SUMMARY_PATH, CurrentMemberId);
            if (useCache && !Barrel.Current.IsExpired(path))
            {
                return Barrel.Current.Get<List<BenefitSummary>>(path);
            }

            var result = await base.Get<List<BenefitSummary>>(ComposeUrl(path));
            Barrel.Current.Add(path, result, System.TimeSpan.FromDays(AppSettings.CacheValidLengthDays));

            return result;
        }

        public void ClearPensionSummaryCache()
        {
            var path = string.Format(PENSION_SUMMARY_PATH, CurrentMemberId);
            Barrel.Current.Empty(path);
        }

        public void ClearBenefitSummaryCache()
        {
            var path = string.Format(BENEFIT_SUMMARY_PATH, CurrentMemberId);
            Barrel.Current.Empty(path);
        }
        public async Task<List<BenefitHistory>> GetBenefitHistory(int dependentId, string benefitType)
        {
            // The path order is member, dependent, then benefit type, so dependent 2 and type "T"
            // give "members/{id}/benefits/2/T/history".
            var path = string.Format(BENEFIT_HISTORY_PATH, CurrentMemberId, dependentId, benefitType);

            // Entries are keyed per member, dependent and benefit type, and are served whenever
            // unexpired.
            if (!Barrel.Current.IsExpired(path))
            {
                return Barrel.Current.Get<List<BenefitHistory>>(path);
            }

            var result = await base.Get<List<BenefitHistory>>(ComposeUrl(path));
            Barrel.Current.Add(path, result, System.TimeSpan.FromDays(AppSettings.CacheValidLengthDays));
            return result;
        }

        public async Task<BenefitDetails> GetBenefitDetails(int benefitId, int dependentId)
        {
            // The benefit id comes before the dependent id, matching the parameter order, whereas
            // history paths put the dependent first.
            var path = string.Format(BENEFIT_DETAIL_PATH, CurrentMemberId, benefitId, dependentId);

            if (!Barrel.Current.IsExpired(path)) 
            {
                return Barrel.Current.Get<BenefitDetails>(path);
            }

            var result = await base.Get<BenefitDetails>(ComposeUrl(path));
            Barrel.Current.Add(path, result, System.TimeSpan.FromDays(AppSettings.CacheValidLengthDays));
            return result;
        }

        public async Task<MobileSummary> GetMobileSummary()
        {
            // Always fetched fresh and never cached.
            var result = await base.Get<MobileSummary>(ComposeUrl(MOBILE_SUMMARY_PATH));

            // Each part replaces the matching field of the shared application state that other
            // code reads. The benefit types are published last, after reordering.
            SingletonManager<ApplicationState>.Default.MemberSummary = result.MemberSummary;
            SingletonManager<ApplicationState>.Default.UserProfile = result.UserProfile;
            SingletonManager<ApplicationState>.Default.ClaimsSummary = result.ClaimsSummary;
            SingletonManager<ApplicationState>.Default.ClaimsFilters = result.FilterDetails;
            SingletonManager<ApplicationState>.Default.Claims = result.Claims;
            SingletonManager<ApplicationState>.Default.BenefitPaidSummary = result.BenefitSpendSummary;

            //To put Extrended Health Care - Others to LAST ===============
            {
                // Matched on the exact English names. If either entry is absent, the list order is
                // left untouched.
                var ExtendedHealthCareBenefitType = result.BenefitTypes.FirstOrDefault(
                    t => t.NameEnglish == "Extended Health Care");
                if (ExtendedHealthCareBenefitType != null)
                {
                    var otherExtendedHealthCareCatgory = ExtendedHealthCareBenefitType.ExtendedHealthCareTypes.FirstOrDefault(
                    t => t.NameEnglish == "Other Extended Health");
                    if (otherExtendedHealthCareCatgory != null)
                    {
                        // Removing and re-adding moves the entry to the end, so with O as the
                        // "Other Extended Health" entry, [O, A, B] becomes [A, B, O].
                        ExtendedHealthCareBenefitType.ExtendedHealthCareTypes.Remove(otherExtendedHealthCareCatgory);
                        ExtendedHealthCareBenefitType.ExtendedHealthCareTypes.Add(otherExtendedHealthCareCatgory);
                    }
                }

                }
            //END..To put Extrended Health Care - Others to LAST 

            SingletonManager<ApplicationState>.Default.BenefitTypes = result.BenefitTypes;

            return result;
        }
    }
}
