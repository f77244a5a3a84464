using System;
using System.Globalization;
using SmartHome.Common;
using SmartHome.Models.Base.Usage.Enums;

namespace SmartHome.Models.Helpers
{
    /// <summary>
    /// Formatting helpers shared by the models.
    /// </summary>
    public static class ModelHelper
    {
        private const string TimeFormat = "HH:mm";
        private const string DefaultDayOfMonthFormat = "%d";
        private const string DefaultMonthNameFormat = "MMMM";

        /// <summary>
        /// Turns a REST timestamp into the chart label for the interval: the time ("HH:mm") for
        /// Quarter and Hour, the day of the month for Day and the month name for Month. Day and
        /// month use the translated DateFormat.DayOfMonth / DateFormat.MonthName patterns and the
        /// app culture. A null timestamp gives an empty string and one that cannot be parsed is
        /// returned unchanged.
        /// </summary>
        public static string ParseTimeIntervalAsString(string startTimestamp, UsageTimeInterval interval)
        {
            if (string.IsNullOrEmpty(startTimestamp))
            {
                return string.Empty;
            }

            DateTime timestamp;
            if (!DateTime.TryParseExact(startTimestamp, GlobalSettings.RestJsonDateResponseFormat,
                    CultureInfo.InvariantCulture, DateTimeStyles.None, out timestamp)
                && !DateTime.TryParse(startTimestamp, CultureInfo.InvariantCulture, DateTimeStyles.None, out timestamp))
            {
                return startTimestamp;
            }

            switch (interval)
            {
                case UsageTimeInterval.Quarter:
                case UsageTimeInterval.Hour:
                    return timestamp.ToString(TimeFormat, CultureInfo.InvariantCulture);
                case UsageTimeInterval.Day:
                    return FormatDate(timestamp, DateFormatConstants.DayOfMonth, DefaultDayOfMonthFormat);
                case UsageTimeInterval.Month:
                    return FormatDate(timestamp, DateFormatConstants.MonthName, DefaultMonthNameFormat);
                default:
                    return startTimestamp;
            }
        }

        /// <summary>
        /// The app culture (General.Culture), or the current culture when it is not available.
        /// </summary>
        internal static CultureInfo Culture
        {
            get
            {
                try
                {
                    return App.Culture ?? CultureInfo.CurrentCulture;
                }
                catch (Exception)
                {
                    return CultureInfo.CurrentCulture;
                }
            }
        }

        /// <summary>
        /// Formats a date with the translated pattern DateFormat.&lt;formatKey&gt; in the app
        /// culture; fallbackFormat is used when no pattern is available.
        /// </summary>
        internal static string FormatDate(DateTime date, string formatKey, string fallbackFormat)
        {
            string format = null;
            try
            {
                format = App.LocalizationProvider.GetText("", GeneralConstants.DateFormat, formatKey);
            }
            catch (Exception)
            {
                format = null;
            }

            if (string.IsNullOrWhiteSpace(format))
            {
                format = fallbackFormat;
            }

            // A single letter would be read as a standard pattern ("d" is the short date), so it
            // is marked as a custom one.
            if (format.Length == 1)
            {
                format = "%" + format;
            }

            var culture = Culture;
            try
            {
                return date.ToString(format, culture);
            }
            catch (FormatException)
            {
                return date.ToString(fallbackFormat, culture);
            }
        }
    }
}
