using System;
using MvvmCross.Platform.Converters;
using System.Globalization;

namespace SmartHome
{
	public class AlphaBooleanValueConverter : MvxValueConverter<bool,float>
	{
		/// <summary>
		/// True maps to the alpha value and false to fully opaque 1.
		/// </summary>
		protected override float Convert(bool value, Type targetType, object parameter, CultureInfo culture)
		{
			float alpha = 0.75f; //set the default alpha value

			//use the supplied alpha value, if it was set as a parameter and reads as a number
			if (parameter != null && float.TryParse (parameter.ToString (), out var parsedAlpha))
				alpha = parsedAlpha; 

			if (value)
				return alpha;

			return(1f);
		}
	}
}
