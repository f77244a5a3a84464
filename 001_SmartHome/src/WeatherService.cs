/*
 * Fetches current weather for a location through the Yahoo weather provider. GetWeatherForLocation
 * stores the location in Location, and GetWeather repeats TryGetWeather until it gets a result.
 * TryGetWeather returns null when there is no internet connection, the report times out, an
 * exception occurs, or no current condition is available. It fills only Temperature and Code,
 * never City.
 */
using SmartHome.Common;
using SmartHome.Services.Interface;
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using YahooWeatherNET;
using SmartHome.Timers;

namespace SmartHome
{
	public class WeatherService : IWeatherService
	{
		private readonly IConnectivityService _connectivityService;
		private readonly IYahooWeatherProvider _weatherProvider;

		public string Location { get; set; }

		public WeatherService(IConnectivityService connectivityService, IYahooWeatherProvider weatherprovider)
		{
			_connectivityService = connectivityService;
			_weatherProvider = weatherprovider;
		}

		public async Task<WeatherItem> GetWeatherForLocation(string location)
		{
			Location = location;
			return await GetWeather();
		}

		private async Task<WeatherItem> TryGetWeather()
		{
			var returnValue = default(WeatherItem);
			
			if(string.IsNullOrEmpty(Location))
			{
				// An empty or null Location throws here instead of returning null, so GetWeather
				// does not retry this case.
				throw new NullReferenceException ("Location property not set");
			}

			if(!_connectivityService.InternetConnectionAvailable)
			{
				return returnValue;
			}
			
			try
			{
				// Each run of characters other than letters and commas becomes one space, for
				// example "San Jose, CA 95110" becomes "San Jose, CA".
				var location = Regex.Replace(Location, @"[^A-Z,]+", " ", RegexOptions.IgnoreCase).Trim();
				var reportTask = _weatherProvider.CreateReportFromLocation(location);
				
				// The report is queried only if AwaitWithTimeout returns true within five seconds
				// and the created report is non-null.
				if(await TimerUtil.AwaitWithTimeout(reportTask, TimeSpan.FromSeconds(5)) && reportTask.Result != null)
				{
					var report = await reportTask.Result.Query();

					if(report != null && report.CurrentCondition != null)
					{
						returnValue = new WeatherItem() { 
							Temperature = report.CurrentCondition.Temperature,
							Code = report.CurrentCondition.Code
						};
					}
				}
			}
			catch (Exception)
			{
				//swallow it out
			}

			return returnValue;
		}

		public async Task<WeatherItem> GetWeather()
		{
			_retryCount = 0;
			var weather = await TryGetWeather ();
			// The post-increment makes one first attempt plus up to WeatherFetchDefaultRetries
			// retries, 1.5 seconds apart; with 3 that is at most 4 calls.
			while(weather == null && _retryCount++ < GlobalSettings.WeatherFetchDefaultRetries)
			{
				await Task.Delay(1500);
				weather = await TryGetWeather ();
			}
			return weather;
		}

		int _retryCount;
	}
}
