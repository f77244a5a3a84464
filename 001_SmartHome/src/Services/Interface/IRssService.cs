/*
 * Declares a synchronous fetch of an activity feed from an RSS URL.
 */
using SmartHome.Models.Activity;

namespace SmartHome.Services.Interface
{
    public interface IRssService
    {
        ActivityFeed GetRssFeed(string rssUrl);
    }
}
