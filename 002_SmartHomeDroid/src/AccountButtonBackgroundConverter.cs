/*
 * Maps a bound boolean to a drawable resource id. True gives the authenticate button background
 * and false gives the logout one.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;
using Android.Content;
using Android.Util;
using Android.Graphics.Drawables;

namespace SmartHome.Droid
{
	public class AccountButtonBackgroundConverter : MvxValueConverter<bool, int>
	{
        protected override int Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value ? Resource.Drawable.ButtonBackgroundAuthenticate :
                Resource.Drawable.ButtonBackgroundLogout);
        }
	}
}
