using System;
using System.Globalization;
using Newtonsoft.Json;
using SmartHome.Common;
using SmartHome.Models.Helpers;

namespace SmartHome.Models.Activity
{
    /// <summary>
    /// One news item of an RSS feed. Title, Link and PublishedDate round-trip through JSON; the
    /// display texts are derived from PublishedDate.
    /// </summary>
    public class ActivityFeedItem
    {
        private const string TimeFormat = "HH:mm";
        private const string DefaultDateFormat = "d MMMM yyyy";

        #region Properties

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("link")]
        public string Link { get; set; }

        [JsonProperty("publishedDate")]
        public DateTime PublishedDate { get; set; }

        /// <summary>
        /// The publication time of day, for example "14:05".
        /// </summary>
        [JsonIgnore]
        public string FormattedTime
        {
            get
            {
                return PublishedDate.ToString(TimeFormat, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The header of the day group the item belongs to: the publication date in the
        /// translated DateFormat.ShortDate pattern (default "d MMMM yyyy") and the app culture.
        /// Items of the same day share it.
        /// </summary>
        [JsonIgnore]
        public string PublishedDatetimeGroup
        {
            get
            {
                return ModelHelper.FormatDate(PublishedDate.Date, DateFormatConstants.ShortDate, DefaultDateFormat);
            }
        }

        #endregion
    }
}
