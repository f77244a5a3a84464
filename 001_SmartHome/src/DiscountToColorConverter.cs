using MvvmCross.Plugins.Color;
using SmartHome.Common;

namespace SmartHome
{
    /// <summary>
    /// Value converter that maps a discount flag to a color.
    /// </summary>
    public class DiscountToColorConverter : MvxColorValueConverter<bool?>
    {
        /// <summary>
        /// Convert discount flag into color
        /// </summary>
        /// <param name="value">Original vm property of type bool?</param>
        /// <param name="parameter">Optional parameter</param>
        /// <param name="culture">CultureInfo -not used-</param>
        /// <returns>Color</returns>
        protected override MvvmCross.Platform.UI.MvxColor Convert(bool? value, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null and false both give dark blue. Only true gives Delta_blue.
            if (!value.HasValue)
                return MvxColorConstants.Delta_dark_blue;

            if (!value.Value)
                return MvxColorConstants.Delta_dark_blue;
            
            return MvxColorConstants.Delta_blue;
        }
    }
}
