/*
 * Gives typed access to persisted app preferences through the settings plugin. Each property reads
 * or writes CrossSettings.Current on every access with nothing cached, so a write is seen by the
 * next read. The five bool flags return true when nothing is stored, and the two chart enums are
 * stored as their member names and parsed back.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using SmartHome.Models.Base.Usage.Enums;

namespace SmartHome.Helpers
{
	public static class Settings
	{
		/// <summary>
		/// Get the actual implementation of ISettings.
		/// </summary>
		private static ISettings AppSettings { get { return CrossSettings.Current; } }

		/// <summary>
		/// The stored key is the string value, not the constant's name, so changing a value orphans
		/// anything saved under the old key.
		/// </summary>
		private const string ThermostatVisibilityKey = "ThermostatVisibilityKey";
		private static readonly bool ThermostatVisibilityDefault = true;
		public static bool ThermostatVisibility
		{
			get { return AppSettings.GetValueOrDefault(ThermostatVisibilityKey, ThermostatVisibilityDefault); }
			set { AppSettings.AddOrUpdateValue(ThermostatVisibilityKey, value); }
		}
		private const string OutSideTemperatureVisibilityKey = "OutSideTemperatureVisibilityKey";
		private static readonly bool OutSideTemperatureVisibilityDefault = true;
		public static bool OutSideTemperature
		{
			get { return AppSettings.GetValueOrDefault(OutSideTemperatureVisibilityKey, OutSideTemperatureVisibilityDefault); }
			set { AppSettings.AddOrUpdateValue(OutSideTemperatureVisibilityKey, value); }
		}
		private const string LiveUsageVisibilityKey = "LiveUsageVisibilityKey";
		private static readonly bool LiveUsageVisibilityDefault = true;
		public static bool LiveUsage
		{
			get { return AppSettings.GetValueOrDefault(LiveUsageVisibilityKey, LiveUsageVisibilityDefault); }
			set { AppSettings.AddOrUpdateValue(LiveUsageVisibilityKey, value); }
		}
		private const string SmartPlugsVisibilityKey = "SmartPlugsVisibilityKey";
		private static readonly bool SmartPlugsVisibilityDefault = true;
		public static bool SmartPlugsVisibility
		{
			get { return AppSettings.GetValueOrDefault(SmartPlugsVisibilityKey, SmartPlugsVisibilityDefault); }
			set { AppSettings.AddOrUpdateValue(SmartPlugsVisibilityKey, value); }
		}
		private const string WiFiVisibilityKey = "WiFiVisibilityKey";
		private static readonly bool WiFiVisibilityDefault = true;
		public static bool WiFiVisibility
		{
			get { return AppSettings.GetValueOrDefault(WiFiVisibilityKey, WiFiVisibilityDefault); }
			set { AppSettings.AddOrUpdateValue(WiFiVisibilityKey, value); }
		}
		/// <summary>
		/// This key's text ends in "EnumKey", unlike the constant's name; the text is what is
		/// stored.
		/// </summary>
		private const string ChartSelectedUnitOfMeasureKey = "ChartSelectedUnitOfMeasureEnumKey";
		private static readonly UsageUnitOfMeasure ChartSelectedUnitOfMeasureDefault = UsageUnitOfMeasure.Unknown;
		public static UsageUnitOfMeasure ChartSelectedUnitOfMeasure
		{
			get
			{
				// Enum.Parse throws ArgumentException if the stored text names no member, for
				// example after a member is renamed. It also accepts numeric strings such as "2".
				return
					(UsageUnitOfMeasure)
						System.Enum.Parse(typeof(UsageUnitOfMeasure),
							AppSettings.GetValueOrDefault(ChartSelectedUnitOfMeasureKey, ChartSelectedUnitOfMeasureDefault.ToString()));
			}
			set
			{
				// Writes the member name, which the getter parses back; Unknown is what the getter
				// returns before anything is stored.
				AppSettings.AddOrUpdateValue(ChartSelectedUnitOfMeasureKey, value.ToString());
			}
		}
		private const string ChartSelectedTimeIntervalKey = "ChartSelectedTimeIntervalEnumKey";
		private static readonly UsageTimeInterval ChartSelectedTimeIntervalDefault = UsageTimeInterval.Day;
		public static UsageTimeInterval ChartSelectedTimeInterval
		{
			get
			{
				return
					(UsageTimeInterval)
						System.Enum.Parse(typeof(UsageTimeInterval),
							AppSettings.GetValueOrDefault(ChartSelectedTimeIntervalKey, ChartSelectedTimeIntervalDefault.ToString()));
			}
			set
			{
				// UsageTimeInterval.Day is saved as the text "Day", the same form as the default
				// the getter falls back to.
				AppSettings.AddOrUpdateValue(ChartSelectedTimeIntervalKey, value.ToString());
			}
		}
	}
}
