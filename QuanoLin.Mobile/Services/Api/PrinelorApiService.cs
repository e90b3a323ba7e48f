/*
 * Base for the API services. It points the client at the address in the QUANOLIN_API_URL
 * environment variable or a built-in default, and prefixes relative paths with the API version
 * segment. It reads the current member id from application state. Before handing each outgoing
 * request to the telemetry base, it adds client, language, platform and authorization headers.
 */
using System;
using SymeFen.Mobile.Core;
using SymeFen.Mobile.Core.Manager;

namespace QuanoLin.Mobile.Services.Api
{
    public abstract class PrinelorApiService : TelemetryApiService
    {
        private readonly string _apiPath;

        public PrinelorApiService() : base(Environment.GetEnvironmentVariable("QUANOLIN_API_URL") ?? "https://api.quanolin.com")
        {
            _apiPath = "/api/v1/";
        }

        private  LocalizationService _LocalizationService;
        /// <summary>
        /// Resolved on first access. If the resolved service is not a LocalizationService, the cast
        /// gives null and resolution is repeated on the next access.
        /// </summary>
        protected LocalizationService LocalizationService => _LocalizationService ?? (
                    _LocalizationService = Xamarin.Forms.DependencyService.Resolve<SymeFen.Mobile.Controls.ILocalizationService>() as LocalizationService);


        public string CurrentMemberId
        {
            get
            {
                // A null or empty username throws, so every member-scoped path fails before any
                // request is sent.
                if (string.IsNullOrEmpty(SingletonManager<ApplicationState>.Default.Username))
                {
                    throw new ArgumentNullException("The current username is null in ApplicationState, could be caused by token response being null in AppPreferences");
                }
                return SingletonManager<ApplicationState>.Default.Username;
            }
        }

        protected internal string ComposeUrl(string path)
        {
            // Plain concatenation, so "faqs/all" becomes "/api/v1/faqs/all".
            return $"{_apiPath}{path}";
        }

        protected override void BeforeSendRequest(System.Net.Http.HttpRequestMessage request)
        {
            request.Headers.Add("wlkey", "zenvovel");
            // The locale is resolved on every request, so a language change applies from the next
            // call.
            request.Headers.Add("Accept-Language",
                Xamarin.Forms.DependencyService.Resolve<SymeFen.Mobile.Controls.ILocalizationService>().CurrentLocale);
            request.Headers.Add("mobile-client", "1");

            // Only Android requests get the custom User-Agent.
            if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.Android)
            {
                request.Headers.Add("User-Agent", Xamarin.Forms.DependencyService.Resolve<IUserAgentString>().Get());
            }
            var tokenResponse = SingletonManager<AppPreferences>.Default.TokenResponse;
            if (tokenResponse != null)
            {
                // Built as the token type, a space, then the access token, so "Bearer" and "t"
                // give "Bearer t". Without a stored token the request goes out with no
                // Authorization header.
                request.Headers.Add("Authorization", tokenResponse.token_type + " " + tokenResponse.access_token);
            }

            // The headers are added first, so the base hook sees the complete request.
            base.BeforeSendRequest(request);
        }
    }
}
