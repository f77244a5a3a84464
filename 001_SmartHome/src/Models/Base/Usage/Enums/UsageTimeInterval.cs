/*
 * Intervals Quarter to Month, numbered 0 to 3, so Quarter is the default.
 */
namespace SmartHome.Models.Base.Usage.Enums
{
    public enum UsageTimeInterval
    {
        Quarter,
        Hour,
        Day,
        Month
    }
}
