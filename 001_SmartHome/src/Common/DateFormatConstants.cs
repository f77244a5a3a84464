/*
 * String keys naming date formats: month name, day of month, short date, and month with year.
 */
namespace SmartHome.Common
{
    public static class DateFormatConstants
    {
        public const string
            MonthName = "MonthName",
            DayOfMonth = "DayOfMonth",
            ShortDate = "ShortDate",
            MonthNameYear = "MonthNameYear";
    }
}
