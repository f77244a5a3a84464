/*
 * Picks a tile background from a boxed bool, with true and false each mapped to one fixed colour;
 * a null or non-bool value throws on unboxing.
 */
using MvvmCross.Platform.UI;
using System;
using System.Globalization;
using MvvmCross.Plugins.Color;

namespace SmartHome.Converters
{
	[Obsolete("This is obsolete for IOS, is it still needed for Android?")]
	public class DeviceTypeToTileBackground : MvxColorValueConverter
	{
		protected override MvxColor Convert(object value, object parameter, CultureInfo cultureInfo)
		{
			if ((bool)value)
				return new MvxColor(246, 252, 241, 255);
			return new MvxColor(239, 247, 254, 255);
		}
	}
}
