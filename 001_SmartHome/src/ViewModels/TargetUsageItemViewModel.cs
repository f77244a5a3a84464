/*
 * Backs one target-usage card for a single energy type, comparing the monthly goal with what
 * non-producing devices have used so far this month. Load reads the yearly goals, derives the
 * monthly target and a pro-rated target up to today, then fetches this month's accumulated usage
 * for each matching device and sums it. SetTeaser fills the same properties with fixed figures and
 * sets the flags that make Load return at once. The setters raise change notifications for the
 * computed display strings, the sign prefix and the comparison flag that depend on them, so
 * bindings refresh without recalculating anything here.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq.Expressions;
using SmartHome.Services.Interface;
using Acr.UserDialogs;
using SmartHome.Models.GoalUsage;
using SmartHome.Models.DeviceUsage;
using SmartHome.Common;
using SmartHome.Models.Device;
using SmartHome.Models.Base.Energy;
using SmartHome.Models.Helpers;
using SmartHome.Services.Implementation;
using MvvmCross.Localization;

namespace SmartHome.ViewModels
{
    public class TargetUsageItemViewModel : BaseViewModel
    {
        readonly IDataService _dataService;
        /// <summary>
        /// Cache of the device list already filtered to this EnergyType and to non-producers; Load
        /// reuses it when it is called without a list.
        /// </summary>
        IList<Device> _devices;
        IMvxTextProvider _textProvider;
        /// <summary>
        /// Culture used to format today's date inside the two label properties.
        /// </summary>
        readonly IFormatProvider _culture;

        #region constructor

        public TargetUsageItemViewModel(IDataService dataService, EnergyType energyType)
        {
            _dataService = dataService;
            EnergyType = energyType;

            _textProvider = App.LocalizationProvider;
            _culture = App.Culture;
        }
        #endregion

        /// <summary>
        /// Runs at most one load at a time: a busy or teaser instance returns immediately. Every
        /// early return clears the busy state again. A device list passed in replaces the cache
        /// after filtering, while a null list falls back to the cache or to the service.
        /// </summary>
        public async void Load(IList<Device> deviceList = null)
        {
            if (IsTeaser || IsBusy)
            {
                return;
            }

            SetBusyState(true);
            // Cleared before the await so the display strings show the placeholder until goals are
            // known.
            HasPlan = false;

            var goals = await _dataService.GetGoalUsage();
            if (goals == null || goals.Count < 1)
            {
                SetBusyState(false);
                return;
            }

            HasPlan = true;
            switch (EnergyType)
            {
                case EnergyType.Electricity:
                    TargetYear = goals.Sum(g => g.Attributes.Electricity ?? 0);
                    // No goal for the current month, or a missing Electricity value, counts as
                    // zero.
                    TargetMonth = goals.FirstOrDefault(g => g.Attributes.Month == DateTime.Today.Month)?.Attributes.Electricity ?? 0;
                    goals.Where(g => g.Attributes.Month < DateTime.Today.Month).Sum(g => g.Attributes.Electricity ?? 0);
                    break;

                case EnergyType.Gas:
                    TargetYear = goals.Sum(g => g.Attributes.Gas ?? 0);
                    TargetMonth = goals.FirstOrDefault(g => g.Attributes.Month == DateTime.Today.Month)?.Attributes.Gas ?? 0;
                    goals.Where(g => g.Attributes.Month < DateTime.Today.Month).Sum(g => g.Attributes.Gas ?? 0);
                    break;

                default:
                    break;
            }

            // Spreads the month's target evenly over its days. For example, TargetMonth 300 in a
            // 30-day month gives 10 per day, so on day 10 TargetMonthTillToday becomes 100.
            var dailyTarget = TargetMonth / DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month);
            TargetMonthTillToday = dailyTarget * DateTime.Today.Day;


            decimal monthValue = 0;

            var monthUsageTasks = new List<Task<DeviceUsage>>();

            // Add device non-producers, but only for gas or electricity
            if (deviceList == null)
            {
                if (_devices != null)
                {
                    deviceList = _devices;
                }
                else
                {
                    // Fetched only when there is neither a passed list nor a cached one; a null
                    // result ends the load with HasPlan still true and the usage value unchanged.
                    var allDevices = await _dataService.GetAllDevices();
                    if (allDevices == null)
                    {
                        SetBusyState(false);
                        return;
                    }
                    // Keeps devices whose energy type is set and equals this card's type and which
                    // are not producers.
                    deviceList = allDevices.Devices.Where(d => d.Attributes.EnergyType.HasValue && d.Attributes.EnergyType.Value == EnergyType && !d.IsProducer).ToList();
                    _devices = deviceList;
                }
            }
            else
            {
                deviceList = deviceList.Where(d => d.Attributes.EnergyType.HasValue && d.Attributes.EnergyType.Value == EnergyType && !d.IsProducer).ToList();
                _devices = deviceList;
            }

            if (deviceList != null)
            {
                foreach (var device in deviceList)
                {
                    switch (EnergyType)
                    {
                        case EnergyType.Electricity:
                            // A device with group member ids contributes one request per member id
                            // instead of one for its own id.
                            if (device.DeviceIdsInGroup == null)
                            {
                                monthUsageTasks.Add(GetUsage(device.Id, AccumulatedUsagePeriod.ThisMonth));
                            }
                            else
                            {
                                foreach (var id in device.DeviceIdsInGroup)
                                {
                                    monthUsageTasks.Add(GetUsage(id, AccumulatedUsagePeriod.ThisMonth));
                                }
                            }
                            break;

                        case EnergyType.Gas:
                            if (device.DeviceIdsInGroup == null)
                            {
                                monthUsageTasks.Add(GetUsage(device.Id, AccumulatedUsagePeriod.ThisMonth));
                            }
                            else
                            {
                                foreach (var id in device.DeviceIdsInGroup)
                                {
                                    monthUsageTasks.Add(GetUsage(id, AccumulatedUsagePeriod.ThisMonth));
                                }
                            }
                            break;

                        default:
                            break;
                    }
                }
            }

            // All requests run concurrently; the loop below then reads the finished results in
            // list order, so its awaits do not wait again.
            await Task.WhenAll(monthUsageTasks);

            foreach (var monthTask in monthUsageTasks)
            {
                // Electricity readings are converted to kWh before adding; gas readings are added
                // as reported.
                monthValue = AddUsage(EnergyType == EnergyType.Electricity, await monthTask, monthValue);
            }

            // Zero when there are no matching devices or every result was null.
            UsageMonthTillToday = Convert.ToDouble(monthValue);

            SetBusyState(false);
        }

        /// <summary>
        /// Sets fixed demonstration figures for electricity and gas and leaves other types
        /// unchanged. IsTeaser makes later Load calls return without touching these values.
        /// </summary>
        public void SetTeaser()
        {
            switch (EnergyType)
            {
                case EnergyType.Electricity:
                    TargetMonth = 250;
                    TargetYear = 3000;
                    TargetMonthTillToday = 100;
                    UsageMonthTillToday = 125;
                    break;

                case EnergyType.Gas:
                    TargetMonth = 115;
                    TargetYear = 1400;
                    TargetMonthTillToday = 65;
                    UsageMonthTillToday = 53;
                    break;

                default:
                    break;
            }

            HasPlan = true;
            IsTeaser = true;
            IsLocked = true;
        }

        private async Task<DeviceUsage> GetUsage(string id, AccumulatedUsagePeriod period)
        {
            return await _dataService.GetOneDeviceAccumulatedUsage(id, period);
        }

        /// <summary>
        /// Returns the running total plus one device's reading, leaving it unchanged for a null
        /// result and treating a missing value as 0. For electricity the reported unit feeds
        /// ConverterHelper.TokWh, and Wh is assumed when no unit is given.
        /// </summary>
        private static decimal AddUsage(bool electricity, DeviceUsage usage, decimal value)
        {
            if (electricity)
            {
                if (usage != null)
                {
                    value += usage.Attributes?.Unit != null ? ConverterHelper.TokWh(usage.Attributes.Unit.GetValueOrDefault(), usage.Attributes?.Value ?? 0) : ConverterHelper.TokWh(EnergyUnit.Wh, usage.Attributes?.Value ?? 0);
                }
            }
            else
            {
                if (usage != null)
                {
                    value += usage.Attributes?.Value ?? 0;
                }
            }
            return value;
        }

        bool _isTeaser;
        public bool IsTeaser
        {
            get { return _isTeaser; }
            set
            {
                SetProperty(ref _isTeaser, value);
            }
        }


        bool _isLastTeaser;
        public bool IsLastTeaser
        {
            get { return _isLastTeaser; }
            set
            {
                SetProperty(ref _isLastTeaser, value);
            }
        }

        bool _hasPlan;
        /// <summary>
        /// Every display string checks this flag, so the setter notifies all of them and the
        /// comparison values at once.
        /// </summary>
        public bool HasPlan
        {
            get
            {
                return _hasPlan;
            }
            set
            {
                _hasPlan = value;

                RaisePropertyChanged(() => TargetMonthDisplay);
                RaisePropertyChanged(() => TargetMonthTillTodayDisplay);
                RaisePropertyChanged(() => UsageMonthTillTodayDisplay);
                RaisePropertyChanged(() => IsBelowTargetMonth);
                RaisePropertyChanged(() => TargetMonthDifference);
                RaisePropertyChanged(() => TotalUsageMonthResultPrefix);
                RaisePropertyChanged(() => TotalUsageMonthResultDisplay);
            }
        }

        public EnergyType EnergyType { get; set; }

        /// <summary>
        /// Translated unit name appended to every display string: kWh for electricity, m3 for gas,
        /// the Unknown unit otherwise.
        /// </summary>
        public string Suffix
        {
            get
            {
                switch (EnergyType)
                {
                    case EnergyType.Electricity:
                        return EnumExtensions.GetTranslatedEnumValue(EnergyUnit.kWh);

                    case EnergyType.Gas:
                        return EnumExtensions.GetTranslatedEnumValue(EnergyUnit.m3);

                    default:
                        return EnumExtensions.GetTranslatedEnumValue(EnergyUnit.Unknown);
                }
            }
        }

        double _targetMonth;
        public double TargetMonth
        {
            get
            {
                return _targetMonth;
            }
            set
            {
                SetProperty(ref _targetMonth, value);

                RaisePropertyChanged(() => TargetMonthDisplay);
            }
        }

        /// <summary>
        /// Values above 10 go through Convert.ToInt32, which rounds to the nearest integer with
        /// ties to even, so 12.5 shows as 12. Values of 10 or less keep one decimal, so 4 shows as
        /// 4.0. Without a plan the number is replaced by dashes.
        /// </summary>
        public string TargetMonthDisplay
        {
            get
            {
                if (HasPlan)
                {
                    if (TargetMonth > 10)
                    {
                        return $"{Convert.ToInt32(TargetMonth)} {Suffix}";
                    }
                    else
                    {
                        return $"{TargetMonth:0.0} {Suffix}";
                    }
                }
                return $"--- {Suffix}";
            }
        }

        double _targetYear;
        public double TargetYear
        {
            get
            {
                return _targetYear;
            }
            set
            {
                SetProperty(ref _targetYear, value);
            }
        }

        double _targetMonthTillToday;
        public double TargetMonthTillToday
        {
            get
            {
                return _targetMonthTillToday;
            }
            set
            {
                // Each value derived from the pro-rated target is notified here, because none of
                // them is stored.
                SetProperty(ref _targetMonthTillToday, value);
                RaisePropertyChanged(() => TargetMonthTillTodayDisplay);
                RaisePropertyChanged(() => IsBelowTargetMonth);
                RaisePropertyChanged(() => TargetMonthDifference);
                RaisePropertyChanged(() => TotalUsageMonthResultPrefix);
                RaisePropertyChanged(() => TotalUsageMonthResultDisplay);
            }
        }

        public string TargetMonthTillTodayDisplay
        {
            get
            {
                if (HasPlan)
                {
                    if (TargetMonthTillToday > 10)
                    {
                        return $"{Convert.ToInt32(TargetMonthTillToday)} {Suffix}";
                    }
                    else
                    {
                        return $"{TargetMonthTillToday:0.0} {Suffix}";
                    }
                }
                return $"--- {Suffix}";
            }
        }

        double _usageMonthTillToday;
        public double UsageMonthTillToday
        {
            get
            {
                return _usageMonthTillToday;
            }
            set
            {
                // Notifies the same derived values as TargetMonthTillToday, since both feed the
                // difference.
                SetProperty(ref _usageMonthTillToday, value);
                RaisePropertyChanged(() => UsageMonthTillTodayDisplay);
                RaisePropertyChanged(() => IsBelowTargetMonth);
                RaisePropertyChanged(() => TargetMonthDifference);
                RaisePropertyChanged(() => TotalUsageMonthResultPrefix);
                RaisePropertyChanged(() => TotalUsageMonthResultDisplay);
            }
        }

        public string UsageMonthTillTodayDisplay
        {
            get
            {
                if (HasPlan)
                {
                    if (UsageMonthTillToday > 10)
                    {
                        return $"{Convert.ToInt32(UsageMonthTillToday)} {Suffix}";
                    }
                    else
                    {
                        return $"{UsageMonthTillToday:0.0} {Suffix}";
                    }
                }
                return $"--- {Suffix}";
            }
        }

        /// <summary>
        /// Shows the size of the gap between the pro-rated target and usage, with its sign supplied
        /// separately by TotalUsageMonthResultPrefix. For example, target 100 and usage 125 give a
        /// diff of 25, shown as the integer 25 because it is above 10.
        /// </summary>
        public string TotalUsageMonthResultDisplay
        {
            get
            {
                if (HasPlan)
                {
                    var diff = Math.Abs(TargetMonthTillToday - UsageMonthTillToday);
                    if (diff > 10)
                    {
                        return $"{Convert.ToInt32(diff)} {Suffix}";
                    }
                    else
                    {
                        return $"{diff:0.0} {Suffix}";
                    }
                }
                return $"--- {Suffix}";
            }
        }

        /// <summary>
        /// Gives "+" when usage exceeds the pro-rated target and "-" when it is below. A single
        /// space is returned on an exact match or without a plan, which keeps the text width
        /// stable.
        /// </summary>
        public string TotalUsageMonthResultPrefix
        {
            get
            {
                if (HasPlan && TargetMonthDifference != 0)
                {
                    if (!IsBelowTargetMonth)
                    {
                        return "+";
                    }
                    else
                    {
                        return "-";
                    }
                }
                return " ";
            }
        }

        public bool IsBelowTargetMonth
        {
            get
            {
                // Zero difference counts as below target, so exactly meeting the target is treated
                // as on track.
                return TargetMonthDifference >= 0;
            }
        }

        /// <summary>
        /// Positive means usage so far is under the pro-rated target; for example, 100 minus 125
        /// gives -25, which means over target.
        /// </summary>
        public double TargetMonthDifference
        {
            get
            {
                return TargetMonthTillToday - UsageMonthTillToday;
            }
        }

        public string TargetConfiguredForLabel
        { 
            get
            {
                // The date pattern itself comes from the localized texts, so the month name is
                // formatted with that pattern under the app culture before being inserted into the
                // translated sentence.
                var monthName = DateTime.Today.ToString(_textProvider.GetText("", "DateFormat", "MonthName"), _culture);
                return _textProvider.GetText("", "TargetUsageItemViewModel", "TargetConfiguredFor", monthName);
            }
        }

        public string TillTodayLabel
        { 
            get
            {
                // Same approach as the month label, using the localized day-of-month pattern for
                // today.
                var day = DateTime.Today.ToString(_textProvider.GetText("", "DateFormat", "DayOfMonth"), _culture);
                return _textProvider.GetText("", "TargetUsageItemViewModel", "TillToday", day);
            }
        }
    }
}
