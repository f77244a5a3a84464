/*
 * Formats with N2 under the current thread culture, not the culture argument; in en-US, 1234.5
 * becomes "€ 1,234.50".
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;
using SmartHome.Models.Product;

namespace SmartHome.Converters
{
	public class DoubleToPriceConverter : MvxValueConverter<double, string>
	{
		protected override string Convert(double value, Type targetType, object parameter, CultureInfo culture)
		{
			return string.Format("€ {0}", value.ToString("N2"));
		}
	}
}
