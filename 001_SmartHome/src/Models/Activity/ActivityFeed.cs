using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using SmartHome.Common;
using SmartHome.Models.Helpers;

namespace SmartHome.Models.Activity
{
    /// <summary>
    /// The items of an RSS feed, grouped by the year and month they were published in.
    /// </summary>
    public class ActivityFeed
    {
        /// <summary>
        /// Key format of DistinctYearMonths and GetItemsForYearMonth.
        /// </summary>
        private const string YearMonthFormat = "yyyy-MM";

        private const string DefaultMonthNameFormat = "MMMM";

        #region Constructors

        public ActivityFeed()
        {
            FeedItems = new List<ActivityFeedItem>();
        }

        #endregion

        #region Properties

        [JsonProperty("items")]
        public List<ActivityFeedItem> FeedItems { get; set; }

        /// <summary>
        /// One entry per year-month that has items, oldest first: the key is "yyyy-MM" (for
        /// example "2017-03"), the value the month's name in the translated DateFormat.MonthName
        /// pattern and the app culture (for example "maart"). Computed on each read.
        /// </summary>
        [JsonIgnore]
        public SortedDictionary<string, string> DistinctYearMonths
        {
            get
            {
                var result = new SortedDictionary<string, string>();

                if (FeedItems == null)
                {
                    return result;
                }

                foreach (var item in FeedItems)
                {
                    if (item == null)
                    {
                        continue;
                    }

                    var key = GetYearMonthKey(item);
                    if (!result.ContainsKey(key))
                    {
                        result.Add(key, ModelHelper.FormatDate(item.PublishedDate, DateFormatConstants.MonthName, DefaultMonthNameFormat));
                    }
                }

                return result;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The items published in the year-month given as "yyyy-MM", newest first. An unknown
        /// key gives an empty list.
        /// </summary>
        public List<ActivityFeedItem> GetItemsForYearMonth(string key)
        {
            if (string.IsNullOrEmpty(key) || FeedItems == null)
            {
                return new List<ActivityFeedItem>();
            }

            return FeedItems
                .Where(item => item != null && GetYearMonthKey(item) == key)
                .OrderByDescending(item => item.PublishedDate)
                .ToList();
        }

        private static string GetYearMonthKey(ActivityFeedItem item)
        {
            return item.PublishedDate.ToString(YearMonthFormat, CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
