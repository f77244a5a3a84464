/*
 * Bool-to-bool binding converter that returns the negation of its input.
 */
using System;
using MvvmCross.Platform.Converters;
using System.Globalization;

namespace SmartHome
{
	public class InverseValueConverter : MvxValueConverter<bool, bool>
	{
		protected override bool Convert(bool value, Type targetType, object parameter, CultureInfo culture)
		{
			return !value;
		}
	}
}
