/*
 * String keys for day of week, week of year, month of year and today.
 */
namespace SmartHome.Common
{
    public static class TimeConstants
    {
        public const string
            DayOfWeek = "DayOfWeek",
            WeekOfYear = "WeekOfYear",
            MonthOfYear = "MonthOfYear",
            Today = "Today";
    }
}
