/*
 * Formats axis tick labels by appending a fixed suffix to the tick value. The suffix is given once
 * at construction and reused for every label the axis asks for.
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

namespace SmartHome.Droid.Models.Charts
{
    public class UsageHistoryYAxisValueConverter : Java.Lang.Object, IFunction
    {
        string LabelSuffix { get; set; }

        public UsageHistoryYAxisValueConverter(string labelSuffix)
        {
            LabelSuffix = labelSuffix;
        }

        public Java.Lang.Object Apply(Java.Lang.Object argument)
        {
            double labelValue = argument.JavaCast<MajorTickModel>().Value();
            // Example: value 200 with suffix "kWh" gives "200 kWh". A null suffix formats as empty
            // but still leaves the trailing space.
            return string.Format("{0} {1}", (labelValue), LabelSuffix);
        }
    }
}
