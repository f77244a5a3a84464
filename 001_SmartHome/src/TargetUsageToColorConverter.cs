/*
 * Maps a nullable target-usage flag to a color: no value gives Delta_values_blue, false gives
 * Orange and true gives Green.
 */
using MvvmCross.Plugins.Color;
using SmartHome.Common;

namespace SmartHome
{
    public class TargetUsageToColorConverter : MvxColorValueConverter<bool?>
    {
        protected override MvvmCross.Platform.UI.MvxColor Convert(bool? value, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!value.HasValue)
                return MvxColorConstants.Delta_values_blue;

            if (!value.Value)
                return MvxColorConstants.Orange;
            
            return MvxColorConstants.Green;
        }
    }
}
