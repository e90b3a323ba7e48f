// Stand-in for SymeFen.Mobile.Core (TelemetryApiService, ApiException, ApiError): written from the app's callers.
// A JSON HTTP client over one shared HttpClient; each request counts as in-flight work of the stand-in platform.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SymeFen.Mobile.Core
{
    public class ApiError
    {
        public uint ErrorCode { get; set; }
        public string Error { get; set; }
        public string Message { get; set; }
    }

    public class ApiException : Exception
    {
        public ApiException(ApiError apiError, string message) : base(message)
        {
            ApiError = apiError;
        }

        public ApiError ApiError { get; }
    }

    public abstract class TelemetryApiService
    {
        static readonly HttpClient Client = new HttpClient();
        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new DefaultContractResolver { NamingStrategy = new CamelCaseNamingStrategy() }
        };

        readonly string _baseAddress;

        protected TelemetryApiService(string baseAddress)
        {
            _baseAddress = baseAddress;
        }

        protected virtual void BeforeSendRequest(HttpRequestMessage request)
        {
        }

        protected Task<T> Get<T>(string path) => Send<T>(HttpMethod.Get, path, null);

        protected Task<T> Post<T>(string path, object body = null) => Send<T>(HttpMethod.Post, path, body);

        protected Task Post(string path, object body) => Send<string>(HttpMethod.Post, path, body);

        protected Task<T> Delete<T>(string path) => Send<T>(HttpMethod.Delete, path, null);

        async Task<T> Send<T>(HttpMethod method, string path, object body)
        {
            var request = new HttpRequestMessage(method, _baseAddress + path);
            if (body != null)
            {
                request.Content = new StringContent(JsonConvert.SerializeObject(body, Settings), Encoding.UTF8, "application/json");
            }
            BeforeSendRequest(request);
            Xamarin.Forms.StandIn.Platform.BeginWork();
            try
            {
                using (var response = await Client.SendAsync(request))
                {
                    var text = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        var status = $"{(int)response.StatusCode} {response.ReasonPhrase}";
                        var error = ReadError(text) ?? new ApiError();
                        error.Message = error.Message ?? error.Error ?? status;
                        error.Error = error.Error ?? error.Message;
                        throw new ApiException(error, error.Message);
                    }
                    if (typeof(T) == typeof(string))
                    {
                        return (T)(object)text;
                    }
                    return JsonConvert.DeserializeObject<T>(text, Settings);
                }
            }
            finally
            {
                Xamarin.Forms.StandIn.Platform.EndWork();
            }
        }

        static ApiError ReadError(string text)
        {
            try
            {
                return JsonConvert.DeserializeObject<ApiError>(text, Settings);
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
