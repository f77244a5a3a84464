/*
 * Builds an activity feed screen from navigation data: a JSON list of feed items under one bundle
 * key and a title under another. Each item is wrapped in its own ActivityFeedItemViewModel.
 */
using System;
using System.Collections.Generic;
using SmartHome.Common;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using Newtonsoft.Json;
using SmartHome.Models.Activity;
using MvvmCross.Plugins.WebBrowser;

namespace SmartHome.ViewModels
{
    public class ActivityFeedViewModel : BaseViewModel
    {
        private List<ActivityFeedItemViewModel> _feedItems;
        private string _feedTitle;

        public ActivityFeedViewModel()
        {
            // Starts with an empty list so InitFromBundle can append to it directly.
            FeedItems = new List<ActivityFeedItemViewModel>();
        }

        public List<ActivityFeedItemViewModel> FeedItems
        {
            get { return _feedItems; }
            set
            {
                SetProperty(ref _feedItems, value);
            }
        }

        public string FeedTitle
        {
            get{ return _feedTitle; }
            set
            {
                SetProperty(ref _feedTitle, value);
            }
        }

        protected override void InitFromBundle(IMvxBundle parameters)
        {
            try
            {
                // Without the feed key, the list stays empty.
                if (parameters.Data.ContainsKey("ActivityFeedKey"))
                {
                    // Malformed JSON, or JSON that deserializes to null and then fails in the
                    // foreach, jumps to the empty catch, skipping the title lookup below.
                    List<ActivityFeedItem> result = JsonConvert.DeserializeObject<List<ActivityFeedItem>>(parameters.Data["ActivityFeedKey"]);
                    foreach (ActivityFeedItem item in result)
                    {
                        // Items are appended to the existing List without calling the setter, so
                        // no change notification is raised for them.
                        FeedItems.Add(new ActivityFeedItemViewModel() { ActivityFeedItem = item});
                    }

                }
                if (parameters.Data.ContainsKey("ActivityFeedTitleKey"))
                {
                    // The title is set only when its key is present; otherwise FeedTitle stays
                    // null.
                    FeedTitle = parameters.Data["ActivityFeedTitleKey"];
                }
            }
            catch(Exception)
            {

            }
        }
    }
}
