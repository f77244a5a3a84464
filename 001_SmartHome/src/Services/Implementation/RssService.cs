using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using SmartHome.Common;
using SmartHome.Helpers;
using SmartHome.Models.Activity;
using SmartHome.Services.Interface;

namespace SmartHome.Services.Implementation
{
    /// <summary>
    /// Downloads an RSS 2.0 feed and turns its items into an ActivityFeed. Offline, or when the
    /// feed cannot be downloaded or parsed, the feed is empty.
    /// </summary>
    public class RssService : IRssService
    {
        private readonly IConnectivityService _connectivityService;

        public RssService(IConnectivityService connectivityService)
        {
            _connectivityService = connectivityService;
        }

        /// <summary>
        /// Blocks until the feed has been downloaded; the download runs on the thread pool, so
        /// blocking the caller's context cannot deadlock it.
        /// </summary>
        public ActivityFeed GetRssFeed(string rssUrl)
        {
            if (!_connectivityService.InternetConnectionAvailable)
            {
                return new ActivityFeed();
            }

            try
            {
                var content = Task.Run(() => CustomHttpClient.Instance.GetStringAsync(rssUrl)).GetAwaiter().GetResult();
                return new ActivityFeed { FeedItems = ParseItems(XDocument.Parse(content)) };
            }
            catch (Exception exception) when (exception is HttpRequestException || exception is TaskCanceledException || exception is XmlException)
            {
                return new ActivityFeed();
            }
        }

        /// <summary>
        /// The items of rss/channel; an item whose pubDate does not match
        /// GlobalSettings.RssFeedActivitiesPublishedDateFormat is skipped.
        /// </summary>
        private static List<ActivityFeedItem> ParseItems(XDocument document)
        {
            var items = new List<ActivityFeedItem>();
            var channel = document.Root?.Element("channel");
            if (channel == null)
            {
                return items;
            }

            foreach (var element in channel.Elements("item"))
            {
                DateTimeOffset publishedDate;
                if (!DateTimeOffset.TryParseExact(element.Element("pubDate")?.Value?.Trim(), GlobalSettings.RssFeedActivitiesPublishedDateFormat,
                    CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out publishedDate))
                {
                    continue;
                }

                items.Add(new ActivityFeedItem
                {
                    Title = element.Element("title")?.Value?.Trim(),
                    Link = element.Element("link")?.Value?.Trim(),
                    PublishedDate = publishedDate.LocalDateTime
                });
            }

            return items;
        }
    }
}
