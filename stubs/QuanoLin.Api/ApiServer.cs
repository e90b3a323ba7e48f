// Stand-in for the QuanoLin backend host (api.quanolin.com): Kestrel on 127.0.0.1, JSON errors, JWT sessions, generated files.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SymeFen.Identity;

namespace QuanoLin.Api
{
    public static class ErrorCodes
    {
        public const uint InvalidCredentials = 0x10001001;
        public const uint ActivationRequired = 0x10001003;
        public const uint SessionExpired = 0x10001008;
        public const uint BadRequest = 0x20001001;
        public const uint NotFound = 0x20001004;
        public const uint InvalidDin = 0x20005001;
        public const uint InvalidProcedureCode = 0x20005002;
        public const uint InvalidToothCode = 0x20005003;
        public const uint NoMorePages = 0x20005005;
        public const uint ServerError = 0x20009999;
    }

    public class ApiFault : Exception
    {
        public ApiFault(int status, uint code, string error, string message = null) : base(message ?? error)
        {
            Status = status;
            Code = code;
            Error = error;
        }

        public int Status { get; }
        public uint Code { get; }
        public string Error { get; }

        public static ApiFault Bad(string error) => new ApiFault(400, ErrorCodes.BadRequest, error);

        public static ApiFault Missing(string error) => new ApiFault(404, ErrorCodes.NotFound, error);

        public static ApiFault Session(string title = "Your session has timed out.") =>
            new ApiFault(401, ErrorCodes.SessionExpired, "Your session has timed out. Please sign in again.", title + "<br>Please sign in again.");
    }

    // One request as a handler sees it: route values, query, body, and the signed-in member.
    public class Req
    {
        readonly string _body;

        internal Req(HttpContext context, ApiServer server, string body)
        {
            Context = context;
            Server = server;
            Store = server.Store;
            _body = body;
        }

        public HttpContext Context { get; }
        public ApiServer Server { get; }
        public Store Store { get; }

        public string Route(string name) => Context.GetRouteValue(name)?.ToString();

        public int RouteInt(string name) => int.TryParse(Route(name), out var i) ? i : throw ApiFault.Bad($"'{Route(name)}' is not a valid {name}.");

        public DateTime RouteDate(string name) =>
            DateTimeOffset.TryParse(Route(name), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var d)
                ? d.DateTime.Date : throw ApiFault.Bad($"'{Route(name)}' is not a valid date.");

        public string Query(string name) => Context.Request.Query[name].FirstOrDefault();

        public T Body<T>() where T : class
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(_body ?? "", Store.JsonSettings) ?? throw ApiFault.Bad("The request body is empty.");
            }
            catch (JsonException e)
            {
                throw ApiFault.Bad("The request body is not valid: " + e.Message);
            }
        }

        Account _member;

        // The member of the bearer token; the {memberId} of the path must be that member.
        public Account Member
        {
            get
            {
                if (_member != null)
                {
                    return _member;
                }
                var header = Context.Request.Headers.Authorization.FirstOrDefault() ?? "";
                var token = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7).Trim() : null;
                var member = Server.ReadToken(token);
                var id = Route("memberId");
                if (id != null && !string.Equals(id, member.Username, StringComparison.OrdinalIgnoreCase))
                {
                    throw new ApiFault(403, ErrorCodes.SessionExpired, "Access denied to this member.", "Access Denied<br>You may only see your own account.");
                }
                return _member = member;
            }
        }
    }

    public sealed class ApiServer : IDisposable
    {
        readonly WebApplication _app;
        readonly byte[] _key = RandomNumberGenerator.GetBytes(32);

        ApiServer(Store store, int port)
        {
            Store = store;
            var builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.ClearProviders();
            builder.WebHost.UseKestrel(o => o.Listen(IPAddress.Loopback, port));
            _app = builder.Build();
            _app.Use((context, next) =>
            {
                var path = context.Request.Path.Value ?? "";
                if (path.Contains("//"))
                {
                    context.Request.Path = new PathString(Regex.Replace(path, "/{2,}", "/"));
                }
                return next();
            });
            _app.UseRouting();
            Endpoints.Map(this);
            _app.MapGet("/files/{kind}/{name}", (HttpContext c) => ServeFile(c));
            _app.MapFallback((HttpContext c) => Handle(c, r => throw ApiFault.Missing($"No endpoint {c.Request.Method} {c.Request.Path}.")));
        }

        public Store Store { get; }
        public string BaseUrl { get; private set; }
        public int Port => new Uri(BaseUrl).Port;
        internal WebApplication App => _app;

        public static ApiServer Start(int port = 0, string seedPath = null)
        {
            seedPath ??= new[] { AppContext.BaseDirectory, Path.GetDirectoryName(typeof(ApiServer).Assembly.Location) }
                .Select(d => Path.Combine(d, "seed.json")).First(File.Exists);
            var server = new ApiServer(Store.Load(seedPath), port);
            Task.Run(() => server._app.StartAsync()).GetAwaiter().GetResult();
            var address = server._app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            server.BaseUrl = address.Replace("localhost", "127.0.0.1").TrimEnd('/');
            return server;
        }

        public void WaitForShutdown() => _app.WaitForShutdown();

        public void Stop() => Task.Run(async () =>
        {
            await _app.StopAsync();
            await _app.DisposeAsync();
        }).GetAwaiter().GetResult();

        public void Dispose() => Stop();

        internal void Map(string verb, string pattern, Func<Req, object> handler) =>
            _app.MapMethods("/api/v1/" + pattern, new[] { verb }, (HttpContext c) => Handle(c, handler));

        async Task Handle(HttpContext c, Func<Req, object> handler)
        {
            var body = await new StreamReader(c.Request.Body).ReadToEndAsync();
            int status = 200;
            string json;
            try
            {
                lock (Store.Sync)
                {
                    json = JsonConvert.SerializeObject(handler(new Req(c, this, body)), Store.JsonSettings);
                }
            }
            catch (Exception e)
            {
                var f = e as ApiFault ?? new ApiFault(500, ErrorCodes.ServerError, "The server could not process the request.", e.Message);
                status = f.Status;
                json = JsonConvert.SerializeObject(new { errorCode = f.Code, error = f.Error, message = f.Message });
            }
            c.Response.StatusCode = status;
            c.Response.ContentType = "application/json; charset=utf-8";
            await c.Response.WriteAsync(json);
        }

        static string B64(byte[] b) => Convert.ToBase64String(b).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        static string B64(object o) => B64(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(o)));

        public TokenResponse IssueToken(Account m)
        {
            var now = DateTimeOffset.UtcNow;
            var head = B64(new { alg = "HS256", typ = "JWT" }) + "." + B64(new
            {
                sub = m.Username,
                iat = now.ToUnixTimeSeconds(),
                exp = now.Add(Store.TokenLifetime).ToUnixTimeSeconds(),
                gen = $"{Store.Generation}.{m.SessionGeneration}",
                ngrxSessionToken = Guid.NewGuid().ToString("N"),
                ngrxHelpLineNumber = m.Card?.HelpLineNumber,
                ngrxHelpLineHours = "Monday to Friday, 8 a.m. to 8 p.m. ET"
            });
            var signature = B64(HMACSHA256.HashData(_key, Encoding.ASCII.GetBytes(head)));
            return new TokenResponse { access_token = head + "." + signature, token_type = "Bearer", expires_in = Store.TokenLifetime.TotalSeconds };
        }

        internal Account ReadToken(string token)
        {
            var parts = token?.Split('.');
            if (parts?.Length != 3 || B64(HMACSHA256.HashData(_key, Encoding.ASCII.GetBytes(parts[0] + "." + parts[1]))) != parts[2])
            {
                throw ApiFault.Session();
            }
            var p = parts[1].Replace('-', '+').Replace('_', '/');
            var claims = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(p.PadRight(p.Length + (4 - p.Length % 4) % 4, '='))));
            var m = Store.Member((string)claims["sub"]);
            if (m == null || (long)claims["exp"] <= DateTimeOffset.UtcNow.ToUnixTimeSeconds()
                || (string)claims["gen"] != $"{Store.Generation}.{m.SessionGeneration}")
            {
                throw ApiFault.Session();
            }
            return m;
        }

        static Task ServeFile(HttpContext c)
        {
            var name = c.GetRouteValue("name").ToString();
            var ext = Path.GetExtension(name).ToLowerInvariant();
            if (ext != ".pdf" && ext != ".png")
            {
                c.Response.StatusCode = 404;
                return Task.CompletedTask;
            }
            c.Response.ContentType = ext == ".pdf" ? "application/pdf" : "image/png";
            var bytes = ext == ".pdf" ? Pdf($"{c.GetRouteValue("kind")}: {Path.GetFileNameWithoutExtension(name)}") : Convert.FromBase64String(Png);
            return c.Response.Body.WriteAsync(bytes, 0, bytes.Length);
        }

        public const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==";

        // A one-page PDF whose only text is the title.
        public static byte[] Pdf(string title)
        {
            var text = Regex.Replace(title, @"[^\x20-\x7E]", "?").Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
            var stream = $"BT /F1 18 Tf 72 720 Td ({text}) Tj ET";
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                $"<< /Length {stream.Length} >>\nstream\n{stream}\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>"
            };
            var sb = new StringBuilder("%PDF-1.4\n");
            var offsets = new int[objects.Length];
            for (var i = 0; i < objects.Length; i++)
            {
                offsets[i] = sb.Length;
                sb.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }
            var xref = sb.Length;
            sb.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
            foreach (var o in offsets)
            {
                sb.Append($"{o:D10} 00000 n \n");
            }
            sb.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return Encoding.ASCII.GetBytes(sb.ToString());
        }
    }
}
