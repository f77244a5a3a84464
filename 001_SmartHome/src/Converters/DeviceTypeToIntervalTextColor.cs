/*
 * Colour converter that picks an interval text colour from a Device: teaser or activation devices
 * get one colour, producers another, and every other device a third.
 */
using MvvmCross.Platform.UI;
using System;
using System.Globalization;
using MvvmCross.Plugins.Color;
using SmartHome.Models.Device;

namespace SmartHome.Converters
{
	[Obsolete("This is obsolete for IOS, is it still needed for Android?")]
	public class DeviceTypeToIntervalTextColor : MvxColorValueConverter
	{
		protected override MvxColor Convert(object value, object parameter, CultureInfo cultureInfo)
		{
			var deviceModel = (Device)value;
			if (deviceModel.IsTeaser || deviceModel.IsActivationDevice)
			{
				return new MvxColor(193, 206, 221, 255);
			}
			// Attributes is read only after the first test fails, so a teaser that is also a
			// producer still gets the teaser colour.
			if (deviceModel.Attributes.IsProducer)
			{
				return new MvxColor(175, 187, 174, 255);
			}
			return new MvxColor(138, 168, 196, 255);
		}
	}
}
