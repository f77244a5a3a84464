using System;
using System.Threading.Tasks;
using MvvmCross.Plugins.Messenger;
using Newtonsoft.Json;
using SmartHome.Common;
using SmartHome.Messages;
using SmartHome.Models.Base.Usage.Enums;
using SmartHome.Models.Chart.Base;
using SmartHome.Models.Chart.UsageHistory;
using SmartHome.Models.DeviceUsage;
using SmartHome.Models.Thermostat;
using SmartHome.ViewModels.Interfaces;
using SmartHome.Navigation.Parameters;
using SmartHome.Services.Implementation;
using SmartHome.Services.Interface;

namespace SmartHome.ViewModels
{
    /// <summary>
    /// ViewModel for the thermostat usage history
    /// </summary>
    public class ThermostatUsageHistoryViewModel : BaseViewModel, IThermostatUsageHistoryViewModel
    {
        /// <summary>
        /// Both subscription tokens are held in fields so Dispose can unsubscribe; the messenger
        /// keeps handlers while a token is alive.
        /// </summary>
        private readonly MvxSubscriptionToken _loginMessageToken;
        private readonly MvxSubscriptionToken _logoutMessageToken;

        private readonly IDataService _dataService;
        private readonly IThermostatChartService _chartService;

        private Thermostat _thermostat;

        /// <summary>
        /// The thermostat
        /// </summary>
        public Thermostat Thermostat
        {
            get { return _thermostat; }
            set { SetProperty(ref _thermostat, value); }
        }

        /// <summary>
        /// The chart model
        /// </summary>
        public ChartModel<ThermostatHistoryChartItem> ChartModel { get; set; }

        //--------------------------------------------------
        // Constructor
        //--------------------------------------------------
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ThermostatUsageHistoryViewModel" /> class.
        /// </summary>
        /// <param name="dataService">The data service.</param>
        /// <param name="chartService">The chart service.</param>
        public ThermostatUsageHistoryViewModel(IDataService dataService, IThermostatChartService chartService)
        {
            // Injection

            _dataService = dataService;
            _chartService = chartService;

            // Register messages

            _loginMessageToken = Messenger.Subscribe<SuccesfulLoginMessage>(OnSuccesfulLogin);
            _logoutMessageToken = Messenger.Subscribe<SuccesfulLogoutMessage>(OnSuccesfulLogout);
        }

        #endregion

        /// <summary>
        /// Initializes the specified view model with the given parameters.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public void Init(ThermostatUsageHistoryParameter parameter)
        {
            // Init runs before OnNavigatedTo, so Thermostat is set by the time LoadChartModel
            // reads Thermostat.Id. A null or invalid SerializedThermostat makes this throw here,
            // outside any catch.
            Thermostat = JsonConvert.DeserializeObject<Thermostat>(parameter.SerializedThermostat);
        }

        /// <summary>
        /// The ViewModel is fired is the view is navigated to
        /// </summary>
        public override void OnNavigatedTo()
        {
            base.OnNavigatedTo();
            // The returned task is not awaited, so navigation completes before the chart is loaded
            // and any exception is absorbed inside LoadChartModel.
            LoadChartModel();
        }

        //--------------------------------------------------
        // Message handling
        //--------------------------------------------------
        #region Handle login and logout

        /// <summary>
        /// When the login was a success, this viewmodel has to be reset
        /// </summary>
        /// <param name="loginMessage">The login message.</param>
        private void OnSuccesfulLogin(SuccesfulLoginMessage loginMessage)
        {
            // Close this
            Messenger.Publish(new CloseViewModelMessage<ThermostatUsageHistoryViewModel>(this));
        }

        /// <summary>
        /// When the logout was a success, this viewmodel has to be reset
        /// </summary>
        /// <param name="logoutMessage">The logout message.</param>
        private void OnSuccesfulLogout(SuccesfulLogoutMessage logoutMessage)
        {
            // Close this
            Messenger.Publish(new CloseViewModelMessage<ThermostatUsageHistoryViewModel>(this));
        }

        #endregion

        /// <summary>
        /// Loads the chart model.
        /// </summary>
        /// <returns></returns>
        public async Task LoadChartModel()
        {
            // The busy flag is cleared in finally, so it is reset even when loading fails.
            SetBusyState(true);

            try
            {
                // Make sure the arguments are correctly processed

                var selectedInterval = UsageTimeInterval.Hour;
                // For Day and Month this holds a count of months or years, cast to int before use,
                // so fractional settings are truncated there.
                Double defaultNumberOfDays;
                // The end is midnight at the start of tomorrow, so today's data up to now falls
                // inside the range.
                var endTime = DateTime.Today.AddDays(1);
                var beginTime = DateTime.Today;

                // With selectedInterval fixed to Hour, only the Hour branch runs; e.g. a setting
                // of 2 with today at midnight of the 10th gives a range from the 8th to the 11th.
                switch (selectedInterval)
                {
                    case UsageTimeInterval.Quarter:
                        defaultNumberOfDays = GlobalSettings.ChartTimePeriodQuarterDefaultNumberOfDays;
                        beginTime = beginTime.AddDays(-1*defaultNumberOfDays);
                        break;
                    case UsageTimeInterval.Hour:
                        defaultNumberOfDays = GlobalSettings.ChartTimePeriodHourDefaultNumberOfDays;
                        beginTime = beginTime.AddDays(-1*defaultNumberOfDays);
                        break;
                    case UsageTimeInterval.Day:
                        defaultNumberOfDays = GlobalSettings.ChartTimePeriodDayDefaultNumberOfMonths;
                        beginTime = beginTime.AddMonths(-1 * (int)defaultNumberOfDays);
                        break;
                    case UsageTimeInterval.Month:
                        defaultNumberOfDays = GlobalSettings.ChartTimePeriodMonthsDefaultNumberOfYears;
                        var beginDate = beginTime.AddYears(-1 * (int)defaultNumberOfDays);
                        // The Month range starts on the first of the month, so a whole first month
                        // is charted.
                        beginTime = new DateTime(beginDate.Year, beginDate.Month, 1);
                        break;
                }

                // The list starts empty so the chart service always gets a non-null list, even
                // when the data service returns null.
                ThermostatUsageList totalUsageHistory = new ThermostatUsageList { ThermostatUsages = new System.Collections.Generic.List<ThermostatUsage>() };

                var nextBatchMeasurementCollection = await _dataService.GetThermostatMeasurements(Thermostat.Id, selectedInterval, beginTime, endTime);

                if (nextBatchMeasurementCollection != null)
                {
                    totalUsageHistory.ThermostatUsages.AddRange(nextBatchMeasurementCollection.ThermostatUsages);
                }

                // Create the chart model

                var useExistingData = ChartModel != null;
                // The previous chart data is passed on and the flag is published so the view can
                // tell an update of an existing chart from a first one.
                var existingData = ChartModel?.Data;

                ChartModel = _chartService.GetThermostatUsageHistoryChartModel(Thermostat, totalUsageHistory,
                    selectedInterval, existingData);

                // Publish this message

                Messenger.Publish(new ChartModelUpdatedMessage<ThermostatHistoryChartItem>("UsageHistory", ChartModel, useExistingData));
            }
            catch (Exception)
            {
                Messenger.Publish(new ServiceErrorMessage(this));
            }
            finally
            {
                // Any failure in fetching or charting is reported above, and the view keeps its
                // old chart.
                SetBusyState(false);
            }

            return;
        }

        //--------------------------------------------------
        // Finalizer / Dispose
        //--------------------------------------------------
        #region Finalizer

        /// <summary>
        /// Does the actual disposing logic
        /// </summary>
        public override void Dispose()
        {
            // Remove message handlers

            Messenger.Unsubscribe<SuccesfulLoginMessage>(_loginMessageToken);
            // Unsubscribing before base.Dispose stops login or logout messages from reaching this
            // instance once it is torn down.
            Messenger.Unsubscribe<SuccesfulLogoutMessage>(_logoutMessageToken);

            base.Dispose();
        }

        #endregion
    }
}
