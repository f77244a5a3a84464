/*
 * Shows a rotating set of tips. Initialize reads tip items from an embedded XML resource and from
 * an RSS feed, shuffles them and shows the first enabled one. While more than one item is enabled,
 * a timer then calls Next at a configured interval. Next and Previous, bound through the two
 * commands, step through the enabled items with wraparound, and they pause and resume around the
 * step so that each manual move restarts the interval. Pause and Resume let the view stop and
 * restart rotation, and Reload re-validates each item's conditions before showing the first
 * enabled item again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Xml.Linq;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using SmartHome.Common;
using SmartHome.Models.Activity;
using SmartHome.Models.Tips;
using SmartHome.Services.Helper;
using SmartHome.Services.Interface;
using SmartHome.Timers;
using SmartHome.ViewModels.Interfaces;

namespace SmartHome.ViewModels
{
    public class TipsViewModel : BaseViewModel, ITipsViewModel
    {
        private readonly IRssService _rssService;
        /// <summary>
        /// Holds the running rotation timer, or null when none runs; IsCanceled reads it to decide
        /// whether Resume and OnTimer may act.
        /// </summary>
        private Timer _timer;
        private TipItem _currentItem;
        private bool _isNextCommandEnabled;
        private bool _isPreviousCommandEnabled;

        public TipsViewModel(IRssService rssService)
        {
            _rssService = rssService;

            IsNextCommandEnabled = false;
            IsPreviousCommandEnabled = false;

            NextItemCommand = new MvxCommand(Next);
            PreviousItemCommand = new MvxCommand(Previous);

            Items = new List<TipItem>();

            IsVisible = true;
        }

        /// <summary>
        /// The IsPaused and IsBusy guard makes a second call while loading, or while the view is
        /// paused, do nothing. Items is cleared first so that repeated calls do not duplicate tips.
        /// </summary>
        public async Task Initialize()
        {
            if (IsPaused || IsBusy)
            {
                return;
            }

            SetBusyState(true);

            CurrentItem = null;
            Items.Clear();

            await LoadXml();

            LoadFeed();

            // Shuffling after both loads mixes resource tips with feed tips instead of keeping one
            // source ahead of the other.
            Randomize();

            var list = Items.Where(i => i.IsEnabled).ToList();

            if (list.Any())
            {
                CurrentItem = list.First();
                // Rotation and both navigation commands are enabled only when more than one tip is
                // enabled; with a single tip the timer is not started.
                SetState(list.Count > 1);
            }

            SetBusyState(false);
        }

        /// <summary>
        /// Keeps the loaded items and only re-runs validation: each condition of each item is
        /// awaited in turn, then the first enabled item becomes current, or null when none is
        /// enabled.
        /// </summary>
        public async Task Reload()
        {
            if (!Items.Any())
            {
                return;
            }

            // Iterates over copies of both lists, so changes to Items or Conditions during an
            // awaited Validate do not break the enumeration.
            foreach (var item in Items.ToList())
            {
                foreach (var condition in item.Conditions.ToList())
                {
                    await condition.Validate();
                }
            }

            var list = Items.Where(c => c.IsEnabled).ToList();

            CurrentItem = list.FirstOrDefault();
            SetState(list.Count > 1);
        }

        public void Pause()
        {
            IsPaused = true;

            ClearTimer();
        }

        /// <summary>
        /// Rotation restarts only when more than one tip is enabled and no live timer exists; if a
        /// timer is still running, it is left alone and no second one is created.
        /// </summary>
        public void Resume()
        {
            IsPaused = false;

            if (Items.Count(i => i.IsEnabled) <= 1)
            {
                return;
            }

            if (!IsCanceled)
            {
                return;
            }

            CreateTimer();
        }

        private async Task LoadXml()
        {
            string xml = FileService.ReadResourceContent("SmartHome.Data.tips.xml", Encoding.UTF8);

            if (string.IsNullOrEmpty(xml))
            {
                return;
            }

            try
            {
                var doc = XDocument.Parse(xml);
                foreach (var element in doc.Descendants("tipitem"))
                {
                    TipItem item = await TipItem.CreateItem(element);

                    Items.Add(item);
                }
            }
            catch (Exception exception)
            {
            }
        }

        private void LoadFeed()
        {
            try
            {
                var feed = _rssService.GetRssFeed(GlobalSettings.TipsFeedUrl.ToString());
                // Keeps feed items published on or after midnight N days ago, where N is
                // TipsFeedNrOfDaysFilter. With N = 3, an item from yesterday passes and one from
                // four days ago is dropped.
                foreach (var activityFeedItem in feed.FeedItems.Where(i => i.PublishedDate >= DateTime.Today.AddDays(-1 * GlobalSettings.TipsFeedNrOfDaysFilter)).ToList())
                {
                    Items.Add(TipItem.CreateItem(activityFeedItem));
                }
            }
            catch (Exception exception)
            {
            }
        }

        private void Randomize()
        {
            var rnd = new Random();
            // Each item gets one random key from rnd.Next() and the list is sorted by that key;
            // Items is replaced with a new list rather than shuffled in place.
            Items = Items.OrderBy(c => rnd.Next()).Select(i => i).ToList();
        }

        private void SetState(bool enabled)
        {
            IsNextCommandEnabled = enabled;
            IsPreviousCommandEnabled = enabled;

            ClearTimer();

            if (enabled)
            {
                CreateTimer();
            }
        }

        private void Next()
        {
            var items = Items.Where(c => c.IsEnabled).ToList();

            if (CurrentItem == null || !items.Any())
            {
                return;
            }

            Pause();
            var max = items.Count - 1;

            // If CurrentItem is no longer enabled, IndexOf returns -1, so the step lands on index
            // 0 and the first enabled item is shown.
            int index = items.IndexOf(CurrentItem);
            index++;

            // Wraps around: with three enabled items, stepping forward from index 2 gives 3, which
            // exceeds max 2, so the first item is shown.
            if (index <= max)
            {
                CurrentItem = items[index];
            }
            else
            {
                CurrentItem = items.First();
            }

            Resume();
        }

        private void Previous()
        {
            var items = Items.Where(c => c.IsEnabled).ToList();

            if (CurrentItem == null || !items.Any())
            {
                return;
            }

            Pause();

            // A current item missing from the enabled list gives -1 here and -2 after the step,
            // which falls through to the last enabled item.
            int index = items.IndexOf(CurrentItem);

            index--;

            if (index >= 0)
            {
                CurrentItem = items[index];
            }
            else
            {
                CurrentItem = items.Last();
            }

            Resume();
        }

        private void CreateTimer()
        {
            // Converts TipsIntervalInSeconds to milliseconds and uses the result for both the
            // first delay and the period; 10 seconds gives 10000.
            int interval = (int)GlobalSettings.TipsIntervalInSeconds * 1000;
            _timer = new Timer(OnTimer, _timer, interval, interval, false, false);
        }

        private void ClearTimer()
        {
            try
            {
                // Setting _timer to null in finally, even if stopping throws, makes IsCanceled
                // report true so that Resume can create a fresh timer.
                TimerUtil.Stop(_timer);
            }
            finally
            {
                _timer = null;
            }
        }

        private void OnTimer(object obj)
        {
            // A tick that arrives after the timer was cleared or cancelled is ignored, so a paused
            // view does not advance.
            if (IsCanceled)
            {
                return;
            }

            Next();
        }

        public ICommand NextItemCommand { get; }

        public ICommand PreviousItemCommand { get; }

        private bool IsCanceled => _timer == null || _timer.IsCancellationRequested;

        public TipItem CurrentItem
        {
            get => _currentItem;
            set => SetProperty(ref _currentItem, value);
        }

        public IList<TipItem> Items { get; set; }

        public bool IsPaused { get; private set; }

        public bool IsNextCommandEnabled
        {
            get => _isNextCommandEnabled;
            set => SetProperty(ref _isNextCommandEnabled, value);
        }

        public bool IsPreviousCommandEnabled
        {
            get => _isPreviousCommandEnabled;
            set => SetProperty(ref _isPreviousCommandEnabled, value);
        }
    }
}
