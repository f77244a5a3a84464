/*
 * Composes the home screen from settable child view models for thermostat, smart plugs, modem,
 * weather, live usage and tips.
 */
namespace SmartHome.ViewModels.Interfaces
{
    public interface IHomeViewModel : IBaseViewModel
    {
        IThermostatViewModel ThermostatViewModel { get; set; }
        ISmartPlugCollectionViewModel SmartPlugCollectionViewModel { get; set; }
        IModemViewModel ModemViewModel { get; set; }
        IWeatherViewModel WeatherInfoViewModel { get; set; }
        ILiveUsageViewModel LiveUsageViewModel { get; set; }
        ITipsViewModel TipsViewModel { get; set; }

        /// <summary>
        /// Both banners share the IBannerViewModel type and differ only by property.
        /// </summary>
        IBannerViewModel ThermostatOfflineBannerViewModel { get; set; }
        IBannerViewModel NotAuthenticatedBannerViewModel { get; set; }
    }
}
