/*
 * Drives a dashboard tile that shows a device's usage for today as cost and energy. LoadUsage
 * fetches that usage, for a single device or for a device group through a multi-device request. It
 * stores the result on the Device and raises ActualUsage, which formats it; the Device setter
 * raises ActualUsage too. The history command passes the device on as JSON to the usage history
 * page.
 */
using MvvmCross.Core.ViewModels;
using SmartHome.Models.Device;
using SmartHome.Models.Base.Energy;
using SmartHome.ViewModels.Interfaces;
using SmartHome.Common;
using SmartHome.Models.DeviceUsage;
using SmartHome.Services.Interface;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using SmartHome.Navigation.Parameters;

namespace SmartHome.ViewModels
{
  public class UsageTileViewModel : BaseViewModel, IUsageTileViewModel
  {
    private readonly IDataService _dataService;
    private Device _device;
    private IMvxCommand _showUsageHistoryCommand;

    public UsageTileViewModel(IDataService dataService)
    {
      _dataService = dataService;
      // The tile always covers today, so the timeframe label is fixed at construction.
      Timeframe = App.LocalizationProvider.GetText(StaticResources.GeneralResourceName, "General", "Today");
    }

    public Device Device
    {
      get
      {
        return _device;
      }
      set
      {
        SetProperty(ref _device, value, "Device");
        RaisePropertyChanged(() => ActualUsage);
      }
    }

    public string Timeframe { get; set; }

    public bool IsProduction
    {
      get
      {
        return Device.Attributes.IsProducer;
      }
    }

    public bool isActivation
    {
      get
      {
        return Device.IsActivationDevice;
      }
    }

    public string ActualMeasurement
    {
      get
      {
        // Falls back to the localized unknown text when the device has no current measurement.
        // Otherwise it gives the value and unit separated by a space.
        string returnValue = App.LocalizationProvider.GetText(StaticResources.GeneralResourceName, "General", "Unknown");
        if (Device.ActualMeasurement?.Attributes?.Measurement != null)
        {
          var measurement = Device.ActualMeasurement.Attributes.Measurement;
          returnValue = string.Format("{0} {1}", measurement.Value, measurement.Unit);
        }
        return returnValue;
      }
    }

    /// <summary>
    /// Without usage data the tile shows zero cost and zero value in the device's unit. Watt-hours
    /// are converted to kilowatt-hours. Example: 2500 Wh with cost 0.4 gives "€ 0.40 | 2.5"
    /// followed by the translated unit name. Number separators follow the current culture.
    /// </summary>
    public string ActualUsage
    {
      get
      {
        decimal value = 0;
        decimal cost = 0;
        var energyUnit = Device.Unit;

        if (Device?.ActualUsage != null)
        {
          var attributes = Device.ActualUsage?.Attributes;
          value = attributes?.Value ?? 0;
          cost = attributes?.Cost ?? 0;
          energyUnit = attributes.Unit ?? Device.Unit;

          if (energyUnit == EnergyUnit.Wh)
          {
            value = attributes.Value / 1000;
            energyUnit = EnergyUnit.kWh;
          }
        }
        return string.Format("€ {0:N2} | {1:N1} {2}", cost, value, energyUnit.GetTranslatedEnumValue());
      }
    }

    public IMvxCommand ShowUsageHistoryCommand
    {
      get
      {
        if (_showUsageHistoryCommand == null)
          _showUsageHistoryCommand = new MvxCommand(() =>
          {
            // The tracked view name joins the screen name and the device type. A null ID list is
            // sent as an empty JSON array, so the history page always receives a list.
            Measurements.TrackView($"{ScreenName}_{Device.Type}");
            ShowViewModel<UsageHistoryViewModel>(new UsageHistoryParameter
            {
              SerializedDevice = JsonConvert.SerializeObject(Device),
              IsGroupOfDevices = Device.IsGroupOfDevices,
              GroupedDeviceIdsAsString = JsonConvert.SerializeObject(Device.DeviceIdsInGroup ?? new List<string>())
            });
          });
        return _showUsageHistoryCommand;
      }
    }

    /// <summary>
    /// A missing device or a teaser device loads nothing. The request starts without being awaited,
    /// so the method returns while the tile is still busy. The catch only sees exceptions thrown
    /// before a task is returned.
    /// </summary>
    public void LoadUsage()
    {
      if (Device == null || Device.IsTeaser)
        return;
      SetBusyState(true);

      try
      {
        if (Device.IsGroupOfDevices)
        {
          // Groups request day-interval usage from midnight today to the next midnight, and only
          // the first usage returned is shown.
          _dataService.GetMultipleDeviceUsage(Device.DeviceIdsInGroup, Models.Base.Usage.Enums.UsageTimeInterval.Day, System.DateTime.Today, System.DateTime.Today.AddDays(1))
                               .ContinueWith(usageTask =>
                               {
                                 // Continuations run off the UI thread; the busy state is cleared
                                 // here, not in the try block, because the request is still
                                 // pending when the try block ends.
                                 // A failed request shows no usage.
                                 Device.ActualUsage = usageTask.Status == System.Threading.Tasks.TaskStatus.RanToCompletion ? usageTask.Result?.DeviceUsages?.FirstOrDefault() : null;
                                 RaisePropertyChanged(() => ActualUsage);
                                 SetBusyState(false);
                               });
        }
        else
        {
          // A single device asks for its usage accumulated over today.
          _dataService.GetOneDeviceAccumulatedUsage(Device.Id, Services.Implementation.AccumulatedUsagePeriod.Today)
                               .ContinueWith(usageTask =>
                               {
                                 Device.ActualUsage = usageTask.Status == System.Threading.Tasks.TaskStatus.RanToCompletion ? usageTask.Result : null;
                                 RaisePropertyChanged(() => ActualUsage);
                                 SetBusyState(false);
                               });
        }

      }
      catch (System.Exception ex)
      {
        SetBusyState(false);
      }
    }
  }
}
