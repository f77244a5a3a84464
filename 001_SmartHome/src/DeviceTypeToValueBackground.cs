/*
 * Binding converter that picks the background color for a device's value from three fixed opaque
 * colors.
 */
using MvvmCross.Plugins.Color;
using SmartHome.Models.Device;

namespace SmartHome
{
    public class DeviceTypeToValueBackground : MvxColorValueConverter
    {
        protected override MvvmCross.Platform.UI.MvxColor Convert(object value, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            Device device = (Device)value;
            // The teaser check comes first, so a teaser that is also a producer gets the teaser
            // color; a device that is neither falls through to the last color.
            if (device.IsTeaser)
            {
                return new MvvmCross.Platform.UI.MvxColor(138, 167, 195, 255);
            }
            else if (device.IsProducer)
            {
                return new MvvmCross.Platform.UI.MvxColor(98, 211, 115, 255);
            }
            else
            {
                return new MvvmCross.Platform.UI.MvxColor(0, 70, 121, 255);
            }
        }
    }
}
