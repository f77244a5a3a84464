/*
 * Returns the first two digits after the floor, truncated: 3.456 gives 45, and -2.25 gives 75
 * because its floor is -3.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;

namespace SmartHome.Converters
{
	public class DoubleToFractionConverter : MvxValueConverter<double, int>
	{
		protected override int Convert(double value, Type targetType, object parameter, CultureInfo culture)
		{
			var integralPart = (int)Math.Floor(value);
			return (int)((value - integralPart) * 100);
		}
	}
}
