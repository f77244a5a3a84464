/*
 * Describes one device read from JSON and works out its role from its attributes: smart meter,
 * consuming or producing smart plug, or producer. Each role flag returns false when Attributes is
 * null, and DisplayName then returns an empty string. IsSmartMeter is also true whenever
 * IsActivationDevice is set, and that in turn changes DisplayName to localized energy-type text
 * and makes Unit read from the device index. Grouping code sets IsGroupOfDevices and
 * DeviceIdsInGroup on virtual devices. Assigning DeviceState copies its online and switched-on
 * flags into Attributes.
 */
using Newtonsoft.Json;
using SmartHome.Models.Base;
using SmartHome.Models.Base.Energy;
using System.Collections.Generic;
using System;
using SmartHome.Models.DeviceMeasurement;
using SmartHome.Models.SmartPlugs;
using SmartHome.Models.DeviceUsage;

namespace SmartHome.Models.Device
{
    public class Device : BaseModelData
    {
        #region Properties

        [JsonProperty("attributes")]
        public DeviceAttributes Attributes { get; set; }

        [JsonIgnore]
        public DeviceMeasurement.DeviceMeasurement ActualMeasurement { get; set; }

        [JsonIgnore]
        public DeviceUsage.DeviceUsage ActualUsage { get; set; }

        [JsonIgnore]
        public string DisplayName
        {
            get
            {
                if (this.Attributes == null)
                {
                    return String.Empty;
                }

                if (IsSmartMeter)
                {
                    // Smart meters, activation devices included, show localized text keyed by
                    // their energy type instead of the stored Name.
                    return App.LocalizationProvider.GetText("", "Model.EnergyType",this.Attributes.EnergyType.ToString());
                }

                return this.Attributes.Name;
            }
        }

        [JsonIgnore]
        public bool IsConsumingSmartPlug
        {
            get
            {
                if (this.Attributes == null)
                {
                    return false;
                }

                return (this.Attributes.IsProducer == false && this.Attributes.DeviceType == DeviceType.SmartPlug);
            }
        }

        [JsonIgnore]
        public bool IsProducingSmartPlug
        {
            get
            {
                if (this.Attributes == null)
                {
                    return false;
                }

                return (this.Attributes.IsProducer == true && this.Attributes.DeviceType == DeviceType.SmartPlug);
            }
        }

        [JsonIgnore]
        public bool IsSmartPlug
        {
            get
            {
                if (this.Attributes == null)
                {
                    return false;
                }

                // Gives the same result as checking the device type alone, because IsProducer is a
                // plain bool and so exactly one of the two helpers can match.
                return (IsConsumingSmartPlug || IsProducingSmartPlug);
            }
        }

        [JsonIgnore]
        public bool IsSmartMeter
        {
            get
            {
                if (this.Attributes == null)
                {
                    return false;
                }

                // Activation devices count as smart meters whatever their type or producer flag,
                // so they share the meter display name and the meter unit rule.
                return (this.Attributes.IsProducer == false && this.Attributes.DeviceType == DeviceType.SmartMeter) ||
                    IsActivationDevice;
            }
        }

        [JsonIgnore]
        public bool IsProducer
        {
            get
            {
                if (this.Attributes == null)
                {
                    return false;
                }
                return this.Attributes.IsProducer;
            }
        }

        [JsonIgnore]
        public bool IsOnline
        {
            get
            {
                return this.Attributes?.IsOnline ?? false;
            }
        }

        [JsonIgnore]
        public bool IsSwitchable
        {
            get
            {
                return this.Attributes?.IsSwitchable ?? false;
            }
        }

        /// <summary>
        /// This property has no JsonIgnore, so Newtonsoft writes it when serializing; it has no
        /// setter, so it is not read back.
        /// </summary>
        public bool IsSwitchedOn
        {
            get
            {
                return this.Attributes?.IsSwitchedOn ?? false;
            }
        }

        // Only specifically for data created from grouping
        [JsonIgnore]
        public bool IsGroupOfDevices { get; set; }

        [JsonIgnore]
        public List<string> DeviceIdsInGroup { get; set; }

        /// <summary>
        /// Smart meters take the unit from DeviceIndex and get Unknown when there is no index.
        /// Consuming smart plugs and any producer get Wh. For example, a producing smart meter is
        /// not IsSmartMeter, so it takes the producer branch and reports Wh.
        /// </summary>
        [JsonIgnore]
        public EnergyUnit Unit
        {
            get
            {
                // if DeviceIndex exists, use unit from it.
                if (IsSmartMeter)
                {
                    if (this.Attributes?.DeviceIndex != null)
                    {
                        return this.Attributes.DeviceIndex.Unit;
                    }
                }
                else if (IsConsumingSmartPlug || IsProducer)
                {
                    return EnergyUnit.Wh;
                }

                return EnergyUnit.Unknown;
            }
        }

        [JsonIgnore]
        public bool IsTeaser { get; set; }

        [JsonIgnore]
        public bool IsLastTeaser { get; set; }

        [JsonIgnore]
        public bool IsActivationDevice { get; set; }

        private DeviceState _deviceState;

        [JsonIgnore]
        public DeviceState DeviceState
        {
            get
            {
                return _deviceState;
            }
            // Setting a state also overwrites Attributes.IsOnline and IsSwitchedOn, so IsOnline
            // and IsSwitchedOn show the newest state. If Attributes or the state is null, only the
            // field changes. When both are set, the state's own Attributes must not be null.
            set
            {
                _deviceState = value;

                if (Attributes != null && _deviceState != null)
                {
                    Attributes.IsOnline = _deviceState.Attributes.IsOnline;
                    Attributes.IsSwitchedOn = _deviceState.Attributes.IsSwitchedOn;
                }
            }
        }
        #endregion
    }
}
