using Newtonsoft.Json;
using SmartHome.Models.Base;
using System.Collections.Generic;
using System.Linq;
using SmartHome.Models.Helpers;
using SmartHome.Models.Base.Energy;
using SmartHome.Models.DeviceUsage;

namespace SmartHome.Models.Device
{
    /// <summary>
    /// Devices must be non-null for every query below except IsTeaserList.
    /// </summary>
    public class DeviceList : BaseModel
    {
        #region Constructors

        public DeviceList()
        {
            Devices = new List<Device>();
        }

        #endregion

        #region Properties
            
        [JsonProperty("data")]
        public List<Device> Devices { get; set; }

        [JsonIgnore]
        public bool IsTeaserList
        {
            get
            {
                // A null or empty list gives false.
                bool result = false;

                if (Devices != null)
                {
                    result = Devices.Any(device => device.IsTeaser);
                }

                return result;
            }
        }

        [JsonIgnore]
        public IEnumerable<Device> ProducingDevices
        {
            get
            {
                // Matches any device type with the producer flag, so producing meters and
                // producing plugs both appear.
                return Devices.Where(device => device.IsProducer);
            }
        }

        [JsonIgnore]
        public IEnumerable<Device> ConsumingSmartmeterDevices
        {
            get
            {
                // IsSmartMeter includes activation devices whatever their producer flag. OrderBy
                // is stable, and a null EnergyType sorts first.
                return Devices.Where(device => device.IsSmartMeter).OrderBy(device => device.Attributes.EnergyType);
            }
        }

        [JsonIgnore]
        public IEnumerable<Device> ConsumingSmartplugDevices
        {
            get
            {
                return Devices.Where(device => device.IsConsumingSmartPlug);
            }
        }

        [JsonIgnore]
        public IEnumerable<Device> ProducingSmartplugDevices
        {
            get
            {
                return Devices.Where(device => device.IsProducingSmartPlug);
            }
        }

        [JsonIgnore]
        public IEnumerable<Device> SmartplugDevices
        {
            get
            {
                return Devices.Where(device => device.IsSmartPlug);
            }
        }
        #endregion

        #region Special Consumer/Prosumer Grouping Methods

        /// <summary>
        /// Replaces every smart meter matching energyType and shouldBeProducer with one summed
        /// virtual device at the end of Devices. Returns false and leaves Devices untouched when
        /// none match. Every device must have non-null Attributes, because the filter reads them
        /// directly. The virtual device matches this same filter, so calling again for the same
        /// pair finds it and wraps it again.
        /// </summary>
        public bool GroupDevicesForEnergyType(EnergyType energyType, bool shouldBeProducer)
        {
            bool result = false;

            // Get a list of smartmeter devices with the same EnergyType and the requested producer flag
            List<Device> smartMeterDevicesToGroup = Devices.Where(device => device.Attributes.DeviceType == DeviceType.SmartMeter && device.Attributes.EnergyType == energyType && device.Attributes.IsProducer == shouldBeProducer).ToList();

            // if there are no devices, then nothing to group, return
            if (!smartMeterDevicesToGroup.Any())
            {
                // Nothing to group
                return result;
            }

            // create new virtual device with same properties as a regular device.
            // The first device sets the initial state of the group, so there is
            // only 1 value that users of this data structure can use.
            Device newVirtualDevice = new Device
            {
                Id = smartMeterDevicesToGroup.First().Id,
                Type = smartMeterDevicesToGroup.First().Type,
                Attributes = new DeviceAttributes()
            };

            // Set EnergyType (i.e. Eletricity, Natural Gas)
            newVirtualDevice.Attributes.EnergyType = energyType;

            // All grouped devices do not have a specific ApplianceType
            newVirtualDevice.Attributes.ApplianceType = null;

            // The remaining state is taken from the first device
            newVirtualDevice.Attributes.IsCentralMeter = smartMeterDevicesToGroup.First().Attributes.IsCentralMeter;
            // The filter already fixed this to SmartMeter.
            newVirtualDevice.Attributes.DeviceType = smartMeterDevicesToGroup.First().Attributes.DeviceType;

            newVirtualDevice.Attributes.IsLiveUsageEnabled = smartMeterDevicesToGroup.First().Attributes.IsLiveUsageEnabled;

            newVirtualDevice.Attributes.IsOnline = smartMeterDevicesToGroup.First().Attributes.IsOnline;
            newVirtualDevice.Attributes.IsProducer = smartMeterDevicesToGroup.First().Attributes.IsProducer;

            newVirtualDevice.Attributes.IsSwitchable = smartMeterDevicesToGroup.First().Attributes.IsSwitchable;

            newVirtualDevice.Attributes.IsSwitchedOn = smartMeterDevicesToGroup.First().Attributes.IsSwitchedOn;

            // All grouped devices has a common device name type based off of EnergyType
            string key = $"{energyType}.{(newVirtualDevice.Attributes.IsProducer ? "IsProducer" : "IsConsumer")}";

            // The key is the enum name plus the producer flag, for example "X.IsConsumer" for a
            // consuming group of type X.
            newVirtualDevice.Attributes.Name = App.LocalizationProvider.GetText("", "Model.EnergyType", key);

            newVirtualDevice.Attributes.SerialNumber = smartMeterDevicesToGroup.First().Attributes.SerialNumber;

            // Get the first device with a meter reading,
            // set a new, fabricated DeviceIndex Value to be ZERO, as this instance
            // will reflect the group total, not the first device's value
            Device firstDevice = smartMeterDevicesToGroup.FirstOrDefault(d => d.Attributes.DeviceIndex != null);

            // With no indexed meter, Unit is Unknown and Timestamp is null.
            newVirtualDevice.Attributes.DeviceIndex = new DeviceIndex
            {
                Value = 0,
                Unit = firstDevice != null ? firstDevice.Attributes.DeviceIndex.Unit : EnergyUnit.Unknown,
                Timestamp = firstDevice?.Attributes.DeviceIndex.Timestamp
            };

            // Set new virtual device's actual usage to be the sum of all device usage in the grouping
            if (smartMeterDevicesToGroup.Any(device => device.ActualUsage?.Attributes != null))
            {
                // Only devices with usage attributes count. Value and Cost are summed, for example
                // 1.5 + 2.25 = 3.75. Unit and the timestamps come from the first such device, and
                // units are not converted. ActualUsage stays null when no device has usage
                // attributes.
                newVirtualDevice.ActualUsage = new DeviceUsage.DeviceUsage
                {
                    Attributes = new DeviceUsageAttributes
                    {
                        Value = smartMeterDevicesToGroup.Where(device => device.ActualUsage?.Attributes != null).Sum(device => device.ActualUsage.Attributes.Value),
                        Cost = smartMeterDevicesToGroup.Where(device => device.ActualUsage?.Attributes != null).Sum(device => device.ActualUsage.Attributes.Cost),
                        Unit = smartMeterDevicesToGroup.First(device => device.ActualUsage?.Attributes != null).ActualUsage.Attributes.Unit,
                        StartTimestamp = smartMeterDevicesToGroup.First(device => device.ActualUsage?.Attributes != null).ActualUsage.Attributes.StartTimestamp,
                        EndTimestamp = smartMeterDevicesToGroup.First(device => device.ActualUsage?.Attributes != null).ActualUsage.Attributes.EndTimestamp,
                    }
                };
            }

            // The virtual device reuses the first meter's Id. It is unique again only after the
            // originals are removed below.
            newVirtualDevice.DeviceIdsInGroup = smartMeterDevicesToGroup.Select(device => device.Id).ToList();
            newVirtualDevice.IsGroupOfDevices = true;

            // find and remove all smartmeter devices in Devices that match the group
            foreach (Device device in smartMeterDevicesToGroup)
            {
                // Device does not override equality here, so this removes exactly these instances.
                Devices.Remove(device);
            }

            // add the virtual device to Devices
            Devices.Add(newVirtualDevice);


            result = true;

            return result;
        }

        #endregion
    }


}
