/*
 * Gathers smart-home data for the app by turning each request into a call on the injected REST
 * service: query parameters are built as lists of RestFilter key/value pairs, and request bodies
 * are serialized to JSON with Newtonsoft. Many read methods first ask the authentication service
 * whether the current user is logged in to the relevant LoginPlatform. If not, or if the server
 * returns nothing usable, they hand back locally built teaser objects so screens still have
 * content. Public overloads that take ids and dates build the filter lists and pass them to
 * private overloads, which pick the RestRequestType and call the REST service. GetAllDevices can
 * also enrich the fetched device list in place with measurements, today's accumulated usage and
 * energy-type grouping. The class holds no state of its own beyond the two injected services.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SmartHome.Common;
using SmartHome.Common.Enums;
using SmartHome.Models.Base.Energy;
using SmartHome.Models.Base.Usage.Enums;
using SmartHome.Models.Device;
using SmartHome.Models.DeviceMeasurement;
using SmartHome.Models.DeviceUsage;
using SmartHome.Models.GoalUsage;
using SmartHome.Models.Modem;
using SmartHome.Models.Product;
using SmartHome.Models.Profile;
using SmartHome.Models.Selection;
using SmartHome.Models.SmartPlugs;
using SmartHome.Models.Thermostat;
using SmartHome.Services.Interface;
using Newtonsoft.Json;

namespace SmartHome.Services.Implementation
{
    /// <summary>
    /// Implements IDataService on top of IRestService. Every server call goes through _restService,
    /// and every login check goes through _authenticationService.
    /// </summary>
    public class DataService : IDataService
    {
        /// <summary>
        /// Does the HTTP work. GetData, PostData and PutData take a RestRequestType, an optional
        /// filter list and, for writes, a JSON string. The methods here guard every result with
        /// null-conditional access, so a null result is read as "no data".
        /// </summary>
        private readonly IRestService _restService;
        /// <summary>
        /// Answers per-platform login questions through IsCurrentUserAuthenticatedForPlatform, and
        /// supplies the account info that GetAllModems reads its MAC addresses from.
        /// </summary>
        private readonly IAuthenticationService _authenticationService;

        /// <summary>
        /// Both dependencies are stored exactly as given, with no null checks, so a missing service
        /// only shows up when a method first uses it.
        /// </summary>
        public DataService(IRestService restService, IAuthenticationService authenticationService)
        {
            _restService = restService;
            _authenticationService = authenticationService;
        }

        /// <summary>
        /// Fetches the orderable product catalogue with no login check, so it runs the same way for
        /// users who are not logged in.
        /// </summary>
        public async Task<OrderableProductList> GetAllProducts()
        {
            return await _restService.GetData<OrderableProductList>(RestRequestType.AllProducts);
        }

        public async Task<OrderConfirmation> SetOrder(string productId)
        {
            // The body is an Order with only ProductId set, serialized to JSON. The confirmation
            // comes back exactly as PostData deserializes it and may be null.
            return await _restService.PostData<OrderConfirmation>(RestRequestType.Orders, JsonConvert.SerializeObject(new Order { ProductId = productId }));
        }

        /// <summary>
        /// Returns only electricity devices that are smart meters or producers. An unauthenticated
        /// user, a null response and a null Devices list all yield an empty list. Unlike
        /// GetAllDevices, this method never falls back to teasers.
        /// </summary>
        public async Task<IList<Device>> GetLiveDevicesAsync()
        {
            // Created before the checks so that every early exit returns the same empty, non-null
            // list.
            var liveMeters = new List<Device>();
            if (!_authenticationService.IsCurrentUserAuthenticatedForPlatform(LoginPlatform.DeltaInsight))
            {
                return liveMeters;
            }
            var deviceList = await _restService.GetData<DeviceList>(RestRequestType.AllDevices);            
            if (deviceList?.Devices == null)
            {
                return liveMeters;
            }
            
            // Add all smart meters and producers with electricity energy type
            foreach (var device in deviceList.Devices)
            {
                // The null-conditional test covers both a null Attributes and a null EnergyType,
                // which lets the second clause dereference Attributes. For example, a gas or water
                // smart meter is skipped here.
                if (device.Attributes?.EnergyType == null || device.Attributes.EnergyType != EnergyType.Electricity)
                {
                    continue;
                }

                // An electricity device passes if either flag is set. A producer that is not a
                // smart meter is kept, while an electricity smart plug with neither flag is
                // skipped.
                if (!device.IsSmartMeter && !device.IsProducer)
                {
                    continue;
                }

                liveMeters.Add(device);                
            }

            return liveMeters;
        }

        /// <summary>
        /// Unauthenticated users, a null response and an empty device list all get the teaser list,
        /// so a caller can only tell these cases apart by the devices' IsTeaser flags. The options
        /// run in a fixed order (measurements, then usage, then grouping), so by the time grouping
        /// runs each device already carries its ActualMeasurement and ActualUsage.
        /// </summary>
        public async Task<DeviceList> GetAllDevices(bool loadActualMeasurement = false, bool loadActualUsage = false, List<EnergyTypeGroupRequest> energyTypesToGroupOn = null)
        {
            if (!_authenticationService.IsCurrentUserAuthenticatedForPlatform(LoginPlatform.DeltaInsight))
            {
                return GetNonAuthenticatedDevices();
            }

            var deviceList = await _restService.GetData<DeviceList>(RestRequestType.AllDevices);

            if (deviceList?.Devices == null || deviceList.Devices.Any() == false)
            {
                return GetNonAuthenticatedDevices();
            }
            
            if (loadActualMeasurement)
            {        
                // One request fetches the measurements for all devices, which are then matched to
                // devices by id. This avoids one measurement request per device.
                var deviceMeasurementList = await GetAllDeviceMeasurements();
                if (deviceMeasurementList.Measurements != null)
                {
                    foreach (var deviceMeasurement in deviceMeasurementList.Measurements)
                    {
                        // Device ids are expected to be unique here, because SingleOrDefault
                        // throws InvalidOperationException if two devices share the measurement's
                        // DeviceId. A measurement whose device is not in the list is ignored.
                        var device = deviceList.Devices.SingleOrDefault(dvc => dvc.Id == deviceMeasurement.Attributes.DeviceId);
                        if (device != null)
                        {
                            device.ActualMeasurement = deviceMeasurement;
                        }
                    }
                }
            }

            if (loadActualUsage)
            {
                // Usage requests are awaited one after another, so N devices cost N sequential
                // round trips. Each result, null included, overwrites the device's ActualUsage.
                foreach (var device in deviceList.Devices)
                {
                    // Goes through the public overload, which repeats the login check. The check
                    // at the top of this method has already passed, so in practice each call
                    // reaches the server.
                    var deviceUsage = await GetOneDeviceAccumulatedUsage(device.Id, AccumulatedUsagePeriod.Today);
                    device.ActualUsage = deviceUsage;
                }
            }

            if (energyTypesToGroupOn != null)
            {
                // Each entry triggers one grouping pass, in list order, using that entry's
                // EnergyType and IsProducer. An empty list changes nothing.
                foreach (var energyTypeRequest in energyTypesToGroupOn)
                {
                    deviceList.GroupDevicesForEnergyType(energyTypeRequest.EnergyType, energyTypeRequest.IsProducer);
                }
            }
            return deviceList;
        }

        /// <summary>
        /// Teasers are added in this order: smart meters, production meters, smart plugs. The smart
        /// meter and smart plug teasers both use ids "1" to "3", so code that looks teasers up by
        /// Id must expect duplicates.
        /// </summary>
        private DeviceList GetNonAuthenticatedDevices()
        {
            var deviceList = new DeviceList();
            deviceList.Devices.AddRange(GetTeaserSmartMeters());
            deviceList.Devices.AddRange(GetTeaserProductionMeters());
            deviceList.Devices.AddRange(GetTeaserSmartPlugs());
            return deviceList;
        }
        
        /// <summary>
        /// Not logged in, a null result or an empty SmartplugDevices list all return the teaser
        /// plugs instead of an empty list.
        /// </summary>
        public async Task<List<Device>> GetSmartPlugs()
        {
            if (!_authenticationService.IsCurrentUserAuthenticatedForPlatform(LoginPlatform.DeltaInsight))
            {
                return GetTeaserSmartPlugs();
            }

            // Asks the server only for devices whose type is "smartplug", then reads the
            // response's SmartplugDevices rather than Devices.
            var restFilters = new List<RestFilter>
                {
                    new RestFilter { Key = RestFilterKey.DeviceType, Value = "smartplug" }
                };
            var deviceList = await _restService.GetData<DeviceList>(RestRequestType.AllDevices, restFilters);

            if (deviceList?.SmartplugDevices != null && deviceList.SmartplugDevices.Any())
            {
                // Ordering on a bool puts false before true, so consuming plugs come first and
                // producing plugs last. OrderBy is stable, so server order is kept within each
                // group. Every plug needs non-null Attributes, or this line throws.
                return deviceList.SmartplugDevices.OrderBy(sp => sp.Attributes.IsProducer).ToList();
            }

            return GetTeaserSmartPlugs();
        }

        /// <summary>
        /// Builds three new teaser plugs on each call. Their name and appliance type come from the
        /// localization provider under "SmartPlugViewModel", using the keys "Lamp", "Coffeemachine"
        /// and "Solarpanels". None of them has an EnergyType or a DeviceIndex.
        /// </summary>
        public List<Device> GetTeaserSmartPlugs()
        {
            var teaserDevice1 = new Device
            {
                Id = "1",
                Type = "device",
                Attributes = new DeviceAttributes
                {
                    ApplianceType = App.LocalizationProvider.GetText(string.Empty, "SmartPlugViewModel", "Lamp"),
                    EnergyType = null,
                    IsCentralMeter = false,
                    IsLiveUsageEnabled = true,
                    IsOnline = true,
                    IsSwitchable = true,
                    IsProducer = false,
                    IsSwitchedOn = true,
                    DeviceIndex = null,
                    SerialNumber = "1",
                    Name = App.LocalizationProvider.GetText(string.Empty, "SmartPlugViewModel", "Lamp")
                },
                IsTeaser = true
            };

            // Same shape as the first plug, but with IsSwitchedOn false, so the sample set
            // includes one plug in the off state.
            var teaserDevice2 = new Device
            {
                Id = "2",
                Type = "device",
                Attributes = new DeviceAttributes
                {
                    ApplianceType = App.LocalizationProvider.GetText(string.Empty, "SmartPlugViewModel", "Coffeemachine"),
                    EnergyType = null,
                    IsCentralMeter = false,
                    IsLiveUsageEnabled = true,
                    IsOnline = true,
                    IsSwitchable = true,
                    IsProducer = false,
                    IsSwitchedOn = false,
                    DeviceIndex = null,
                    SerialNumber = "2",
                    Name = App.LocalizationProvider.GetText(string.Empty, "SmartPlugViewModel", "Coffeemachine")
                },
                IsTeaser = true
            };

            // Shown as on but not switchable, and still not a producer. It is the only plug in
            // this list that sets IsLastTeaser.
            var teaserDevice3 = new Device
            {
                Id = "3",
                Type = "device",
                Attributes = new DeviceAttributes
                {
                    ApplianceType = App.LocalizationProvider.GetText(string.Empty, "SmartPlugViewModel", "Solarpanels"),
                    EnergyType = null,
                    IsCentralMeter = false,
                    IsLiveUsageEnabled = true,
                    IsOnline = true,
                    IsSwitchable = false,
                    IsProducer = false,
                    IsSwitchedOn = true,
                    DeviceIndex = null,
                    SerialNumber = "3",
                    Name = App.LocalizationProvider.GetText(string.Empty, "SmartPlugViewModel", "Solarpanels")
                },
                IsTeaser = true,
                IsLastTeaser = true
            };

            return new List<Device>
            {
                teaserDevice1,
                teaserDevice2,
                teaserDevice3
            };
        }

        /// <summary>
        /// Three teaser production meters. All are central smart meters with IsProducer true and no
        /// EnergyType, and their ids "5" to "7" do not overlap the other teaser ids. Each
        /// DeviceIndex timestamp is DateTime.Now at call time, formatted with the current culture's
        /// default string format.
        /// </summary>
        public List<Device> GetTeaserProductionMeters()
        {
            var teaserDevice1 = new Device
            {
                Id = "5",
                Type = "device",
                Attributes = new DeviceAttributes
                {
                    ApplianceType = null,
                    EnergyType = null,
                    IsCentralMeter = true,
                    DeviceType = DeviceType.SmartMeter,
                    IsLiveUsageEnabled = true,
                    IsOnline = true,
                    IsSwitchable = false,
                    IsProducer = true,
                    IsSwitchedOn = true,
                    DeviceIndex = new DeviceIndex
                    {
                        Timestamp = DateTime.Now.ToString()
                    },
                    SerialNumber = "5",
                    Name = "Teruglevering"
                },
                IsTeaser = true
            };

            var teaserDevice2 = new Device
            {
                Id = "6",
                Type = "device",
                Attributes = new DeviceAttributes
                {
                    ApplianceType = null,
                    DeviceType = DeviceType.SmartMeter,
                    EnergyType = null,
                    IsCentralMeter = true,
                    IsLiveUsageEnabled = true,
                    IsOnline = true,
                    IsSwitchable = false,
                    IsProducer = true,
                    IsSwitchedOn = true,
                    DeviceIndex = new DeviceIndex
                    {
                        Timestamp = DateTime.Now.ToString()
                    },
                    SerialNumber = "6",
                    Name = "Zonneboiler"
                },
                IsTeaser = true
            };

            // Closes the production meter list, and so carries IsLastTeaser.
            var teaserDevice3 = new Device
            {
                Id = "7",
                Type = "device",
                Attributes = new DeviceAttributes
                {
                    ApplianceType = null,
                    EnergyType = null,
                    DeviceType = DeviceType.SmartMeter,
                    IsCentralMeter = true,
                    IsLiveUsageEnabled = true,
                    IsOnline = true,
                    IsSwitchable = false,
                    IsProducer = true,
                    IsSwitchedOn = true,
                    DeviceIndex = new DeviceIndex
                    {
                        Timestamp = DateTime.Now.ToString()
                    },
                    SerialNumber = "6",
                    Name = "Zonnepanelen"
                },
                IsTeaser = true,
                IsLastTeaser = true
            };

            return new List<Device>
            {
                teaserDevice1,
                teaserDevice2,
                teaserDevice3
            };
        }

        /// <summary>
        /// Three teaser central smart meters with ids "1" to "3", one each for electricity, gas and
        /// water. Like the other teasers, their timestamps are taken from DateTime.Now whenever
        /// this method runs.
        /// </summary>
        public List<Device> GetTeaserSmartMeters()
        {
            // The electricity meter is the only teaser in this class with IsActivationDevice set.
            var teaserDevice1 = new Device
            {
                Id = "1",
                Type = "device",
                Attributes = new DeviceAttributes
                {
                    ApplianceType = null,
                    EnergyType = EnergyType.Electricity,
                    DeviceType = DeviceType.SmartMeter,
                    IsCentralMeter = true,
                    IsLiveUsageEnabled = true,
                    IsOnline = true,
                    IsSwitchable = false,
                    IsProducer = false,
                    IsSwitchedOn = true,
                    DeviceIndex = new DeviceIndex
                    {
                        Timestamp = DateTime.Now.ToString()
                    },
                    SerialNumber = "1",
                    Name = "Electriciteit hoog+laag verbruik"
                },
                IsTeaser = true,
                IsActivationDevice = true
            };

            var teaserDevice2 = new Device
            {
                Id = "2",
                Type = "device",
                Attributes = new DeviceAttributes
                {
                    ApplianceType = null,
                    DeviceType = DeviceType.SmartMeter,
                    EnergyType = EnergyType.Gas,
                    IsCentralMeter = true,
                    IsLiveUsageEnabled = true,
                    IsOnline = true,
                    IsSwitchable = false,
                    IsProducer = false,
                    IsSwitchedOn = true,
                    DeviceIndex = new DeviceIndex
                    {
                        Timestamp = DateTime.Now.ToString()
                    },
                    SerialNumber = "2",
                    Name = "Gasmeter"
                },
                IsTeaser = true
            };

            // The water meter is last in the list and the only smart meter teaser flagged
            // IsLastTeaser.
            var teaserDevice3 = new Device
            {
                Id = "3",
                Type = "device",
                Attributes = new DeviceAttributes
                {
                    ApplianceType = null,
                    DeviceType = DeviceType.SmartMeter,
                    EnergyType = EnergyType.Water,
                    IsCentralMeter = true,
                    IsLiveUsageEnabled = true,
                    IsOnline = true,
                    IsSwitchable = false,
                    IsProducer = false,
                    IsSwitchedOn = true,
                    DeviceIndex = new DeviceIndex
                    {
                        Timestamp = DateTime.Now.ToString()
                    },
                    SerialNumber = "3",
                    Name = "Watermeter"
                },
                IsTeaser = true,
                IsLastTeaser = true
            };

            return new List<Device>
            {
                teaserDevice1,
                teaserDevice2,
                teaserDevice3
            };
        }

        /// <summary>
        /// Switches a plug on or off with a PUT whose body is a serialized SmartPlugStateSet and
        /// whose Id filter names the plug. There is no login check and no teaser path.
        /// </summary>
        public async Task<bool> SetSmartPlugState(string smartplugId, bool switchedOn)
        {
            var restFilters = new List<RestFilter>
                {
                    new RestFilter { Key = RestFilterKey.Id, Value = smartplugId }
                };

            var switchData = new SmartPlugStateSet
            {
                On = switchedOn
            };
            var data = await _restService.PutData<SmartPlugSwitchData>(RestRequestType.SmartPlugState, JsonConvert.SerializeObject(switchData), restFilters);

            // A null response, a null SmartPlugSwitch or a null IsSuccess all collapse to null
            // here, and the next line turns that into false. The method therefore returns true
            // only when the server explicitly reports success.
            var success = data?.SmartPlugSwitch?.IsSuccess;
            return success ?? false;
        }

        /// <summary>
        /// Reads a device's state from the smart plug state endpoint, using an Id filter. There is
        /// no login check; a null response gives null rather than a teaser.
        /// </summary>
        public async Task<DeviceState> GetDeviceState(string deviceId)
        {
            var restFilters = new List<RestFilter>
                {
                    new RestFilter { Key = RestFilterKey.Id, Value = deviceId }
                };
            var smartPlugState = await _restService.GetData<SmartPlugStateData>(RestRequestType.SmartPlugState, restFilters);
            return smartPlugState?.DeviceState;
        }

        /// <summary>
        /// Returns the raw thermostat list, which may be null. GetMainThermostat picks one entry
        /// from it.
        /// </summary>
        public async Task<ThermostatList> GetAllThermostats()
        {
            return await _restService.GetData<ThermostatList>(RestRequestType.AllThermostats);
        }

        /// <summary>
        /// The main thermostat is the last online one in server order, otherwise the last offline
        /// one. For example, [A online, B offline, C online] gives C, and [A offline, B offline]
        /// gives B. With no login, no thermostats or no match, the teaser thermostat is returned,
        /// so this method does not return null.
        /// </summary>
        public async Task<Thermostat> GetMainThermostat()
        {
            if (!_authenticationService.IsCurrentUserAuthenticatedForPlatform(LoginPlatform.DeltaInsight))
            {
                return GetTeaserThermostat();
            }
            
            var thermostats = await GetAllThermostats();           

            Thermostat mainDevice = null;
            if (thermostats?.Thermostats != null && thermostats.Thermostats.Any())
            {
                // LastOrDefault means that among several online thermostats the one listed last
                // wins. Each entry needs non-null Attributes.
                mainDevice = thermostats.Thermostats.LastOrDefault(therm => therm.Attributes.IsOnline ==  true);
                if (mainDevice == null)
                {
                    mainDevice = thermostats.Thermostats.LastOrDefault(therm => therm.Attributes.IsOnline == false);
                }
            }

            if (mainDevice == null)
            {
                mainDevice = GetTeaserThermostat();
            }

            return mainDevice;
        }

        /// <summary>
        /// The teaser's Id is null. GetThermostatState and GetThermostatSchedule take a null id as
        /// their cue to return teaser state or an empty schedule without calling the server. Its
        /// limits and comfort value are zero, its rest value is 15, and it embeds the teaser state.
        /// </summary>
        private Thermostat GetTeaserThermostat()
        {
            return new Thermostat
            {
                Type = "thermostat",
                Id = null,
                Attributes = new ThermostatAttributes
                {
                    ComfortValue = 0,
                    RestValue = 15,
                    IsOnline = true,
                    LowerLimit = 0,
                    UpperLimit = 0,                    
                    Model = "Teaser",                    
                    Name = "Thermostaat",
                },
                ThermostatState = GetTeaserThermostatState(),
            };
        }

        /// <summary>
        /// A null id or a missing login gives the teaser state: room temperature 19 and set point
        /// 20.5. Otherwise the server's state is returned, or null when the response is null.
        /// </summary>
        public async Task<ThermostatState> GetThermostatState(string thermostatId)
        {
            if (thermostatId == null || !_authenticationService.IsCurrentUserAuthenticatedForPlatform(LoginPlatform.DeltaInsight))
            {
                return GetTeaserThermostatState();
            }

            var restFilters = new List<RestFilter>
                {
                    new RestFilter { Key = RestFilterKey.Id, Value = thermostatId }
                };

            var thermostatState = await _restService.GetData<ThermostatStateData>(RestRequestType.ThermostatState, restFilters);
 
            return thermostatState?.ThermostatState;
        }

        /// <summary>
        /// A null id gives an empty list, and there is no login check. A null response or a null
        /// ThermostatSchedule returns null rather than an empty list, so callers must handle both.
        /// </summary>
        public async Task<IList<ThermostatSchedule>> GetThermostatSchedule(string thermostatId)
        {
            if (thermostatId == null)
            {
                return new List<ThermostatSchedule>();
            }

            var restFilters = new List<RestFilter>
                {
                    new RestFilter { Key = RestFilterKey.Id, Value = thermostatId }
                };

            var thermostatSchedule = await _restService.GetData<ThermostatScheduleData>(RestRequestType.ThermostatSchedule, restFilters);

            // ToList copies the schedule into a new List, so the caller can change it without
            // touching the response object.
            return thermostatSchedule?.ThermostatSchedule?.ToList();
        }

        /// <summary>
        /// Returns a new object on every call, so a caller that edits the teaser state does not
        /// affect later teasers.
        /// </summary>
        private ThermostatState GetTeaserThermostatState()
        {
            return new ThermostatState
            {
                Id = null,
                Type = "state",
                Attributes = new ThermostatStateAttributes
                {
                    RoomTemperature = 19,
                    SetPoint = 20.5                   
                }
            };
        }

        /// <summary>
        /// Returns false without calling the server when the user is not logged in. Otherwise it
        /// PUTs the set point and returns true only when ThermostatSwitch.IsSuccess is true.
        /// </summary>
        public async Task<bool> SetThermostatState(string thermostatId, double setPoint)
        {
            if (!_authenticationService.IsCurrentUserAuthenticatedForPlatform(LoginPlatform.DeltaInsight))
            {
                return false;
            }

            var requestData = new ThermostatStateSet
            {
                SetPoint = setPoint
            };
            
            var restFilters = new List<RestFilter>
                {
                    new RestFilter { Key = RestFilterKey.Id, Value = thermostatId }
                };
            // Uses the same ThermostatState request type as GetThermostatState: GET reads the
            // state and PUT writes it.
            var data = await _restService.PutData<ThermostatSwitchData>(RestRequestType.ThermostatState, JsonConvert.SerializeObject(requestData), restFilters);

            var success = data?.ThermostatSwitch?.IsSuccess;
            return success ?? false;
        }

        /// <summary>
        /// Not async. It hands the REST service's task straight back to the caller, as
        /// GetAllDevices uses it.
        /// </summary>
        public Task<DeviceMeasurementList> GetAllDeviceMeasurements()
        {
            return _restService.GetData<DeviceMeasurementList>(RestRequestType.AllDeviceMeasurements);
        }                

        /// <summary>
        /// Each private helper takes ready-made filters and maps to exactly one RestRequestType.
        /// The public overloads with the same names build those filters.
        /// </summary>
        private async Task<DeviceUsageList> GetOneDeviceLiveUsage(List<RestFilter> restFilters)
        {
            return await _restService.GetData<DeviceUsageList>(RestRequestType.OneDeviceUsageNow, restFilters);
        }

        private async Task<DeviceUsageList> GetOneDeviceUsage(List<RestFilter> restFilters)
        {
            return await _restService.GetData<DeviceUsageList>(RestRequestType.OneDeviceUsage, restFilters);
        }

        private async Task<DeviceUsageList> GetMultipleDeviceUsage(List<RestFilter> restFilters)
        {
            return await _restService.GetData<DeviceUsageList>(RestRequestType.MultipleDevicesUsage, restFilters);
        }

        private async Task<ThermostatUsageList> GetThermostatMeasurements(List<RestFilter> restFilters)
        {
            return await _restService.GetData<ThermostatUsageList>(RestRequestType.ThermostatMeasurements, restFilters);
        }

        public Task<DeviceUsageList> GetOneDeviceLiveUsage(string deviceId)
        {
            // The single Id filter carries the device id unchanged.
            var restFilters = new List<RestFilter>
                {
                    new RestFilter{Key = RestFilterKey.Id, Value=deviceId}
                };
            return GetOneDeviceLiveUsage(restFilters);
        }

        /// <summary>
        /// The interval is sent as the enum member's name in lower case. Both dates are cut to
        /// midnight with .Date, so a dateFrom of 14:30 on some day is sent as that day, and
        /// dateTo's time is dropped too. Both are formatted with
        /// GlobalSettings.RestJsonDateRequestFormat.
        /// </summary>
        public Task<DeviceUsageList> GetOneDeviceUsage(string deviceId, UsageTimeInterval timeInterval, DateTime dateFrom, DateTime dateTo)
        {
            var restFilters = new List<RestFilter>
                {
                    new RestFilter{Key = RestFilterKey.Id, Value=deviceId},
                    new RestFilter{Key = RestFilterKey.Interval, Value=timeInterval.ToString().ToLower()},
                    new RestFilter{Key = RestFilterKey.From, Value=dateFrom.Date.ToString(GlobalSettings.RestJsonDateRequestFormat)},
                    new RestFilter{Key = RestFilterKey.To, Value=dateTo.Date.ToString(GlobalSettings.RestJsonDateRequestFormat)}
                };
            return GetOneDeviceUsage(restFilters);
        }
        /// <summary>
        /// Builds the same filters as GetOneDeviceUsage, except that all ids go into one DeviceId
        /// filter joined by commas: ["a", "b"] is sent as "a,b", and an empty list is sent as an
        /// empty value.
        /// </summary>
        public Task<DeviceUsageList> GetMultipleDeviceUsage(List<string> deviceIds, UsageTimeInterval timeInterval, DateTime dateFrom, DateTime dateTo)
        {
            var restFilters = new List<RestFilter>
                {
                    new RestFilter{Key = RestFilterKey.DeviceId, Value=string.Join(",", deviceIds)},
                    new RestFilter{Key = RestFilterKey.Interval, Value=timeInterval.ToString().ToLower()},
                    new RestFilter{Key = RestFilterKey.From, Value=dateFrom.Date.ToString(GlobalSettings.RestJsonDateRequestFormat)},
                    new RestFilter{Key = RestFilterKey.To, Value=dateTo.Date.ToString(GlobalSettings.RestJsonDateRequestFormat)}
                };
            return GetMultipleDeviceUsage(restFilters);
        }

        /// <summary>
        /// requestType starts at the Today endpoint, so a period value outside the four cases falls
        /// back to today's usage. The result is the single usage in the response. It is null when
        /// the response or its list is null or empty, and SingleOrDefault throws if the list holds
        /// more than one entry.
        /// </summary>
        private async Task<DeviceUsage> GetOneDeviceAccumulatedUsage(List<RestFilter> restFilters, AccumulatedUsagePeriod period)
        {
            var requestType = RestRequestType.OneDeviceAccumulatedUsageToday;
            switch (period)
            {
                case AccumulatedUsagePeriod.Today:
                    requestType = RestRequestType.OneDeviceAccumulatedUsageToday;
                    break;
                case AccumulatedUsagePeriod.ThisWeek:
                    requestType = RestRequestType.OneDeviceAccumulatedUsageThisWeek;
                    break;
                case AccumulatedUsagePeriod.ThisMonth:
                    requestType = RestRequestType.OneDeviceAccumulatedUsageThisMonth;
                    break;
                case AccumulatedUsagePeriod.ThisYear:
                    requestType = RestRequestType.OneDeviceAccumulatedUsageThisYear;
                    break;
            }

            var deviceUsageList = await _restService.GetData<DeviceUsageList>(requestType, restFilters);
            return deviceUsageList?.DeviceUsages?.SingleOrDefault();
        }

        /// <summary>
        /// Users not logged in get a fixed teaser usage of 0 kWh at zero cost instead of a server
        /// call. This is also the value GetAllDevices would attach to each device in that case.
        /// </summary>
        public async Task<DeviceUsage> GetOneDeviceAccumulatedUsage(string deviceId, AccumulatedUsagePeriod period)
        {
            if (!_authenticationService.IsCurrentUserAuthenticatedForPlatform(LoginPlatform.DeltaInsight))
            {
                var teaserUsage = new DeviceUsage
                {
                    Id = "1",
                    Type = "usage",
                    Attributes = new DeviceUsageAttributes
                    {
                        Cost = 0,
                        Unit = EnergyUnit.kWh,
                        Value = 0
                    }
                };
                return teaserUsage;
            }

            var restFilters = new List<RestFilter>
                {
                    new RestFilter{ Key=RestFilterKey.Id, Value=deviceId }
                };

            return await GetOneDeviceAccumulatedUsage(restFilters, period);
        }

        /// <summary>
        /// Uses the same filter scheme as GetOneDeviceUsage (id, lower-case interval, and dates cut
        /// to midnight), keyed by thermostat id and sent to the thermostat measurements endpoint.
        /// </summary>
        public Task<ThermostatUsageList> GetThermostatMeasurements(string thermostatId, UsageTimeInterval timeInterval, DateTime dateFrom, DateTime dateTo)
        {
            var restFilters = new List<RestFilter>
                {
                    new RestFilter{Key = RestFilterKey.Id, Value=thermostatId},
                    new RestFilter{Key = RestFilterKey.Interval, Value=timeInterval.ToString().ToLower()},
                    new RestFilter{Key = RestFilterKey.From, Value=dateFrom.Date.ToString(GlobalSettings.RestJsonDateRequestFormat)},
                    new RestFilter{Key = RestFilterKey.To, Value=dateTo.Date.ToString(GlobalSettings.RestJsonDateRequestFormat)}
                };
            return GetThermostatMeasurements(restFilters);
        }

        /// <summary>
        /// Always returns a list, never null. The list is empty when the user is not logged in or
        /// when the request fails in any way.
        /// </summary>
        public async Task<List<GoalUsageDate>> GetGoalUsage()
        {
            var resultUsages = new List<GoalUsageDate>();

            if (!_authenticationService.IsCurrentUserAuthenticatedForPlatform(LoginPlatform.DeltaInsight))
            {
                return resultUsages;
            }

            try
            {
                var data = await _restService.GetData<GoalUsage>(RestRequestType.GoalUsage);
                // If data or data.Data is null, AddRange throws ArgumentNullException, and the
                // catch below turns that into an empty list as well.
                resultUsages.AddRange(data?.Data);
            }
            catch (Exception)
            {
                return resultUsages;
            }

            return resultUsages;
        }

        public async Task<List<Modem>> GetAllModems()
        {
            // The MAC addresses come from the account info held by the authentication service for
            // LoginPlatform.DeltaInternet, not from a server call. A missing profile, attributes
            // or internet section yields an empty list.
            var internetProfile = _authenticationService.GetAccountInfo<Profile>(LoginPlatform.DeltaInternet)?.Attributes?.Internet;
            var modemList = new List<Modem>();
            if (internetProfile?.MacAddressList != null)
            {
                // One GET per address, awaited in turn. There is no login check here; GetMainModem
                // does that before calling this method.
                foreach (var macaddress in internetProfile.MacAddressList)
                {
                    var restFilters = new List<RestFilter>
                    {
                        new RestFilter{Key = RestFilterKey.Id, Value = macaddress}
                    };
                    var modemData = await _restService.GetData<ModemData>(RestRequestType.OneModem, restFilters);
                    if (modemData?.Modem != null)
                    {
                        // The address used for the request is written into the returned modem's
                        // attributes, so callers can later pass it to the modem state and
                        // blacklist methods. The response's Attributes must not be null.
                        modemData.Modem.Attributes.MacAddress = macaddress;
                        modemList.Add(modemData.Modem);
                    }
                }
            }

            return modemList;
        }

        /// <summary>
        /// Picks the last online modem, otherwise the last offline one, in the same way as
        /// GetMainThermostat. Unlike the thermostat version, a logged-in user with no modems gets
        /// null rather than a teaser.
        /// </summary>
        public async Task<Modem> GetMainModem()
        {
            // A user not logged in gets the teaser modem, which is not null, so GetInternetProfile
            // still builds a profile for that user.
            if (!_authenticationService.IsCurrentUserAuthenticatedForPlatform(LoginPlatform.DeltaInternet))
            {
                return GetTeaserModem();
            }
            
            var modems = await GetAllModems();

            Modem mainDevice = null;
            if (modems != null && modems.Any())
            {
                mainDevice = modems.LastOrDefault(modem => modem.Attributes.IsOnline == true);
                if (mainDevice == null)
                {
                    mainDevice = modems.LastOrDefault(modem => modem.Attributes.IsOnline == false);
                }
            }

            return mainDevice;
        }

        /// <summary>
        /// A null MAC address or a missing login gives the teaser state. Otherwise the first entry
        /// of the returned ModemState list is returned, or null when the response or list is null
        /// or empty.
        /// </summary>
        public async Task<ModemState> GetModemState(string modemMacAddress)
        {
            if (modemMacAddress == null || !_authenticationService.IsCurrentUserAuthenticatedForPlatform(LoginPlatform.DeltaInternet))
            {
                return GetTeaserModemState();
            }

            var restFilters = new List<RestFilter>
            {
                new RestFilter{Key = RestFilterKey.Id, Value = modemMacAddress}
            };
            var modemState = await _restService.GetData<ModemStateData>(RestRequestType.ModemState, restFilters);
            return modemState?.ModemState?.FirstOrDefault();
        }

        /// <summary>
        /// A null MAC address or a missing login returns null here, with no teaser. The teaser
        /// blacklist state is only reachable through the teaser modem's ModemBlacklistState.
        /// </summary>
        public async Task<ModemBlackList> GetModemBlackList(string modemMacAddress)
        {
            if (modemMacAddress == null || !_authenticationService.IsCurrentUserAuthenticatedForPlatform(LoginPlatform.DeltaInternet))
            {
                return null;
            }

            var restFilters = new List<RestFilter>
            {
                new RestFilter{Key = RestFilterKey.Id, Value = modemMacAddress}
            };
            var modemBlackList = await _restService.GetData<ModemBlackList>(RestRequestType.ModemBlackList, restFilters);

            return modemBlackList;
        }

        /// <summary>
        /// Turns the modem's blacklist on or off with a PUT, with no login check.
        /// </summary>
        public async Task<bool> SetModemBlackList(string modemMacAddress, bool onOff)
        {
            var requestData = new ModemBlackListState
            {                
                On = onOff
            };
            
            var restFilters = new List<RestFilter>
                {
                    new RestFilter { Key = RestFilterKey.Id, Value = modemMacAddress }
                };
            var data = await _restService.PutData<ModemBlackListResponse>(RestRequestType.ModemBlackList, JsonConvert.SerializeObject(requestData), restFilters);

            // Success means the response carries a non-empty Success string. The text itself is
            // not inspected, so any non-empty value counts as true, and a null response at any
            // level counts as false.
            var setSuccessful = !string.IsNullOrEmpty(data?.Data?.Attributes?.Success);
            return setSuccessful;
        }

        public async Task<bool> SetModemBlackListClient(string modemMacAddress, string clientMacAddress, bool onOff)
        {
            var requestData = new ModemBlackListState
            {
                On = onOff
            };

            // Both filters use RestFilterKey.Id: the modem address first, then the client address.
            // That order is kept in the list handed to PutData.
            var restFilters = new List<RestFilter>
                {
                    new RestFilter { Key = RestFilterKey.Id, Value = modemMacAddress },
                    new RestFilter { Key = RestFilterKey.Id, Value = clientMacAddress }
                };
            var data = await _restService.PutData<ModemBlackListResponse>(RestRequestType.ModemBlackListClient, JsonConvert.SerializeObject(requestData), restFilters);

            // Success is judged the same way as in SetModemBlackList.
            var setSuccessful = !string.IsNullOrEmpty(data?.Data?.Attributes?.Success);
            return setSuccessful;
        }

        /// <summary>
        /// The teaser modem has a null Id and IsTeaser set on its attributes. Its state and
        /// blacklist state come from the helpers below, so each call returns new objects.
        /// </summary>
        private Modem GetTeaserModem()
        {
            return new Modem
            {
                Type = "modem",
                Id = null,
                Attributes = new ModemAttributes
                {
                    IsOnline = true,
                    IsTeaser = true,
                    Profile = "Alles-in-1 Premium",
                    SpeedDown = "150 mbps",
                    SpeedUp = "15 mbps"
                },
                ModemState = GetTeaserModemState(),
                ModemBlacklistState = GetTeaserBlacklistState()
            };
        }

        /// <summary>
        /// Sample blacklist state, shown as switched on.
        /// </summary>
        private ModemBlackList GetTeaserBlacklistState()
        {
            return new ModemBlackList
            {
                Data = new ModemBlackListData
                {
                    Attributes = new ModemBlackListAttributes
                    {
                        On = true
                    }
                }

            };
        }

        /// <summary>
        /// Sample modem state with two SSIDs, their clients and advice categories, plus four router
        /// advice categories. Some advices hold a default ModemAdviceProperty, and some categories
        /// set no Advices at all, so anything rendering this data meets both shapes.
        /// </summary>
        private ModemState GetTeaserModemState()
        {
            return new ModemState
            {
                Id = "status",
                Type = "modem",
                Attributes = new ModemStateAttributes
                {
                    Ssids = new List<ModemSsid>
                    {
                        new ModemSsid
                        {
                            Name = "Dummy SSID 1",
                            Clients = new List<ModemSsidClient>
                            {
                                new ModemSsidClient
                                {
                                    Name = "Client 1a",
                                    MacAddress = "00:00:00:00:00:00",
                                    IsActive = true,
                                    IpAddress = "192.168.1.100",
                                    Signal = "-85dB",
                                    ClientAdviceCategories = new List<ModemAdviceCategory>
                                    {
                                        new ModemAdviceCategory
                                        {
                                            AdviceCategoryType = ModemAdviceCategoryType.Client,
                                            Category = "clients",
                                            Advices = new List<ModemAdvice>
                                            {
                                                new ModemAdvice
                                                {
                                                    Code = "CLIENT_WEAK_SIGNAL",
                                                    Properties = new List<ModemAdviceProperty>
                                                    {
                                                        new ModemAdviceProperty
                                                        {
                                                            // The SIGNAL_STRENGTH_DB value matches the -85dB in
                                                            // this client's Signal string. The second client
                                                            // pairs -60 with -60dB in the same way.
                                                            Key = "SIGNAL_STRENGTH_DB",
                                                            Value = -85
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                },
                                new ModemSsidClient
                                {
                                    Name = "Client 2a",
                                    MacAddress = "00:00:00:00:00:02",
                                    IsActive = true,
                                    IpAddress = "192.168.1.101",
                                    Signal = "-60dB",
                                    ClientAdviceCategories = new List<ModemAdviceCategory>
                                    {
                                        new ModemAdviceCategory
                                        {
                                            AdviceCategoryType = ModemAdviceCategoryType.Client,
                                            Category = "clients",
                                            Advices = new List<ModemAdvice>
                                            {
                                                new ModemAdvice
                                                {
                                                    Code = "CLIENT_WEAK_SIGNAL",
                                                    Properties = new List<ModemAdviceProperty>
                                                    {
                                                        new ModemAdviceProperty
                                                        {
                                                            Key = "SIGNAL_STRENGTH_DB",
                                                            Value = -60
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        },
                        new ModemSsid
                        {
                            Name = "Dummy SSID 2",
                            Clients = new List<ModemSsidClient>
                            {
                                new ModemSsidClient
                                {
                                    Name = "Client 1b",
                                    MacAddress = "00:00:00:00:00:01",
                                    IsActive = true,
                                    IpAddress = "192.168.1.102",
                                    Signal = "-81dB",
                                    ClientAdviceCategories = new List<ModemAdviceCategory>
                                    {
                                        new ModemAdviceCategory
                                        {
                                            AdviceCategoryType = ModemAdviceCategoryType.Client,
                                            Category = "clients",
                                            Advices = new List<ModemAdvice>
                                            {
                                                new ModemAdvice
                                                {
                                                    // Unlike the first SSID's advices, this weak-signal
                                                    // advice holds only a default property, with no key
                                                    // or value.
                                                    Code = "CLIENT_WEAK_SIGNAL",
                                                    Properties = new List<ModemAdviceProperty>
                                                    {
                                                        new ModemAdviceProperty()
                                                    }
                                                }
                                            }
                                        }
                                    }
                                },
                                new ModemSsidClient
                                {
                                    Name = "Client 2b",
                                    MacAddress = "00:00:00:00:00:03",
                                    IsActive = true,
                                    IpAddress = "192.168.1.103",
                                    Signal = "60dB"
                                }
                            }
                        }
                    },
                    RouterAdvices = new ModemRouterAdvices
                    {
                        WifiCapable = true,
                        RouterAdviceCategories = new List<ModemAdviceCategory>
                        {
                            new ModemAdviceCategory
                            {
                                // The "channels" category, and the "ssid" category at the end, set
                                // no Advices.
                                AdviceCategoryType = ModemAdviceCategoryType.Modem,
                                Category = "channels"
                            },
                            new ModemAdviceCategory
                            {
                                AdviceCategoryType = ModemAdviceCategoryType.Modem,
                                Category = "security",
                                Advices = new List<ModemAdvice>
                                {
                                    new ModemAdvice
                                    {
                                        Code = "WIRELESS_SECURITY",
                                        Properties = new List<ModemAdviceProperty>
                                        {
                                            new ModemAdviceProperty()
                                        }
                                    }
                                }
                            },
                            new ModemAdviceCategory
                            {
                                AdviceCategoryType = ModemAdviceCategoryType.Modem,
                                Category = "firewall",
                                Advices = new List<ModemAdvice>
                                {
                                    new ModemAdvice
                                    {
                                        Code = "SPI_FIREWALL_DISABLED",
                                        Properties = new List<ModemAdviceProperty>
                                        {
                                            new ModemAdviceProperty()
                                        }
                                    }
                                }
                            },
                            new ModemAdviceCategory
                            {
                                AdviceCategoryType = ModemAdviceCategoryType.Modem,
                                Category = "ssid"
                            }
                        }
                    }
                }
            };
        }

        /// <summary>
        /// A null or HasError response gives a placeholder profile with Id "Error", Type "Profile"
        /// and empty attributes instead of null, so callers can detect the failure by its Id.
        /// </summary>
        public async Task<Profile> GetAccountProfiles()
        {
            var profileData = await _restService.GetData<ProfileData>(RestRequestType.Profile);
            if (profileData == null || profileData.HasError)
            {
                return GetErrorProfile();
            }

            return profileData.Profile;
        }

        private Profile GetErrorProfile()
        {
            return new Profile
            {
                Attributes = new ProfileAttributes(),
                Id = "Error",
                Type = "Profile"
            };
        }

        /// <summary>
        /// Sends the same Profile request as GetAccountProfiles, so calling both costs two round
        /// trips. This method returns only the Insight part of the attributes and skips the
        /// HasError check.
        /// </summary>
        public async Task<InsightProfileAttributes> GetSyreLinProfile()
        {
            var profileData = await _restService.GetData<ProfileData>(RestRequestType.Profile);
            // An error response, with no Profile or Attributes, gives null.
            var profileAttributes = profileData?.Profile?.Attributes?.Insight;
            return profileAttributes;
        }

        /// <summary>
        /// Derives the profile from modem availability instead of a profile request. A user not
        /// logged in still gets a profile, because the teaser modem is not null. A logged-in user
        /// with no modems, or any exception along the way, gives null.
        /// </summary>
        public async Task<Profile> GetInternetProfile()
        {
            Profile internetProfile = null;
            try
            {
                var mainModem = await GetMainModem();
                if (mainModem != null)
                {
                    // Both Id and Type are set to the name of LoginPlatform.DeltaInternet.
                    internetProfile = new Profile
                    {
                        Attributes = new ProfileAttributes(),
                        Id = LoginPlatform.DeltaInternet.ToString(),
                        Type = LoginPlatform.DeltaInternet.ToString()
                    };
                }
            }
            catch (Exception)
            {
                // assume Teaser state
            }

            return internetProfile;
        }

        /// <summary>
        /// Makes one selection item per name of T, in the order Enum.GetNames returns them, which
        /// is sorted by underlying value. The struct constraint does not limit T to enums, so a
        /// non-enum T makes Enum.GetNames throw ArgumentException. Two names sharing one value both
        /// parse to that value, which yields two items with the same value.
        /// </summary>
        public List<SelectionItem> GetEnumSelectionItems<T>() where T : struct
        {
            var selectionItems = new List<SelectionItem>();
            var names = Enum.GetNames(typeof(T));
            foreach (var name in names)
            {
                // Parsing the name back gives the boxed enum value, which is cast to Enum to
                // satisfy the EnumSelectionItem<T> constructor.
                var enumSelectionItem = new EnumSelectionItem<T>((Enum) Enum.Parse(typeof (T), name));
                selectionItems.Add(enumSelectionItem);
            }

            return selectionItems;
        }
    }
}
