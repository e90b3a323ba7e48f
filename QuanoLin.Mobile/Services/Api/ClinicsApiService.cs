/*
 * Calls the clinic endpoints under the shared API prefix: listing by category, deleting by clinic
 * id, and searching by phone number and postal code for the signed-in member. Results come
 * straight from the base Get, Post and Delete calls with no caching.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using QuanoLin.Data.Models;
using QuanoLin.Data.Models.SubmitAClaim;

namespace QuanoLin.Mobile.Services.Api
{
    public class ClinicsApiService : PrinelorApiService
    {
        private readonly string PATH = "clinics/";
        private readonly string SEARCH_PATH = "submitaclaim/{0}/searchPractitionerByCategoryAndPhoneNumberAndPostalCode";

        public ClinicsApiService()
        {
        }

        public async Task<List<Clinic>> GetClinics(string category)
        {
            // The category is appended as a path segment, so category "C" requests
            // "/api/v1/clinics/C".
            var path = ComposeUrl(PATH + category);

            var result = await base.Get<List<Clinic>>(path);

            return result;
        }

        public Task DeleteClinic(Clinic clinic)
        {
            var url = ComposeUrl($"{PATH}{clinic.ClinicId}");
            return base.Delete<string>(url);
        }

        public async Task<List<Clinic>> SearchClinics(string category, string phoneNumber, string postalCode)
        {
            // The member id goes into the path, so this throws before any request when application
            // state holds no username.
            var url = ComposeUrl(string.Format(SEARCH_PATH, CurrentMemberId));
            var request = new SearchPractitionerByPhoneNumberAndPostalCodeRequest
            {
                Category = category,
                PhoneNumber = phoneNumber,
                PostalCode = postalCode
            };
            // The search criteria travel in the request body, not the query string.
            var result = await base.Post<List<Clinic>>(url, request);
            return result;
        }

    }
}
