/*
 * Gives teaser and activation devices one title colour and every other device the components of
 * MvxColorConstants.Delta_dark_blue; the value must be a Device.
 */
using MvvmCross.Platform.UI;
using System;
using System.Globalization;
using MvvmCross.Plugins.Color;
using SmartHome.Models.Device;

namespace SmartHome.Converters
{
	[Obsolete("This is obsolete for IOS, is it still needed for Android?")]
	public class DeviceTypeToTitleTextColor : MvxColorValueConverter
	{
		protected override MvxColor Convert(object value, object parameter, CultureInfo cultureInfo)
		{
			var deviceModel = (Device)value;
			if (deviceModel.IsTeaser || deviceModel.IsActivationDevice)
			{
				return new MvxColor(120, 162, 189, 255);
			}
			return new MvxColor(7, 71, 119, 255);
		}
	}
}
