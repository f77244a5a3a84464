// Part of the ESB stand-in (see Program.cs): the in-memory store read from the JSON data file
// (users with their profile, devices, thermostats, modems and goals; products; both RSS feeds;
// the weather per city) and the 15-minute reading series that usage answers are summed from.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SmartHome.Stubs
{
    public sealed class Store
    {
        public string PlatformStatus { get; set; } = "ok";
        public int TokenLifetimeSeconds { get; set; } = 3600;
        /// <summary>The ESB client id the app sends to v1.2dev while impersonating.</summary>
        public string DevClientId { get; set; }
        /// <summary>Days of readings before start-up (rounded back to the 1st of that month); 1130 covers 3 years of months.</summary>
        public int HistoryDays { get; set; } = 1130;
        public List<User> Users { get; set; } = new();
        public List<Product> Products { get; set; } = new();
        public Feed News { get; set; } = new();
        public Feed Tips { get; set; } = new();
        public List<CityWeather> Weather { get; set; } = new();

        [JsonIgnore] public Dictionary<string, Token> AccessTokens { get; } = new();
        [JsonIgnore] public Dictionary<string, Token> RefreshTokens { get; } = new();
        [JsonIgnore] public int LastOrderId { get; set; } = 100000;

        static readonly string[] EnergyTypes = { "Electricity", "Gas", "Water", "ElectricityProduction", "Heat", "ElectricTransport", "Activation", "Unknown" };
        static readonly string[] DeviceTypes = { "SmartMeter", "SmartPlug" };

        public static Store Load(string path)
        {
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
            var store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path), options) ?? throw new InvalidDataException("empty data file");
            var now = DateTime.Now;
            var first = now.Date.AddDays(-Math.Max(1, store.HistoryDays));
            var start = new DateTime(first.Year, first.Month, 1);
            foreach (var user in store.Users)
            {
                Check(!string.IsNullOrEmpty(user.Name) && user.Password != null, "a user needs name and password");
                foreach (var d in user.Devices)
                {
                    d.EnergyType = Pick(EnergyTypes, d.EnergyType, $"energyType of device {d.Id}");
                    d.DeviceType = Pick(DeviceTypes, d.DeviceType, $"DeviceType of device {d.Id}");
                    Check(d.Id != null && d.Hourly?.Length == 24, $"device {d.Id} needs an id and 24 hourly values");
                    var device = d;
                    d.Readings = new Series(start, t => device.Reading(t));
                }
                foreach (var t in user.Thermostats)
                {
                    Check(t.Id != null && t.History?.Setpoint?.Length == 24 && t.History.Temperature?.Length == 24, $"thermostat {t.Id} needs an id and 24 hourly setpoint/temperature values");
                    Check(t.LowerLimit <= t.UpperLimit, $"thermostat {t.Id}: lowerLimit > upperLimit");
                    foreach (var e in t.Schedule)
                        Check(TimeSpan.TryParseExact(e.Time, "hh\\:mm", CultureInfo.InvariantCulture, out _), $"thermostat {t.Id}: schedule time '{e.Time}' is not HH:mm");
                    var th = t;
                    t.SetpointSeries = new Series(start, q => th.History.Setpoint[q.Hour]);
                    t.TemperatureSeries = new Series(start, q => Math.Round(th.History.Temperature[q.Hour] + (Noise(th.Id, q) - 0.5) * 0.6, 2));
                    t.RoomUpdated = now;
                }
                foreach (var g in user.Goals)
                    Check(g.Month >= 1 && g.Month <= 12, "goal month must be 1-12");
                foreach (var m in user.Modems)
                    Check(m.MacAddress != null, "a modem needs a macAddress");
                user.Advance(now);
                user.Devices.ForEach(d => d.Live = true);
            }
            return store;
        }

        static void Check(bool ok, string message)
        {
            if (!ok) throw new InvalidDataException("data file: " + message);
        }

        static string Pick(string[] names, string value, string what) =>
            names.FirstOrDefault(n => string.Equals(n, value, StringComparison.OrdinalIgnoreCase))
            ?? throw new InvalidDataException($"data file: {what} '{value}' is not one of {string.Join(", ", names)}");

        public User FindUser(string name) => Users.FirstOrDefault(u => string.Equals(u.Name, name, StringComparison.OrdinalIgnoreCase));

        /// <summary>A deterministic number in [0,1) for a series and a quarter, so runs agree.</summary>
        public static double Noise(string seed, DateTime quarter)
        {
            ulong x = 1469598103934665603UL;
            foreach (var ch in seed ?? "") x = (x ^ ch) * 1099511628211UL;
            x ^= (ulong)(quarter.Ticks / Series.Quarter.Ticks) * 0x9E3779B97F4A7C15UL;
            x ^= x >> 30; x *= 0xBF58476D1CE4E5B9UL; x ^= x >> 27; x *= 0x94D049BB133111EBUL; x ^= x >> 31;
            return (x >> 11) * (1.0 / (1UL << 53));
        }
    }

    public sealed class Token
    {
        public User User;
        public string Scope;
        public DateTime ExpiresUtc;
    }

    public sealed class User
    {
        public string Name { get; set; }
        public string Password { get; set; }
        /// <summary>The support account signs in for a customer (v1.2dev) and has no data of its own.</summary>
        public bool Support { get; set; }
        public string ClusterId { get; set; }
        public InsightPart Insight { get; set; }
        public InternetPart Internet { get; set; }
        public List<Device> Devices { get; set; } = new();
        public List<Thermostat> Thermostats { get; set; } = new();
        public List<Modem> Modems { get; set; } = new();
        public List<Goal> Goals { get; set; } = new();

        /// <summary>Adds the readings that completed since the last call.</summary>
        public void Advance(DateTime now)
        {
            foreach (var d in Devices) d.Readings.ExtendTo(now);
            foreach (var t in Thermostats) { t.SetpointSeries.ExtendTo(now); t.TemperatureSeries.ExtendTo(now); }
        }
    }

    public sealed class InsightPart
    {
        [JsonPropertyName("isValid")] public bool IsValid { get; set; }
        [JsonPropertyName("emailAddress")] public string EmailAddress { get; set; }
        [JsonPropertyName("fullName")] public string FullName { get; set; }
        [JsonPropertyName("city")] public string City { get; set; }
    }

    public sealed class InternetPart
    {
        [JsonPropertyName("isValid")] public bool IsValid { get; set; }
        [JsonPropertyName("macAddresses")] public List<string> MacAddresses { get; set; }
    }

    public sealed class Device
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string EnergyType { get; set; }
        public string DeviceType { get; set; }
        public string SerialNumber { get; set; }
        public string ApplianceType { get; set; }
        public bool IsCentralMeter { get; set; }
        public bool IsSwitchable { get; set; }
        public bool IsOnline { get; set; }
        public bool IsProducer { get; set; }
        public bool IsSwitchedOn { get; set; }
        public bool IsLiveUsageEnabled { get; set; }
        /// <summary>Euro per kWh (electricity) or per m3 (gas, water).</summary>
        public double Price { get; set; }
        /// <summary>Meter index (kWh or m3) at the start of the history.</summary>
        public double StartIndex { get; set; }
        /// <summary>Seasonal swing: +0.6 = 60% more mid-winter and less mid-summer; negative for solar.</summary>
        public double Seasonal { get; set; }
        /// <summary>Usage per hour of the day (Wh, or m3 for gas and water).</summary>
        public double[] Hourly { get; set; }

        [JsonIgnore] public Series Readings;
        [JsonIgnore] public bool Live;

        public bool IsVolume => EnergyType == "Gas" || EnergyType == "Water";
        public string Unit => IsVolume ? "m3" : "Wh";
        public string IndexUnit => IsVolume ? "m3" : "kWh";
        public bool IsPlug => DeviceType == "SmartPlug";
        public double Cost(double value) => IsVolume ? value * Price : value / 1000 * Price;
        public double Index => StartIndex + (IsVolume ? Readings.Total : Readings.Total / 1000);

        /// <summary>Usage in the quarter starting at t. After start-up a plug that is off or offline uses nothing.</summary>
        public double Reading(DateTime t)
        {
            if (Live && IsPlug && !(IsOnline && IsSwitchedOn)) return 0;
            var season = 1 + Seasonal * Math.Cos(2 * Math.PI * (t.DayOfYear - 15) / 365.25);
            var value = Hourly[t.Hour] / 4 * season * (0.8 + 0.4 * Store.Noise(Id, t));
            return Math.Round(Math.Max(0, value), IsVolume ? 5 : 2);
        }
    }

    public sealed class Thermostat
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Model { get; set; }
        public bool IsOnline { get; set; }
        public double LowerLimit { get; set; }
        public double UpperLimit { get; set; }
        public double ComfortValue { get; set; }
        public double RestValue { get; set; }
        public double Setpoint { get; set; }
        public double RoomTemperature { get; set; }
        public List<ScheduleEntry> Schedule { get; set; } = new();
        public ThermostatHistory History { get; set; }

        [JsonIgnore] public Series SetpointSeries, TemperatureSeries;
        [JsonIgnore] public DateTime RoomUpdated;

        /// <summary>The room warms or cools towards the set point at 1 degree per hour while online.</summary>
        public double Room(DateTime now)
        {
            if (IsOnline)
            {
                var step = Math.Max(0, (now - RoomUpdated).TotalHours);
                var diff = Setpoint - RoomTemperature;
                RoomTemperature += Math.Sign(diff) * Math.Min(Math.Abs(diff), step);
            }
            RoomUpdated = now;
            return Math.Round(RoomTemperature, 1);
        }
    }

    public sealed class ScheduleEntry
    {
        /// <summary>Daily time of day, "HH:mm".</summary>
        public string Time { get; set; }
        public double Setpoint { get; set; }
    }

    public sealed class ThermostatHistory
    {
        public double[] Setpoint { get; set; }
        public double[] Temperature { get; set; }
    }

    public sealed class Modem
    {
        public string MacAddress { get; set; }
        public bool IsOnline { get; set; }
        public string Profile { get; set; }
        public string SpeedUp { get; set; }
        public string SpeedDown { get; set; }
        public bool WifiCapable { get; set; }
        public List<Ssid> Ssids { get; set; } = new();
        public List<AdviceCategory> AdviceCategories { get; set; } = new();
        public Blacklist Blacklist { get; set; } = new();
    }

    public sealed class Blacklist
    {
        public bool On { get; set; }
        public List<BlockedClient> Blocked { get; set; } = new();
    }

    public sealed class BlockedClient
    {
        public string Name { get; set; }
        public string MacAddress { get; set; }
    }

    // The Wi-Fi types below are written to the wire as they are, so their names are the app's.
    public sealed class Ssid
    {
        [JsonPropertyName("name")] public string Name { get; set; }
        [JsonPropertyName("security")] public string Security { get; set; }
        [JsonPropertyName("status")] public string Status { get; set; }
        [JsonPropertyName("isHidden")] public bool IsHidden { get; set; }
        [JsonPropertyName("accessMode")] public string AccessMode { get; set; }
        [JsonPropertyName("adviceCategories")] public List<AdviceCategory> AdviceCategories { get; set; } = new();
        [JsonPropertyName("clients")] public List<Client> Clients { get; set; } = new();
    }

    public sealed class Client
    {
        [JsonPropertyName("name")] public string Name { get; set; }
        [JsonPropertyName("macAddress")] public string MacAddress { get; set; }
        [JsonPropertyName("ipAddress")] public string IpAddress { get; set; }
        [JsonPropertyName("downSpeed")] public string DownSpeed { get; set; }
        [JsonPropertyName("upSpeed")] public string UpSpeed { get; set; }
        [JsonPropertyName("signal")] public string Signal { get; set; }
        [JsonPropertyName("isActive")] public bool IsActive { get; set; }
        [JsonPropertyName("adviceCategories")] public List<AdviceCategory> AdviceCategories { get; set; } = new();
    }

    public sealed class AdviceCategory
    {
        [JsonPropertyName("categoryGroup")] public string CategoryGroup { get; set; }
        /// <summary>"Modem" or "Client".</summary>
        [JsonPropertyName("adviceType")] public string AdviceType { get; set; }
        /// <summary>Capitalised on the wire: the app's ModemAdviceCategory.Category has no JsonProperty.</summary>
        [JsonPropertyName("Category")] public string Category { get; set; }
        [JsonPropertyName("advices")] public List<Advice> Advices { get; set; } = new();
    }

    public sealed class Advice
    {
        [JsonPropertyName("clientName")] public string ClientName { get; set; }
        [JsonPropertyName("code")] public string Code { get; set; }
        [JsonPropertyName("properties")] public List<AdviceProperty> Properties { get; set; } = new();
    }

    public sealed class AdviceProperty
    {
        [JsonPropertyName("key")] public object Key { get; set; }
        [JsonPropertyName("value")] public object Value { get; set; }
    }

    public sealed class Goal
    {
        public int Month { get; set; }
        public double? Electricity { get; set; }
        public double? Gas { get; set; }
    }

    public sealed class Product
    {
        public string Id { get; set; }
        public string Reference { get; set; }
        public string Title { get; set; }
        public string Name { get; set; }
        public Price Price { get; set; } = new();
    }

    public sealed class Price
    {
        [JsonPropertyName("priceIncTax")] public double PriceIncTax { get; set; }
        [JsonPropertyName("discount")] public double Discount { get; set; }
    }

    public sealed class Feed
    {
        public string Title { get; set; } = "";
        public string Link { get; set; } = "";
        public string Description { get; set; } = "";
        public List<FeedItem> Items { get; set; } = new();
    }

    public sealed class FeedItem
    {
        public string Title { get; set; }
        public string Link { get; set; }
        public string Description { get; set; }
        /// <summary>Published this many days before today, at Hour o'clock (never later than now).</summary>
        public int DaysAgo { get; set; }
        public int Hour { get; set; } = 10;
    }

    public sealed class CityWeather
    {
        public string City { get; set; }
        public string Temperature { get; set; }
        public string Code { get; set; }
    }

    /// <summary>
    /// Readings every 15 minutes from Start onwards, kept as running sums so any [from, to) sums fast.
    /// A reading exists once its quarter has ended; later quarters are added by ExtendTo.
    /// </summary>
    public sealed class Series
    {
        public static readonly TimeSpan Quarter = TimeSpan.FromMinutes(15);
        readonly List<double> _sums = new() { 0 };
        readonly Func<DateTime, double> _reading;

        public Series(DateTime start, Func<DateTime, double> reading)
        {
            Start = start;
            _reading = reading;
        }

        public DateTime Start { get; }
        public int Count => _sums.Count - 1;
        /// <summary>End of the latest reading.</summary>
        public DateTime End => Start + Count * Quarter;
        public double Total => _sums[^1];

        public void ExtendTo(DateTime now)
        {
            while (End + Quarter <= now) _sums.Add(_sums[^1] + _reading(End));
        }

        /// <summary>Sum and number of the readings that start in [from, to).</summary>
        public (double Sum, int Count) Sum(DateTime from, DateTime to)
        {
            int a = Index(from), b = Math.Max(a, Index(to));
            return (_sums[b] - _sums[a], b - a);
        }

        int Index(DateTime t)
        {
            if (t <= Start) return 0;
            var q = ((t - Start).Ticks + Quarter.Ticks - 1) / Quarter.Ticks;
            return (int)Math.Min(q, Count);
        }
    }
}
