/*
 * Drives a weather tile that shows the current temperature and a weather icon for a city, and can
 * open a weather detail page. Initialize locks the tile unless an account profile exists, picks
 * that profile's city or a fixed default city, and fetches the weather. Setting CurrentWeatherInfo
 * refreshes the temperature text and the icon. The unlock action leads to a product page or to the
 * account tab.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using Plugin.Iconize;
using SmartHome.Common;
using SmartHome.Common.Enums;
using SmartHome.Messages;
using SmartHome.Navigation.Parameters;
using SmartHome.Models.Profile;
using SmartHome.ViewModels.Interfaces;
using Xamarin.Auth;
using System;
using MvvmCross.Platform;
using MvvmCross.Plugins.WebBrowser;

namespace SmartHome.ViewModels
{
  public class WeatherViewModel : BaseViewModel, IWeatherViewModel
  {
    private readonly IWeatherService weatherService;
    private string _city;
    private WeatherItem _currentWeatherInfo;
    private MvxCommand _requestWeatherDetail;

    public string City
    {
      get { return _city; }
      set { SetProperty(ref _city, value); }
    }

    public string CurrentTemperature
    {
      // Null until weather has been loaded; the display and icon properties turn this into
      // placeholders.
      get { return CurrentWeatherInfo?.Temperature; }
    }

    public IIcon CurrentWeatherIcon
    {
      get
      { 
        // A missing code reaches getWeatherIcon as null, which maps to the default cloud icon.
        return Iconize.FindIconForKey(getWeatherIcon(CurrentWeatherInfo?.Code)); 
      }
    }

    public string CurrentTemperatureDisplay
    {
      get 
      { 
        // Shows "--°" until a temperature is known; otherwise shows the temperature followed by a
        // degree sign.
        if (CurrentTemperature == null)
        {
          return "--°";  
        }
        else
        {
          return string.Format("{0:0}°", CurrentTemperature);
        }
      }
    }

    public WeatherItem CurrentWeatherInfo
    {
      get { return _currentWeatherInfo; }
      set 
      { 
        SetProperty(ref _currentWeatherInfo, value);
        RaisePropertyChanged(() => CurrentTemperatureDisplay);
        RaisePropertyChanged(() => CurrentWeatherIcon);
      }
    }

    /// <summary>
    /// Starts visible and locked, so the tile stays locked until Initialize has checked the
    /// account.
    /// </summary>
    public WeatherViewModel(IWeatherService weatherService)
    {
      this.weatherService = weatherService;
      IsVisible = true;
      IsLocked = true;

    }

    /// <summary>
    /// The lock is decided before the request, so it holds even if the weather request fails.
    /// Without a profile the fixed default city is used; with one, the profile's city is used,
    /// which may be null. The query joins city and country code, for example "Middelburg,NL". The
    /// busy state is cleared on success and on failure.
    /// </summary>
    public async Task Initialize()
    {
      SetBusyState(true);

      var deltaProfile = _authenticationService.GetAccountInfo<Profile>(LoginPlatform.DeltaInsight);
      var isAuthenticatedForDelta = deltaProfile != null;

      IsLocked = !isAuthenticatedForDelta;

      try
      {
        var city = !isAuthenticatedForDelta ? "Middelburg" : deltaProfile?.Attributes?.Insight?.City;
        var stateAbbreviation = "NL";
        City = city;
       
        CurrentWeatherInfo = await weatherService.GetWeatherForLocation(string.Format("{0},{1}", city, stateAbbreviation));
        SetBusyState(false);

      }
      catch (Exception ex)
      {
        SetBusyState(false);
      }
    }

    /// <summary>
    /// Taps are ignored while the tile is locked or still loading. Otherwise the detail URL opens
    /// in the platform browser and the outgoing link is tracked. The command is created on the
    /// first read and reused after that.
    /// </summary>
    public ICommand RequestWeatherDetail
    {
      get 
      {
        if (_requestWeatherDetail == null)
          _requestWeatherDetail = new MvxCommand(() =>
          {
            if (IsLocked || IsBusy) return;
            var browser = Mvx.Resolve<IMvxWebBrowserTask>();
            if (browser != null)
              browser.ShowWebPage(GlobalSettings.WeatherDetailUrl.ToString());
            Measurements.TrackEvent(ScreenName, "outgoing link", "click", GlobalSettings.WeatherDetailUrl.ToString());
          });
        return _requestWeatherDetail;
      }
    }

    /// <summary>
    /// A new command is built on each read. Authenticated users are sent to the product page for
    /// InsightLOS. Others get a messenger request asking the tab bar to switch to the Account tab.
    /// </summary>
    public override MvxCommand UnLockAction
    {
      get 
      {
        return new MvxCommand(() =>
          {
            if (_authenticationService.IsAuthenticatedForDELTA)
            {
              ShowViewModel<ProductViewModel>(new ProductParameter { ProductId = (int)DeltaProduct.ProductId.InsightLOS });
            }
            else
            {
              Messenger.Publish(new RequestTabbarNavigationMessage(this) { TabbarItemToNavigate = TabbarItem.Account });
            }
          });
      }
    }

    /// <summary>
    /// Maps the weather service's condition code to an Iconize icon key, with several codes sharing
    /// a key. Any code not listed, including null, gets "wi-cloud", the same key as "3200".
    /// </summary>
    private string getWeatherIcon(string code)
    {
      var icon = "";
      switch (code)
      {
        case "0": icon = "wi-tornado"; break;
        case "1": icon = "wi-storm-showers"; break;
        case "2": icon = "wi-tornado"; break;
        case "3": icon = "wi-thunderstorm"; break;
        case "4": icon = "wi-thunderstorm"; break;
        case "5": icon = "wi-snow"; break;
        case "6": icon = "wi-rain-mix"; break;
        case "7": icon = "wi-rain-mix"; break;
        case "8": icon = "wi-sprinkle"; break;
        case "9": icon = "wi-sprinkle"; break;
        case "10": icon = "wi-hail"; break;
        case "11": icon = "wi-showers"; break;
        case "12": icon = "wi-showers"; break;
        case "13": icon = "wi-snow"; break;
        case "14": icon = "wi-storm-showers"; break;
        case "15": icon = "wi-snow"; break;
        case "16": icon = "wi-snow"; break;
        case "17": icon = "wi-hail"; break;
        case "18": icon = "wi-hail"; break;
        case "19": icon = "wi-cloudy-gusts"; break;
        case "20": icon = "wi-fog"; break;
        case "21": icon = "wi-fog"; break;
        case "22": icon = "wi-fog"; break;
        case "23": icon = "wi-cloudy-gusts"; break;
        case "24": icon = "wi-cloudy-windy"; break;
        case "25": icon = "wi-thermometer"; break;
        case "26": icon = "wi-cloudy"; break;
        case "27": icon = "wi-night-cloudy"; break;
        case "28": icon = "wi-day-cloudy"; break;
        case "29": icon = "wi-night-cloudy"; break;
        case "30": icon = "wi-day-cloudy"; break;
        case "31": icon = "wi-night-clear"; break;
        case "32": icon = "wi-day-sunny"; break;
        case "33": icon = "wi-night-clear"; break;
        case "34": icon = "wi-day-sunny-overcast"; break;
        case "35": icon = "wi-hail"; break;
        case "36": icon = "wi-day-sunny"; break;
        case "37": icon = "wi-thunderstorm"; break;
        case "38": icon = "wi-thunderstorm"; break;
        case "39": icon = "wi-thunderstorm"; break;
        case "40": icon = "wi-storm-showers"; break;
        case "41": icon = "wi-snow"; break;
        case "42": icon = "wi-snow"; break;
        case "43": icon = "wi-snow"; break;
        case "44": icon = "wi-cloudy"; break;
        case "45": icon = "wi-lightning"; break;
        case "46": icon = "wi-snow"; break;
        case "47": icon = "wi-thunderstorm"; break;
        case "3200": icon = "wi-cloud"; break;
        default: icon = "wi-cloud"; break;
      }

      return icon;
    }
  }
}
