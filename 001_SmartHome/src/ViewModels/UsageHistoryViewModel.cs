/*
 * Shows a device's usage history as a chart that can be filtered by time interval and by unit.
 * Init rebuilds the device from JSON in the navigation parameter, builds the interval and unit
 * lists, and selects the values last saved in Settings, with fallbacks. OnNavigatedTo loads the
 * chart on a background task. LoadChartModel fetches usage for one device or for a group, asks the
 * chart service for a model and announces it through the messenger. The two filter commands update
 * the selection and reload, but the first call to each after navigation is ignored; a successful
 * login or logout closes the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using Newtonsoft.Json;
using SmartHome.Common;
using SmartHome.Helpers;
using SmartHome.Messages;
using SmartHome.Models.Base.Usage.Enums;
using SmartHome.Models.Chart.Base;
using SmartHome.Models.Chart.UsageHistory;
using SmartHome.Models.Device;
using SmartHome.Models.DeviceUsage;
using SmartHome.Models.Selection;
using SmartHome.Navigation.Parameters;
using SmartHome.Services.Interface;
using SmartHome.ViewModels.Interfaces;
using Xamarin;

namespace SmartHome.ViewModels
{
    public class UsageHistoryViewModel : BaseViewModel, IUsageHistoryViewModel
    {
        private readonly MvxSubscriptionToken _loginMessageToken;
        private readonly MvxSubscriptionToken _logoutMessageToken;

        /// <summary>
        /// Each flag stays false until the first change callback of its filter after navigation,
        /// which only sets it; later callbacks reload the chart.
        /// </summary>
        private bool canProcessTimeInterval = false, canProcessUnitOfmeasure = false;

        private List<SelectionItem> _timeIntervals;
        private List<SelectionItem> _unitOfMeasures;
        private SelectionItem _selectedTimeInterval;
        private SelectionItem _selectedUnitOfMeasure;
        private readonly IDataService _dataService;
        private readonly IChartService _chartService;
        private Device _device;
        private MvxAsyncCommand<SelectionItem> _filterByUnitOfMeasureCommand;
        private MvxAsyncCommand<SelectionItem> _filterByTimeIntervalCommand;

        public Device Device
        {
            get { return _device; }
            set { this.SetProperty(ref _device, value); }
        }

        /// <summary>
        /// Parses the device's Unit by its name into a UsageUnitOfMeasure; with no device set,
        /// Unknown is returned without parsing.
        /// </summary>
        public UsageUnitOfMeasure CurrentDeviceUnitOfMeasure
        {
            get
            {
                UsageUnitOfMeasure currenDeviceUnitOfMeasure = UsageUnitOfMeasure.Unknown;

                if (Device == null)
                {
                    return currenDeviceUnitOfMeasure;
                }

                Enum.TryParse(Device.Unit.ToString(), out currenDeviceUnitOfMeasure);

                //Display Wh as kWh
                if (currenDeviceUnitOfMeasure == UsageUnitOfMeasure.Wh)
                {
                    currenDeviceUnitOfMeasure = UsageUnitOfMeasure.kWh;
                }

                return currenDeviceUnitOfMeasure;
            }
        }

        public List<SelectionItem> TimeIntervals
        {
            get => _timeIntervals;
            set => SetProperty(ref _timeIntervals, value);
        }

        public SelectionItem SelectedTimeInterval
        {
            get => _selectedTimeInterval;
            set
            {
                SetProperty(ref _selectedTimeInterval, value);
                // Every assignment through this setter is saved to Settings, so Init can restore
                // the choice next time; the value's Value is cast without a null check.
                Settings.ChartSelectedTimeInterval = (UsageTimeInterval) value.Value;
            }
        }

        public List<SelectionItem> UnitOfMeasures
        {
            get => _unitOfMeasures;
            set => SetProperty(ref _unitOfMeasures, value);
        }
        public SelectionItem SelectedUnitOfMeasure
        {
            get => _selectedUnitOfMeasure;
            set
            {
                SetProperty(ref _selectedUnitOfMeasure, value);
                // Unlike the time interval, a null selection is accepted here and leaves the
                // stored preference unchanged.
                if (value != null)
                {
                    Settings.ChartSelectedUnitOfMeasure = (UsageUnitOfMeasure) value.Value;
                }
            }
        }

        public ChartModel<UsageHistoryChartItem> ChartModel { get; set; }

        /// <summary>
        /// Both subscriptions are weak; the tokens are kept in fields because the messenger ends a
        /// subscription once its token is collected.
        /// </summary>
        public UsageHistoryViewModel(IDataService dataService, IChartService chartService)
        {
            _dataService = dataService;
            _chartService = chartService;

            _loginMessageToken = Messenger.Subscribe<SuccesfulLoginMessage>(OnSuccesfulLogin, MvxReference.Weak);
            _logoutMessageToken = Messenger.Subscribe<SuccesfulLogoutMessage>(OnSuccesfulLogout, MvxReference.Weak);
        }

        public void Init(UsageHistoryParameter usageHistoryParameter)
        {
            // The device, its grouping flag and the group member ids arrive serialized in the
            // parameter; the ids are deserialized separately and attached to the device.
            Device = JsonConvert.DeserializeObject<Device>(usageHistoryParameter.SerializedDevice);
            Device.IsGroupOfDevices = usageHistoryParameter.IsGroupOfDevices;
            Device.DeviceIdsInGroup =
                JsonConvert.DeserializeObject<List<string>>(usageHistoryParameter.GroupedDeviceIdsAsString);
            TimeIntervals = _dataService.GetEnumSelectionItems<UsageTimeInterval>();
            // Euro is offered first in every case, and the device's own unit is added only when
            // known. For a device in Wh the list becomes Euro, then kWh.
            var uoms = new List<SelectionItem>()
            {
                new SelectionItem(UsageUnitOfMeasure.Euro, "Euro")
            };

            if (CurrentDeviceUnitOfMeasure != UsageUnitOfMeasure.Unknown)
            {
                uoms.Add(new EnumSelectionItem<UsageUnitOfMeasure>(CurrentDeviceUnitOfMeasure));
            }

            UnitOfMeasures = new List<SelectionItem>(uoms);
            var _preferredTimeInterval = Settings.ChartSelectedTimeInterval;
            var _preferredUnitOfMeasure = Settings.ChartSelectedUnitOfMeasure;
            // Saved preferences are written straight to the backing fields, bypassing the setters,
            // so Settings is not rewritten with the value it already holds. A saved unit that is
            // not in this device's list is left unselected.
            _selectedTimeInterval =
                TimeIntervals.SingleOrDefault(interval => (UsageTimeInterval) interval.Value == _preferredTimeInterval);
            if (UnitOfMeasures.Any(unit => (UsageUnitOfMeasure) unit.Value == _preferredUnitOfMeasure))
            {
                _selectedUnitOfMeasure =
                    UnitOfMeasures.SingleOrDefault(unit => (UsageUnitOfMeasure) unit.Value ==
                                                               _preferredUnitOfMeasure);
            }

            // The fallbacks go through the setters, so the fallback value is saved to Settings as
            // well. Day is used when the saved interval is not in the list.
            if (_selectedTimeInterval == null)
            {
                SelectedTimeInterval =
                    TimeIntervals.SingleOrDefault(interval => (UsageTimeInterval)interval.Value == UsageTimeInterval.Day);
            }
            if (_selectedUnitOfMeasure == null)
            {
                // Falls back to the device's unit; when that is Unknown it is not offered, and
                // Euro is taken.
                SelectedUnitOfMeasure =
                    UnitOfMeasures.SingleOrDefault(uom => (UsageUnitOfMeasure) uom.Value == CurrentDeviceUnitOfMeasure) ?? UnitOfMeasures.First();
            }
        }

        public override void OnNavigatedTo()
        {
            base.OnNavigatedTo();

            //Skip reload of chart in change event triggered by loading page
            canProcessTimeInterval = false;
            canProcessUnitOfmeasure = false;

            // The first load runs off the calling thread with the TimeInterval trigger, so no
            // existing chart data is passed to the chart service.
            Task.Run(() => LoadChartModel(UsageChartChangeTriggerType.TimeInterval));
        }

        private void OnSuccesfulLogin(SuccesfulLoginMessage loginMessage)
        {
            //Close this modal viewmodel
            Messenger.Publish(new CloseViewModelMessage<UsageHistoryViewModel>(this));
        }

        private void OnSuccesfulLogout(SuccesfulLogoutMessage logoutMessage)
        {
            //Close this modal viewmodel
            Messenger.Publish(new CloseViewModelMessage<UsageHistoryViewModel>(this));
        }

        public IMvxAsyncCommand FilterByUnitOfMeasure
        {
            get
            {
                // Each command is created on first access and then reused.
                return _filterByUnitOfMeasureCommand ??
                       (_filterByUnitOfMeasureCommand = new MvxAsyncCommand<SelectionItem>(selectedItem => ChangeUnitOfMeasure(selectedItem)));
            }
        }

        public IMvxAsyncCommand FilterByTimeInterval
        {
            get
            {
                return _filterByTimeIntervalCommand ??
                       (_filterByTimeIntervalCommand = new MvxAsyncCommand<SelectionItem>(selectedItem => ChangeTimeInterval(selectedItem)));
            }
        }

        public async Task LoadChartModel(UsageChartChangeTriggerType triggerType)
        {
            SetBusyState(true, showVisualProgress: false);
            try
            {
                // Both selections are cast directly, so Init must have set them before this runs.
                var selectedInterval = (UsageTimeInterval) SelectedTimeInterval.Value;
                var selectedUnit = (UsageUnitOfMeasure) SelectedUnitOfMeasure.Value;
                var dateFrom = DateTime.Today;
                // dateTo is midnight tomorrow, which keeps today's usage inside the range.
                var dateTo = DateTime.Today.AddDays(1);

                //Correct date from and date to based on preset number of periods and intervals
                switch (selectedInterval)
                {
                    // Quarter and Hour go back a number of days, Day goes back months and Month
                    // goes back years; any other interval keeps dateFrom at today.
                    case UsageTimeInterval.Quarter:
                        dateFrom = dateFrom.AddDays(-1 * GlobalSettings.ChartTimePeriodQuarterDefaultNumberOfDays);
                        break;
                    case UsageTimeInterval.Hour:
                        dateFrom = dateFrom.AddDays(-1 * GlobalSettings.ChartTimePeriodHourDefaultNumberOfDays);
                        break;
                    case UsageTimeInterval.Day:
                        dateFrom = dateFrom.AddMonths(-1 * GlobalSettings.ChartTimePeriodDayDefaultNumberOfMonths);
                        break;
                    case UsageTimeInterval.Month:
                        var startDate = dateFrom.AddYears(-1 * GlobalSettings.ChartTimePeriodMonthsDefaultNumberOfYears);
                        // Month views start on the first of a month: if today is the 15th and the
                        // setting is 1, dateFrom is the 1st of the same month one year earlier.
                        dateFrom = new DateTime(startDate.Year, startDate.Month, 1);
                        break;
                }

                var totalUsageHistory = new DeviceUsageList()
                {
                    DeviceUsages = new List<DeviceUsage>()
                };
                DeviceUsageList usageHistory;
                // A group is queried by its member ids, and a single device by its own id.
                if (Device.IsGroupOfDevices)
                {
                    usageHistory = await _dataService.GetMultipleDeviceUsage(Device.DeviceIdsInGroup,
                        selectedInterval,
                        dateFrom, dateTo);
                }
                else
                {
                    usageHistory = await _dataService.GetOneDeviceUsage(Device.Id, selectedInterval, dateFrom, dateTo);
                }

                // A null response leaves the list empty, so the chart service receives a non-null
                // DeviceUsages list.
                if (usageHistory != null)
                {
                    totalUsageHistory.DeviceUsages.AddRange(usageHistory.DeviceUsages);
                }

                //Flag to indicate if we need to force a refresh of existing model
                var modelCreated = ChartModel != null;

                // Earlier chart data is passed on only for the Unit trigger; every other trigger
                // passes null.
                var existingModel =
                    triggerType == UsageChartChangeTriggerType.Unit ? ChartModel.Data : null;
                ChartModel = _chartService.GetUsageHistoryChartModel(triggerType, Device, totalUsageHistory,
                    selectedInterval, selectedUnit, existingModel);
                Messenger.Publish(new ChartModelUpdatedMessage<UsageHistoryChartItem>("UsageHistory", ChartModel,
                    modelCreated));
            }
            catch (Exception ex)
            {
                // Failures are reported through a ServiceErrorMessage instead of propagating, and
                // finally clears the busy state on both paths.
                Messenger.Publish(new ServiceErrorMessage(this));
            }
            finally
            {
                SetBusyState(false, showVisualProgress: false);
            }
        }

        public Task ChangeUnitOfMeasure(SelectionItem selectedUnitOfMeasure)
        {
            // StartNew with an async lambda returns the outer task, which finishes at the first
            // await; Unwrap gives the task that finishes when the chart has loaded.
            return Task.Factory.StartNew(
                async () =>
                {
                    // When the flag is still false, the call only sets it, so the change event
                    // raised as the picker loads does not reload the chart.
                    if (canProcessUnitOfmeasure)
                    {
                        SelectedUnitOfMeasure = selectedUnitOfMeasure;
                        Measurements.TrackEvent(ScreenName, "filter", selectedUnitOfMeasure.Caption,
                            selectedUnitOfMeasure.Caption);
                        await LoadChartModel(UsageChartChangeTriggerType.TimeInterval);
                    }

                    canProcessUnitOfmeasure = true;
                }).Unwrap();
        }

        public Task ChangeTimeInterval(SelectionItem selectedTimeInterval)
        {
            return Task.Factory.StartNew(
                async () =>
                {
                    if (canProcessTimeInterval)

                    {
                        SelectedTimeInterval = selectedTimeInterval;
                        Measurements.TrackEvent(ScreenName, "filter", selectedTimeInterval.Caption,
                            selectedTimeInterval.Caption);
                        await LoadChartModel(UsageChartChangeTriggerType.TimeInterval);
                    }

                    // The flag is set after the check, so every selection from the second call on
                    // reloads the chart.
                    canProcessTimeInterval = true;
                }).Unwrap();
        }

        public override void Dispose()
        {
            // Unsubscribing before base.Dispose keeps login and logout messages from reaching this
            // view model after disposal.
            Messenger.Unsubscribe<SuccesfulLoginMessage>(_loginMessageToken);
            Messenger.Unsubscribe<SuccesfulLogoutMessage>(_logoutMessageToken);

            base.Dispose();
        }
    }
}
