// Stand-in for the SmartHome app's back-end servers, all in one local HTTP server: the ESB REST
// API ("slimwonen" v1.2 and v1.2dev, see Api.cs), the OpenAM OAuth2 token endpoint, the news and
// tips RSS feeds and the weather service asked by the YahooWeatherNET stand-in. Every answer is
// computed from the store read from a JSON data file (Store.cs) and from the request.
//
// Start: dotnet run --project stubs/EsbServer -- [data.json] [port]
//        (defaults: the data.json next to the project, port 5080; binds to 127.0.0.1 only)
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace SmartHome.Stubs
{
    public static class EsbServer
    {
        public const int DefaultPort = 5080;

        /// <summary>Names exactly as written (no naming policy); nulls are left out.</summary>
        internal static readonly JsonSerializerOptions Json = new()
        {
            PropertyNamingPolicy = null,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        };

        public static void Main(string[] args)
        {
            var dataFile = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "data.json");
            var port = args.Length > 1 ? int.Parse(args[1], CultureInfo.InvariantCulture) : DefaultPort;
            var app = Create(dataFile, port);
            app.Start();
            Console.WriteLine($"EsbServer: {Path.GetFullPath(dataFile)} on {string.Join(", ", app.Urls)}");
            app.WaitForShutdown();
        }

        /// <summary>
        /// Builds the server on http://127.0.0.1:port (0 picks a free port; read app.Urls after
        /// StartAsync). The caller starts and stops it.
        /// </summary>
        public static WebApplication Create(string dataFile, int port)
        {
            var store = Store.Load(dataFile);
            var builder = WebApplication.CreateEmptyBuilder(new WebApplicationOptions());
            builder.WebHost.UseKestrelCore();
            builder.Services.AddRoutingCore();
            var app = builder.Build();
            app.Urls.Add($"http://127.0.0.1:{port}");

            app.Use(async (http, next) =>
            {
                try { await next(http); }
                catch (Exception e) when (!http.Response.HasStarted)
                {
                    await Error(500, 500, "Internal server error", e.Message).ExecuteAsync(http);
                }
            });

            app.MapPost("/openam/oauth2/access_token", async http => await (await Token(http, store)).ExecuteAsync(http));
            app.MapGet("/feed/nieuws.xml", () => Rss(store, store.News));
            app.MapGet("/feed/slimwonen.xml", () => Rss(store, store.Tips));
            app.MapGet("/weather", http => Weather(http, store).ExecuteAsync(http));
            Api.Map(app.MapGroup("/slimwonen/v1.2"), store, false);
            Api.Map(app.MapGroup("/slimwonen/v1.2dev"), store, true);
            return app;
        }

        internal static string Stamp(DateTime t) => t.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);

        /// <summary>The error envelope of the app's BaseErrorModel.</summary>
        internal static IResult Error(int status, int code, string title, string detail) =>
            Results.Json(new { errors = new[] { new { code, title, detail } } }, Json, "application/json", status);

        // ---- OAuth2 (OpenAM) ----

        static async Task<IResult> Token(HttpContext http, Store store)
        {
            if (!http.Request.HasFormContentType)
                return OAuthError("invalid_request", "expected an application/x-www-form-urlencoded body");
            var form = await http.Request.ReadFormAsync();
            string Field(string name) => form[name].FirstOrDefault() ?? "";
            http.Response.Headers.CacheControl = "no-store";
            lock (store)
            {
                switch (Field("grant_type"))
                {
                    case "password":
                        var user = store.FindUser(Field("username"));
                        if (user == null || user.Password != Field("password"))
                            return OAuthError("invalid_grant", "wrong user name or password");
                        var scope = Field("scope");
                        return Issue(store, user, scope.Length > 0 ? scope : "cn clusterNumber syrelinLogin");
                    case "refresh_token":
                        if (!store.RefreshTokens.Remove(Field("refresh_token"), out var old))
                            return OAuthError("invalid_grant", "unknown or used refresh token");
                        return Issue(store, old.User, old.Scope);
                    default:
                        return OAuthError("invalid_grant", $"unsupported grant_type '{Field("grant_type")}'");
                }
            }
        }

        static IResult Issue(Store store, User user, string scope)
        {
            var access = RandomNumberGenerator.GetHexString(40, true);
            var refresh = RandomNumberGenerator.GetHexString(40, true);
            var lifetime = store.TokenLifetimeSeconds > 0 ? store.TokenLifetimeSeconds : 3600;
            store.AccessTokens[access] = new Token { User = user, Scope = scope, ExpiresUtc = DateTime.UtcNow.AddSeconds(lifetime) };
            store.RefreshTokens[refresh] = new Token { User = user, Scope = scope };
            return Results.Json(new { access_token = access, refresh_token = refresh, expires_in = lifetime, token_type = "Bearer", scope }, Json);
        }

        static IResult OAuthError(string error, string description) =>
            Results.Json(new { error, error_description = description }, Json, "application/json", 400);

        // ---- RSS 2.0 ----

        static IResult Rss(Store store, Feed feed)
        {
            var now = DateTime.Now;
            var items = feed.Items
                .Select(i => (Item: i, Date: Min(now.Date.AddDays(-i.DaysAgo).AddHours(i.Hour), now)))
                .OrderByDescending(x => x.Date)
                .Select(x => new XElement("item",
                    new XElement("title", x.Item.Title ?? ""),
                    new XElement("link", x.Item.Link ?? ""),
                    new XElement("description", x.Item.Description ?? ""),
                    new XElement("pubDate", new DateTimeOffset(x.Date).ToString("ddd, dd MMM yyyy HH:mm:ss zzz", CultureInfo.InvariantCulture))));
            var channel = new XElement("channel",
                new XElement("title", feed.Title), new XElement("link", feed.Link), new XElement("description", feed.Description), items);
            var xml = new XDocument(new XDeclaration("1.0", "utf-8", null), new XElement("rss", new XAttribute("version", "2.0"), channel));
            return Results.Text(xml.Declaration + "\n" + xml.Root, "application/rss+xml; charset=utf-8");
        }

        static DateTime Min(DateTime a, DateTime b) => a < b ? a : b;

        // ---- Weather (protocol at the top of stubs/Plugins/YahooWeather.cs) ----

        static IResult Weather(HttpContext http, Store store)
        {
            var location = http.Request.Query["location"].FirstOrDefault() ?? "";
            var city = location.Split(',')[0].Trim();
            if (city.Length == 0)
                return Error(400, 400, "Bad request", "location is required, e.g. Middelburg,NL");
            CityWeather weather;
            lock (store) weather = store.Weather.FirstOrDefault(w => string.Equals(w.City, city, StringComparison.OrdinalIgnoreCase));
            if (weather == null)
                return Error(404, 404, "Not found", $"no weather for '{city}'");
            return Results.Json(new { location = new { city = weather.City }, condition = new { temperature = weather.Temperature, code = weather.Code } }, Json);
        }
    }
}
