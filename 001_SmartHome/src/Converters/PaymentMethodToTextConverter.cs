/*
 * Turns a PaymentMethod into localized text from App.LocalizationProvider. Only InternetInvoice
 * has a text; any other value throws ArgumentOutOfRangeException, so a new enum member needs its
 * own case here.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;
using SmartHome.Common.Enums;

namespace SmartHome.Converters
{
	public class PaymentMethodToTextConverter : MvxValueConverter<PaymentMethod, string>
	{
		protected override string Convert(PaymentMethod value, Type targetType, object parameter, CultureInfo culture)
		{
			switch (value)
			{
				case PaymentMethod.InternetInvoice:
					return App.LocalizationProvider.GetText("", "PaymentMethod", "InternetInvoice");
				default:
					throw new ArgumentOutOfRangeException("value", value, null);
			}
		}
	}
}
