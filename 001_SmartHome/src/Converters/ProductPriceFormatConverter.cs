/*
 * Formats a Price's tax-inclusive amount as euro text, with an optional leading minus.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;
using SmartHome.Models.Product;

namespace SmartHome.Converters
{
	public class ProductPriceFormatConverter : MvxValueConverter<Price, string>
	{
		/// <summary>
		/// Converts the price
		/// </summary>
		/// <param name="parameter">true for prefix '-' before value</param>
		protected override string Convert(Price value, Type targetType, object parameter, CultureInfo culture)
		{
			// Only a boxed true adds the minus; a string "true" or null leaves it off. With
			// PriceIncTax 12.5 and true, en-US gives "-€ 12.50".
			var prefix = parameter is bool && (bool) parameter ? "-" : "";
			return string.Format("{0}€ {1}", prefix, value.PriceIncTax.ToString("N2"));
		}
	}
}
