/*
 * Binding converter that tints a device icon with one fixed opaque color when the device's
 * attributes mark it as a producer, and with another color for every other device.
 */
using System;
using MvvmCross.Plugins.Color;
using SmartHome.Common;
using SmartHome.Models.Device;

namespace SmartHome
{
    public class DeviceTypeToIconTint : MvxColorValueConverter
    {
        #region "Methods"
        protected override MvvmCross.Platform.UI.MvxColor Convert(object value, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            // The cast is unchecked, so the bound value must be a non-null Device whose Attributes
            // are set.
            if(((Device)value).Attributes.IsProducer)
            {
                return new MvvmCross.Platform.UI.MvxColor(98, 211, 115, 255);
            }
            else
            {
                return new MvvmCross.Platform.UI.MvxColor(0, 130, 209, 255);
            }
        }
        #endregion
    }
}
