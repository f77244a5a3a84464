/*
 * Builds a rolling series of total live power readings for a chart. Init seeds one point, Load
 * fetches the live-capable devices once and starts a repeating timer, and each tick sums the
 * per-device readings into a new time-stamped point. Pause and Resume stop and restart that timer
 * through the shared _timer field, and IsCanceled reports whether that field is missing or
 * cancelling. ItemsChanged fires after each added point so a view can redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using SmartHome.Common;
using SmartHome.Models.Device;
using SmartHome.Models.DeviceUsage;
using SmartHome.Services.Helper;
using SmartHome.Services.Interface;
using SmartHome.Timers;

namespace SmartHome.ViewModels
{
    public class LiveUsageHistoryViewModel : BaseViewModel
    {
        private readonly IDataService _dataService;
        private IList<Device> _devices;
        private  Timer _timer;

        public bool IsInitialized { get; set; }

        /// <summary>
        /// True once ClearTimer has nulled the field or the timer has been asked to cancel, so a
        /// tick that starts after Pause adds no point.
        /// </summary>
        private bool IsCanceled
        {
            get { return _timer == null || _timer.IsCancellationRequested; }
        }

        public LiveUsageHistoryViewModel(IDataService dataService)
        {
            _dataService = dataService;
            Items = new ObservableCollection<LiveUsageItem>();
        }

        public ObservableCollection<LiveUsageItem> Items { get; }
        public event EventHandler ItemsChanged;
        /// <summary>
        /// Seeds the series with the value carried over from the live-usage screen, where a null
        /// reading is converted to 0 before it arrives here.
        /// </summary>
        public void Init(double initValue)
        {
            Items.Add(new LiveUsageItem
            {
                Value = Convert.ToDecimal(initValue),
                Time = DateTime.Now
            });
        }

        public async Task Load() 
        {
            // Makes the device fetch happen only once per instance; later calls do nothing, even
            // if the list came back empty.
            if (IsInitialized) return;

            SetBusyState(true);

            _devices = await _dataService.GetLiveDevicesAsync();

            SetBusyState(false);
            IsInitialized = true;

            if (!_devices.Any()) return;

            StartHistory();
        }

        public void Pause()
        {
            ClearTimer();
        }

        public void Resume()
        {
            if (_devices == null || !_devices.Any()) return;
            if (!IsCanceled) return;

            StartHistory();
        }

        private void StartHistory()
        {
            _timer = new Timer(OnTimer, _timer, 0,
           (int) GlobalSettings.LiveUsageHistoryMinimumSecondsBetweenRequest*1000);
        }

        private void ClearTimer()
        {
            try
            {
                TimerUtil.Stop(_timer);
            }
            finally
            {
                _timer = null;
            }
        }

        private async void OnTimer(object obj)
        {
            if (IsCanceled) return;
            await CalculateUsageAsync(_devices);
        }

        private async Task CalculateUsageAsync(IList<Device> devices)
        {
            if (devices == null || !devices.Any()) return;
            if (IsCanceled) return;

            decimal liveUsage = 0;
            var tasks = devices.Select(i => DeviceService.GetLiveUsageByDevice(i, _dataService)).ToArray();
            await Task.WhenAll(tasks);

            foreach (var task in tasks)
            {
                liveUsage = liveUsage + task.Result;
            }
            Items.Add(new LiveUsageItem
            {
                Value = liveUsage,
                Time = DateTime.Now
            });
            // Trims at most one point per tick: with a limit of 60, adding the 61st point removes
            // index 0 and the count returns to 60.
            if(Items.Count > GlobalSettings.LiveUsageHistoryMaxDataPointsToKeep)
                Items.RemoveAt(0);
            OnItemsChanged();
        }

        protected virtual void OnItemsChanged()
        {
            ItemsChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
