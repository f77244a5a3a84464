/*
 * Chooses a background drawable for a product. The active background is used when the product is
 * unauthenticated or connected, and the dark style is used only when it is authenticated but
 * disconnected.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;
using Android.Graphics.Drawables;
using Android.Views;

namespace SmartHome.Droid
{
	public class ProductStateToBackgroundConverter : MvxValueConverter<ConnectableProduct, int> 
	{
        protected override int Convert(ConnectableProduct value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!value.IsAuthenticated)
                return Resource.Drawable.LightBackgroundActive;

            return (value.Connected ? Resource.Drawable.LightBackgroundActive : Resource.Drawable.LightBackgroundDarkstyle);
        }
	}
}
