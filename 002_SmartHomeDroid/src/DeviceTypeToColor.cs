/*
 * Picks a colour for a bound Device. Teaser and activation devices get a light grey-blue,
 * producers get dark grey, and all other devices get bright blue.
 */
using MvvmCross.Platform.Converters;
using MvvmCross.Plugins.Color;
using SmartHome.Models.Device;
using System.Globalization;

namespace SmartHome.Droid
{
	public class DeviceTypeToColor : MvxColorValueConverter
    {
		protected override MvvmCross.Platform.UI.MvxColor Convert(object value, object parameter, CultureInfo cultureInfo)
		{
			// The cast has no check, so the bound value must be a Device.
			var device = (Device)value;
			
			if (device.IsTeaser || device.IsActivationDevice)
				return new MvvmCross.Platform.UI.MvxColor(193, 206, 221);
			else if (device.Attributes.IsProducer)
				return new MvvmCross.Platform.UI.MvxColor(104, 104, 104);
			return new MvvmCross.Platform.UI.MvxColor(34, 133, 255);
		}
	}
}
