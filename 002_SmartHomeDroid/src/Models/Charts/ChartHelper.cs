/*
 * Wraps each list element in a GenericObject and collects them into a Java ArrayList, returned as
 * a Java iterable.
 */
using Java.Util;
using System.Collections.Generic;

namespace SmartHome.Droid.Models.Charts
{
    public static class ChartHelper
    {
        public static Java.Lang.IIterable CreateChartArray<T>(IList<T> items)
        {
            // Wrapping walks a snapshot of the list; the ArrayList capacity is still taken from
            // the caller's list count.
            List<T> itemsCopy = new List<T>(items);
            var data = new ArrayList(items.Count);
            
            foreach (var item in itemsCopy)
            {
                data.Add(new GenericObject<T>{ Item = item });
            }

            return data;
        }
    }
}
