/*
 * Plain holder for weather values kept as strings.
 */
namespace SmartHome
{
	public class WeatherItem
	{
		public string Temperature;
		public string Code;
		public string City;
	}
}
