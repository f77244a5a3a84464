/*
 * One chart row: a category label with its usage value and cost, held as a Java object so that
 * Java collections can store it.
 */
using Java.Util;
using System;

namespace SmartHome.Droid.Models.Charts
{
    public class UsageResult : Java.Lang.Object
    {
        public String Label
        {
            get; set;
        }

        public double Value
        {
            get; set;
        }

        public double Cost { get; set; }
    }
}
