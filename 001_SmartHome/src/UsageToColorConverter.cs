/*
 * Maps a nullable usage amount to a color: only a negative amount such as -0.5 gets Green, while
 * null, zero and positive amounts all get Delta_blue.
 */
using MvvmCross.Plugins.Color;

namespace SmartHome
{
    public class UsageToColorConverter : MvxColorValueConverter<decimal?>
    {
        protected override MvvmCross.Platform.UI.MvxColor Convert(decimal? value, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!value.HasValue)
                return SmartHome.Common.MvxColorConstants.Delta_blue;

            if(value < 0)
                return SmartHome.Common.MvxColorConstants.Green;
            
            return SmartHome.Common.MvxColorConstants.Delta_blue;
        }
    }
}
