/*
 * Declares the app's data operations on devices, smart plugs, thermostats, modems, account
 * profiles, products and goal usage, grouped by region. Most calls are asynchronous and return
 * model objects or a bool. The teaser getters and GetEnumSelectionItems are synchronous. Device
 * and thermostat calls take string ids, and modem calls take MAC address strings.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SmartHome.Models.Activity;
using SmartHome.Models.Device;
using SmartHome.Models.DeviceUsage;
using SmartHome.Models.Profile;
using SmartHome.Models.SmartPlugs;
using SmartHome.Models.Thermostat;
using SmartHome.Models.Modem;
using SmartHome.Services.Implementation;
using SmartHome.Models.Base.Usage.Enums;
using SmartHome.Models.Base.Energy;
using SmartHome.Models.Product;
using SmartHome.Models.Selection;
using System;
using SmartHome.Models.GoalUsage;

namespace SmartHome.Services.Interface
{
	public interface IDataService
	{
		#region Device management

		Task<IList<Device>> GetLiveDevicesAsync();
        /// <summary>
        /// All three parameters are optional: both flags default to false and energyTypesToGroupOn
        /// defaults to null.
        /// </summary>
        Task<DeviceList> GetAllDevices(bool loadActualMeasurement = false, bool loadActualUsage = false, List<EnergyTypeGroupRequest> energyTypesToGroupOn = null);
        Task<List<Device>> GetSmartPlugs();
        List<Device> GetTeaserSmartPlugs();
        List<Device> GetTeaserSmartMeters();
        List<Device> GetTeaserProductionMeters();

        /// <summary>
        /// switchedOn carries the requested on/off state, and the call answers with a bool.
        /// </summary>
        Task<bool> SetSmartPlugState(string smartPlugId, bool switchedOn);
        Task<DeviceState> GetDeviceState(string deviceId);

        Task<ThermostatList> GetAllThermostats();
        Task<Thermostat> GetMainThermostat();
        /// <summary>
        /// setPoint is a double, so fractional values can be sent.
        /// </summary>
        Task<bool> SetThermostatState(string thermostatId, double setPoint);
        Task<ThermostatState> GetThermostatState(string thermostatId);
        Task<IList<ThermostatSchedule>> GetThermostatSchedule(string thermostatId);
        
        Task<DeviceUsageList> GetOneDeviceLiveUsage(string deviceId);
        /// <summary>
        /// Usage for one device between dateFrom and dateTo at the given UsageTimeInterval. The
        /// next method takes the same range for a list of ids.
        /// </summary>
        Task<DeviceUsageList> GetOneDeviceUsage(string deviceId, UsageTimeInterval timeInterval, DateTime dateFrom, DateTime dateTo);
        Task<DeviceUsageList> GetMultipleDeviceUsage(List<string> deviceIds, UsageTimeInterval timeInterval, DateTime dateFrom, DateTime dateTo);
        /// <summary>
        /// Takes an AccumulatedUsagePeriod instead of a date range and returns a single DeviceUsage
        /// rather than a list.
        /// </summary>
        Task<DeviceUsage> GetOneDeviceAccumulatedUsage(string deviceId, AccumulatedUsagePeriod period);
        Task<ThermostatUsageList> GetThermostatMeasurements(string thermostatId, UsageTimeInterval timeInterval, DateTime dateFrom, DateTime dateTo);
        #endregion

        #region Modem management
        Task<List<Modem>> GetAllModems();
        Task<Modem> GetMainModem();
        Task<ModemState> GetModemState(string modemMacAddress);
        Task<ModemBlackList> GetModemBlackList(string modemMacAddress);
        /// <summary>
        /// onOff switches the modem's blacklist as a whole. SetModemBlackListClient does the same
        /// for one client MAC address on that modem.
        /// </summary>
        Task<bool> SetModemBlackList(string modemMacAddress, bool onOff);
        Task<bool> SetModemBlackListClient(string modemMacAddress, string clientMacAddress, bool onOff);
        #endregion
        #region Profile management
        Task<Profile> GetAccountProfiles();
        Task<InsightProfileAttributes> GetSyreLinProfile();
        Task<Profile> GetInternetProfile();
        #endregion
        #region Product Management
        Task<OrderableProductList> GetAllProducts();
        Task<OrderConfirmation> SetOrder(string productId);
        #endregion
        #region Misc
        /// <summary>
        /// The struct constraint admits enums, but it does not by itself restrict T to enum types.
        /// </summary>
        List<SelectionItem> GetEnumSelectionItems<T>() where T : struct;
        Task<List<GoalUsageDate>> GetGoalUsage();
        #endregion
    }
}
