namespace SmartHome.Droid.Models.Charts
{
    /// <summary>
    /// Wraps an item in a Java object, so it can go into a Java list for the chart and come back
    /// as a data point's DataItem.
    /// </summary>
    public class GenericObject<T> : Java.Lang.Object
    {
        public T Item { get; set; }
    }
}
