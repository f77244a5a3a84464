/*
 * Turns a ShippingMethod into localized text from App.LocalizationProvider. Only Default has a
 * text; any other value throws ArgumentOutOfRangeException, so a new member needs a case here.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;
using SmartHome.Common.Enums;

namespace SmartHome.Converters
{
	public class ShippingMethodToTextConverter : MvxValueConverter<ShippingMethod, string>
	{
		protected override string Convert(ShippingMethod value, Type targetType, object parameter, CultureInfo culture)
		{
			switch (value)
			{
				case ShippingMethod.Default:
					return App.LocalizationProvider.GetText("", "ShippingMethod", "Default");
				default:
					throw new ArgumentOutOfRangeException("value", value, null);
			}
		}
	}
}
