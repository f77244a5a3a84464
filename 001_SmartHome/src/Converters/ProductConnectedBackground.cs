/*
 * Maps a boxed bool to a background: true uses the components of MvxColorConstants.Delta_blue, and
 * false uses another fixed colour.
 */
using MvvmCross.Platform.UI;
using System;
using System.Globalization;
using MvvmCross.Plugins.Color;

namespace SmartHome.Converters
{
	public class ProductConnectedBackground : MvxColorValueConverter
	{
		protected override MvxColor Convert(object value, object parameter, CultureInfo cultureInfo)
		{
			if ((bool)value)
				return new MvxColor(64, 128, 203, 255);
			return new MvxColor(226, 113, 2, 255);
		}
	}
}
