/*
 * Floors before the int cast, so -2.5 gives -3, where a plain cast would give -2.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;

namespace SmartHome.Converters
{
	public class DoubleToIntegralConverter : MvxValueConverter<double, int>
	{
		protected override int Convert(double value, Type targetType, object parameter, CultureInfo culture)
		{
			return (int) Math.Floor(value);
		}
	}
}
