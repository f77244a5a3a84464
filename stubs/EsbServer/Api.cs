// Part of the ESB stand-in (see Program.cs): the "slimwonen" REST API the app reaches through
// RestService (paths of 001_SmartHome/src/Common/RestConstants.cs). Every call needs an
// X-Client-Id header and a bearer token from the OAuth endpoint. v1.2 acts on that token's user;
// v1.2dev takes only the support account's token with the DEV client id and acts on the customer
// whose cluster id the X-Cluster-Id header carries.
// Answers are {"meta":{..},"data":..}; errors are {"errors":[{"code","title","detail"}]}.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace SmartHome.Stubs
{
    internal sealed class ApiError : Exception
    {
        public ApiError(int status, string title, string detail, int code = 0) : base(detail)
        {
            Status = status;
            Title = title;
            Code = code == 0 ? status : code;
        }

        public int Status { get; }
        public int Code { get; }
        public string Title { get; }

        public static ApiError NotFound(string what) => new(404, "Not found", what + " not found");
        public static ApiError BadRequest(string detail) => new(400, "Bad request", detail);
    }

    /// <summary>One authorised REST call: the user, the route and query values and the JSON body.</summary>
    internal sealed class Call
    {
        readonly string _body;

        public Call(HttpContext http, User user, string body, DateTime now)
        {
            Http = http;
            User = user;
            _body = body;
            Now = now;
        }

        public HttpContext Http { get; }
        public User User { get; }
        public DateTime Now { get; }

        public string Route(string name) => Http.Request.RouteValues[name]?.ToString() ?? "";

        /// <summary>Query value by name (any case).</summary>
        public string Query(string name) => Http.Request.Query[name].FirstOrDefault();

        /// <summary>A member of the JSON object body (name in any case); 400 when absent or of another kind.</summary>
        public JsonNode Body(string name, JsonValueKind kind)
        {
            JsonObject body;
            try { body = JsonNode.Parse(_body ?? "") as JsonObject; }
            catch (JsonException) { body = null; }
            if (body == null) throw ApiError.BadRequest("the body must be a JSON object");
            var node = body.FirstOrDefault(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)).Value;
            var actual = node?.GetValueKind();
            var ok = kind == JsonValueKind.True ? actual is JsonValueKind.True or JsonValueKind.False : actual == kind;
            if (!ok) throw ApiError.BadRequest($"the body needs \"{name}\" ({(kind == JsonValueKind.True ? "bool" : kind.ToString().ToLowerInvariant())})");
            return node;
        }
    }

    internal static class Api
    {
        static readonly string[] Intervals = { "quarter", "hour", "day", "month" };
        const int MaxBuckets = 20000;

        public static void Map(RouteGroupBuilder g, Store s, bool dev)
        {
            void Get(string path, Func<Call, object> h) => g.MapGet(path, (HttpContext http) => Handle(http, s, dev, h));
            void Put(string path, Func<Call, object> h) => g.MapPut(path, (HttpContext http) => Handle(http, s, dev, h));
            void Post(string path, Func<Call, object> h) => g.MapPost(path, (HttpContext http) => Handle(http, s, dev, h));

            Get("/users/profiles", c => new
            {
                type = "profiles",
                id = c.User.Name,
                attributes = new { insight = c.User.Insight, internet = Internet(c.User) },
            });

            // Devices and usage
            Get("/devices", c =>
            {
                var type = c.Query("deviceType");
                return c.User.Devices.Where(d => string.IsNullOrEmpty(type) || string.Equals(d.DeviceType, type, StringComparison.OrdinalIgnoreCase))
                    .Select(DeviceJson).ToList();
            });
            Get("/devices/measurements", c => c.User.Devices.Select(d => new
            {
                type = "measurements",
                id = d.Id,
                attributes = new
                {
                    deviceId = d.Id,
                    deviceModel = d.DeviceType,
                    energyType = d.EnergyType,
                    name = d.Name,
                    isProducer = d.IsProducer,
                    measurement = new { value = Math.Round(d.Index, 3), unit = d.IndexUnit, timestamp = EsbServer.Stamp(d.Readings.End) },
                },
            }).ToList());
            Get("/devices/{id}/state", c => PlugState(FindDevice(c)));
            Put("/devices/{id}/state", c =>
            {
                var device = FindDevice(c);
                var on = c.Body("on", JsonValueKind.True).GetValue<bool>();
                var ok = device.IsOnline && device.IsSwitchable;
                if (ok) device.IsSwitchedOn = on; // readings up to now were added before this call, so the change counts from now
                return new { success = ok };
            });
            Get("/devices/{id}/usage", c => Usage(c, new List<Device> { FindDevice(c) }));
            Get("/devices/{id}/usage/{period}", c => Accumulated(c, FindDevice(c), c.Route("period")));
            Get("/usage", c =>
            {
                var ids = (c.Query("deviceId") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                if (ids.Length == 0) throw ApiError.BadRequest("deviceId is required (comma-separated ids)");
                return Usage(c, ids.Distinct().Select(id => FindDevice(c, id)).ToList());
            });

            // Thermostats
            Get("/thermostats", c => c.User.Thermostats.Select(t => new
            {
                type = "thermostats",
                id = t.Id,
                attributes = new { isOnline = t.IsOnline, lowerLimit = t.LowerLimit, upperLimit = t.UpperLimit, name = t.Name, model = t.Model, comfortValue = t.ComfortValue, restValue = t.RestValue },
            }).ToList());
            Get("/thermostats/{id}/state", c =>
            {
                var t = FindThermostat(c);
                return new { type = "state", id = t.Id, attributes = new { setpoint = t.Setpoint, roomTemperature = t.Room(c.Now) } };
            });
            Put("/thermostats/{id}/state", c =>
            {
                var t = FindThermostat(c);
                var wanted = c.Body("setpoint", JsonValueKind.Number).GetValue<double>();
                if (!t.IsOnline) return new { success = false };
                t.Room(c.Now); // the room followed the old set point until now
                t.Setpoint = Math.Clamp(wanted, t.LowerLimit, t.UpperLimit);
                return new { success = true };
            });
            Get("/thermostats/{id}/schedules", c =>
            {
                var t = FindThermostat(c);
                return t.Schedule
                    .Select(e => (At: Next(c.Now, TimeSpan.ParseExact(e.Time, "hh\\:mm", CultureInfo.InvariantCulture)), e.Setpoint))
                    .OrderBy(x => x.At)
                    .Select((x, i) => new { type = "schedules", id = (i + 1).ToString(CultureInfo.InvariantCulture), attributes = new { dateTime = EsbServer.Stamp(x.At), setpoint = x.Setpoint } })
                    .ToList();
            });
            Get("/thermostats/{id}/measurements", c =>
            {
                var t = FindThermostat(c);
                return Buckets(c, new[] { t.SetpointSeries }, (from, to) =>
                {
                    var (setSum, n) = t.SetpointSeries.Sum(from, to);
                    var (tempSum, _) = t.TemperatureSeries.Sum(from, to);
                    return n == 0 ? null : new
                    {
                        type = "measurements",
                        id = EsbServer.Stamp(from),
                        attributes = new { setpoint = Math.Round(setSum / n, 1), temperature = Math.Round(tempSum / n, 1), startTimestamp = EsbServer.Stamp(from), endTimestamp = EsbServer.Stamp(to) },
                    };
                });
            });

            // Modems
            Get("/modems/{mac}", c => ModemJson(FindModem(c)));
            Get("/modems/{mac}/state", c =>
            {
                var m = FindModem(c);
                return new[] { new { type = "modemstate", id = m.MacAddress, attributes = new { ssids = m.Ssids, router = new { wifiCapable = m.WifiCapable, adviceCategories = m.AdviceCategories } } } };
            });
            Get("/modems/{mac}/blacklist", c => BlacklistJson(FindModem(c)));
            Put("/modems/{mac}/blacklist", c =>
            {
                var m = FindModem(c);
                m.Blacklist.On = c.Body("on", JsonValueKind.True).GetValue<bool>();
                return BlacklistAnswer(m, true);
            });
            Put("/modems/{mac}/blacklist/{client}", c =>
            {
                var m = FindModem(c);
                var mac = c.Route("client");
                var block = c.Body("on", JsonValueKind.True).GetValue<bool>();
                var known = Clients(m).FirstOrDefault(x => SameMac(x.MacAddress, mac));
                var blocked = m.Blacklist.Blocked.FirstOrDefault(x => SameMac(x.MacAddress, mac));
                if (block && known == null) return BlacklistAnswer(m, false);
                if (!block && blocked == null) return BlacklistAnswer(m, known != null);
                if (block && blocked == null) m.Blacklist.Blocked.Add(new BlockedClient { Name = known.Name, MacAddress = known.MacAddress });
                if (!block) m.Blacklist.Blocked.Remove(blocked);
                return BlacklistAnswer(m, true);
            });

            // Shop and goals
            Get("/products", c => s.Products.Select(p => new
            {
                type = "products",
                id = p.Id,
                attributes = new { reference = p.Reference, title = p.Title, name = p.Name, price = p.Price },
            }).ToList());
            Post("/orders", c =>
            {
                var productId = c.Body("productId", JsonValueKind.String).GetValue<string>();
                var product = s.Products.FirstOrDefault(p => p.Id == productId) ?? throw ApiError.NotFound($"product '{productId}'");
                var orderId = (++s.LastOrderId).ToString(CultureInfo.InvariantCulture);
                return new { type = "orders", id = orderId };
            });
            Get("/goalusage", c => c.User.Goals.OrderBy(x => x.Month).Select(x => new
            {
                type = "goalusage",
                id = $"{c.Now.Year:D4}-{x.Month:D2}",
                attributes = new { year = c.Now.Year, month = x.Month, electricity = x.Electricity, gas = x.Gas },
            }).ToList());

            g.MapFallback((HttpContext http) => Handle(http, s, dev, c => throw ApiError.NotFound($"path '{http.Request.Path}'")));
        }

        /// <summary>Platform status, client id and token checks, then the handler under the store lock.</summary>
        static async Task Handle(HttpContext http, Store s, bool dev, Func<Call, object> handler)
        {
            var hasBody = http.Request.ContentLength > 0 || http.Request.Headers.TransferEncoding.Count > 0;
            var body = hasBody ? await new StreamReader(http.Request.Body).ReadToEndAsync() : null;
            await Answer(http, s, dev, handler, body).ExecuteAsync(http);
        }

        static IResult Answer(HttpContext http, Store s, bool dev, Func<Call, object> handler, string body)
        {
            try
            {
                lock (s)
                {
                    var now = DateTime.Now;
                    var user = Authorize(http, s, dev);
                    user.Advance(now);
                    var data = handler(new Call(http, user, body, now));
                    var size = data is System.Collections.ICollection list ? list.Count : 1;
                    return Results.Json(new { meta = new { code = 200, size, timestamp = EsbServer.Stamp(now) }, data }, EsbServer.Json);
                }
            }
            catch (ApiError e)
            {
                return EsbServer.Error(e.Status, e.Code, e.Title, e.Message);
            }
        }

        static User Authorize(HttpContext http, Store s, bool dev)
        {
            switch ((s.PlatformStatus ?? "ok").ToLowerInvariant())
            {
                case "maintenance": throw new ApiError(503, "Maintenance", "the platform is down for maintenance", 5002);
                case "unavailable": throw new ApiError(503, "Platform unavailable", "the platform is unavailable", 5001);
            }
            if (string.IsNullOrEmpty(http.Request.Headers["X-Client-Id"].FirstOrDefault()))
                throw new ApiError(401, "Unauthorized", "the X-Client-Id header is missing");
            var header = http.Request.Headers.Authorization.FirstOrDefault() ?? "";
            if (!header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
                throw new ApiError(401, "Unauthorized", "a bearer token is required");
            var key = header.Substring(7).Trim();
            if (!s.AccessTokens.TryGetValue(key, out var token))
                throw new ApiError(401, "Unauthorized", "the access token is not valid");
            if (token.ExpiresUtc <= DateTime.UtcNow)
            {
                s.AccessTokens.Remove(key);
                throw new ApiError(401, "Unauthorized", "the access token has expired");
            }
            if (!dev)
                return token.User.Support ? throw new ApiError(403, "Forbidden", "the support account has no data of its own") : token.User;
            if (!token.User.Support || http.Request.Headers["X-Client-Id"].FirstOrDefault() != s.DevClientId)
                throw new ApiError(403, "Forbidden", "v1.2dev takes the support account with the DEV client id");
            var cluster = http.Request.Headers["X-Cluster-Id"].FirstOrDefault();
            return s.Users.FirstOrDefault(u => !u.Support && u.ClusterId != null && string.Equals(u.ClusterId, cluster, StringComparison.OrdinalIgnoreCase))
                ?? throw new ApiError(403, "Forbidden", $"no customer with cluster id '{cluster}'");
        }

        // ---- devices ----

        static Device FindDevice(Call c, string id = null)
        {
            id ??= c.Route("id");
            return c.User.Devices.FirstOrDefault(d => d.Id == id) ?? throw ApiError.NotFound($"device '{id}'");
        }

        static object DeviceJson(Device d)
        {
            var attributes = new Dictionary<string, object>
            {
                ["energyType"] = d.EnergyType,
                ["DeviceType"] = d.DeviceType,
                ["name"] = d.Name,
                ["serialNumber"] = d.SerialNumber,
                ["applianceType"] = d.ApplianceType,
                ["isCentralMeter"] = d.IsCentralMeter,
                ["isSwitchable"] = d.IsSwitchable,
                ["isOnline"] = d.IsOnline,
                ["isProducer"] = d.IsProducer,
                ["isSwitchedOn"] = d.IsSwitchedOn,
                ["isLiveUsageEnabled"] = d.IsLiveUsageEnabled,
                ["index"] = new { value = Math.Round(d.Index, 3), unit = d.IndexUnit, timestamp = EsbServer.Stamp(d.Readings.End) },
            };
            foreach (var key in attributes.Where(a => a.Value == null).Select(a => a.Key).ToList()) attributes.Remove(key);
            return new { type = "devices", id = d.Id, attributes };
        }

        static object PlugState(Device d) =>
            new { type = "state", id = d.Id, attributes = new { isOnline = d.IsOnline, isSwitchedOn = d.IsSwitchedOn } };

        static object UsageItem(string id, DateTime from, DateTime to, double value, string unit, double? cost) => new
        {
            type = "usage",
            id,
            attributes = new { value = Math.Round(value, 4), unit, cost = cost.HasValue ? Math.Round(cost.Value, 4) : (double?)null, startTimestamp = EsbServer.Stamp(from), endTimestamp = EsbServer.Stamp(to) },
        };

        /// <summary>Usage per interval bucket in [from, to), summed over the devices.</summary>
        static object Usage(Call c, List<Device> devices)
        {
            var unit = devices[0].Unit;
            if (devices.Any(d => d.Unit != unit)) throw ApiError.BadRequest("the devices measure in different units");
            return Buckets(c, devices.Select(d => d.Readings), (from, to) =>
            {
                double value = 0, cost = 0;
                var n = 0;
                foreach (var d in devices)
                {
                    var (sum, count) = d.Readings.Sum(from, to);
                    value += sum;
                    cost += d.Cost(sum);
                    n += count;
                }
                return n == 0 ? null : UsageItem(EsbServer.Stamp(from), from, to, value, unit, cost);
            });
        }

        /// <summary>Walks the interval buckets of [from, to) that hold readings; make returns null to skip one.</summary>
        static List<object> Buckets(Call c, IEnumerable<Series> series, Func<DateTime, DateTime, object> make)
        {
            var interval = (c.Query("interval") ?? "").ToLowerInvariant();
            if (!Intervals.Contains(interval)) throw ApiError.BadRequest("interval must be quarter, hour, day or month");
            var from = Date(c, "from");
            var to = Date(c, "to");
            if (to < from) throw ApiError.BadRequest("to lies before from");
            var first = series.Min(x => x.Start);
            var last = series.Max(x => x.End);
            var result = new List<object>();
            for (var start = Floor(from > first ? from : first, interval); start < to && start < last; start = Step(start, interval))
            {
                var item = make(start, Step(start, interval));
                if (item == null) continue;
                if (result.Count == MaxBuckets) throw ApiError.BadRequest($"more than {MaxBuckets} buckets; ask for a shorter range or a longer interval");
                result.Add(item);
            }
            return result;
        }

        static DateTime Date(Call c, string name)
        {
            var text = c.Query(name);
            if (DateTime.TryParseExact(text, "yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var value))
                return value;
            throw ApiError.BadRequest($"{name} must be a local time yyyy-MM-ddTHH:mm:ss");
        }

        static DateTime Floor(DateTime t, string interval) => interval switch
        {
            "quarter" => new DateTime(t.Ticks - t.Ticks % Series.Quarter.Ticks),
            "hour" => new DateTime(t.Year, t.Month, t.Day, t.Hour, 0, 0),
            "day" => t.Date,
            _ => new DateTime(t.Year, t.Month, 1),
        };

        static DateTime Step(DateTime t, string interval) => interval switch
        {
            "quarter" => t + Series.Quarter,
            "hour" => t.AddHours(1),
            "day" => t.AddDays(1),
            _ => t.AddMonths(1),
        };

        /// <summary>Usage now (W), or accumulated since the start of today, this week, month or year.</summary>
        static object Accumulated(Call c, Device d, string period)
        {
            var today = c.Now.Date;
            if (period.Equals("now", StringComparison.OrdinalIgnoreCase))
            {
                if (d.IsVolume) throw ApiError.BadRequest($"device '{d.Id}' has no live power");
                if (d.Readings.Count == 0) return new List<object>();
                // The latest reading is the quarter being measured now; a plug that is off or offline draws 0 W.
                var quarter = Floor(c.Now, "quarter");
                var watt = d.Reading(quarter) * 4;
                return new List<object> { UsageItem("now", quarter, c.Now, Math.Round(watt, 1), "W", null) };
            }
            DateTime start = period.ToLowerInvariant() switch
            {
                "today" => today,
                "this-week" => today.AddDays(-(((int)today.DayOfWeek + 6) % 7)),
                "this-month" => new DateTime(today.Year, today.Month, 1),
                "this-year" => new DateTime(today.Year, 1, 1),
                _ => throw ApiError.NotFound($"usage period '{period}'"),
            };
            var (sum, n) = d.Readings.Sum(start, d.Readings.End);
            if (n == 0) return new List<object>();
            return new List<object> { UsageItem(period.ToLowerInvariant(), start, d.Readings.End, sum, d.Unit, d.Cost(sum)) };
        }

        // ---- thermostats ----

        static Thermostat FindThermostat(Call c)
        {
            var id = c.Route("id");
            return c.User.Thermostats.FirstOrDefault(t => t.Id == id) ?? throw ApiError.NotFound($"thermostat '{id}'");
        }

        /// <summary>The next time after now that a daily schedule entry comes round.</summary>
        static DateTime Next(DateTime now, TimeSpan timeOfDay)
        {
            var at = now.Date + timeOfDay;
            return at > now ? at : at.AddDays(1);
        }

        // ---- modems ----

        static object Internet(User u) => u.Internet == null ? null : new InternetPart
        {
            IsValid = u.Internet.IsValid,
            MacAddresses = u.Internet.MacAddresses ?? u.Modems.Select(m => m.MacAddress).ToList(),
        };

        static bool SameMac(string a, string b) =>
            string.Equals(a?.Replace(":", "").Replace("-", ""), b?.Replace(":", "").Replace("-", ""), StringComparison.OrdinalIgnoreCase);

        static Modem FindModem(Call c)
        {
            var mac = c.Route("mac");
            return c.User.Modems.FirstOrDefault(m => SameMac(m.MacAddress, mac)) ?? throw ApiError.NotFound($"modem '{mac}'");
        }

        static object ModemJson(Modem m) => new
        {
            type = "modems",
            id = m.MacAddress,
            attributes = new { isOnline = m.IsOnline, profile = m.Profile, speedUp = m.SpeedUp, speedDown = m.SpeedDown },
        };

        static IEnumerable<Client> Clients(Modem m) => m.Ssids.SelectMany(x => x.Clients ?? new List<Client>());

        static object BlacklistJson(Modem m)
        {
            var clients = Clients(m).ToList();
            var blocked = m.Blacklist.Blocked.Select(b => new
            {
                name = b.Name ?? clients.FirstOrDefault(x => SameMac(x.MacAddress, b.MacAddress))?.Name,
                macAddress = b.MacAddress,
                isConnectedToModem = clients.Any(x => x.IsActive && SameMac(x.MacAddress, b.MacAddress)),
            }).ToList();
            var connected = clients
                .Where(x => x.IsActive && !m.Blacklist.Blocked.Any(b => SameMac(b.MacAddress, x.MacAddress)))
                .GroupBy(x => x.MacAddress?.ToUpperInvariant()).Select(grp => grp.First())
                .Select(x => new { name = x.Name, macAddress = x.MacAddress, isConnectedToModem = true })
                .ToList();
            return new { type = "blacklist", id = m.MacAddress, attributes = new { on = m.Blacklist.On, clients = new { blocked, connected } } };
        }

        static object BlacklistAnswer(Modem m, bool ok) =>
            new { type = "blacklist", id = m.MacAddress, attributes = new { success = ok ? "ok" : "" } };
    }
}
