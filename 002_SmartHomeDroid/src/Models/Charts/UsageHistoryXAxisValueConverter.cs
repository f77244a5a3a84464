/*
 * Turns a chart axis tick into its label text. The tick object is cast to a major tick model, and
 * its numeric value is formatted with no unit and no rounding.
 */
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Com.Telerik.Android.Common;
using Com.Telerik.Widget.Chart.Engine.Axes;
using Java.Util;
using System;
using SmartHome.Models;

namespace SmartHome.Droid.Models.Charts
{
    public class UsageHistoryXAxisValueConverter : Java.Lang.Object, IFunction
    {
        public UsageHistoryXAxisValueConverter()
        {
        }

        public Java.Lang.Object Apply(Java.Lang.Object argument)
        {
            double labelValue = argument.JavaCast<MajorTickModel>().Value();
            // Example: a tick value of 12.5 gives "12.5". Formatting uses the current culture, so
            // the decimal separator follows the device locale.
            return string.Format("{0}", labelValue);
        }
    }
}
