using System.Linq;
using System.Threading.Tasks;
using SmartHome.Models.Base.Energy;
using SmartHome.Models.Device;
using SmartHome.Services.Interface;

namespace SmartHome.Services.Helper
{
    /// <summary>
    /// Device helpers shared by view models. Static, so the IoC registration of classes ending in
    /// "Service" does not pick it up.
    /// </summary>
    public static class DeviceService
    {
        /// <summary>
        /// The current usage of the device in W, negative for producers. Devices without live usage,
        /// offline devices, a missing reading and units other than W and kW give 0.
        /// </summary>
        public static async Task<decimal> GetLiveUsageByDevice(Device device, IDataService dataService)
        {
            if (device.Attributes.IsLiveUsageEnabled == false) return 0;
            if (device.Attributes.IsOnline == false) return 0;

            var deviceUsage = await dataService.GetOneDeviceLiveUsage(device.Id);

            // Only the first usage entry is read.
            var attributes = deviceUsage?.DeviceUsages?.FirstOrDefault()?.Attributes;
            if (attributes == null || !attributes.Unit.HasValue) return 0;

            decimal liveUsage;
            switch (attributes.Unit.Value)
            {
                case EnergyUnit.W:
                    liveUsage = attributes.Value;
                    break;
                case EnergyUnit.kW:
                    liveUsage = attributes.Value * 1000;
                    break;
                default:
                    return 0;
            }

            return device.IsProducer ? -liveUsage : liveUsage;
        }
    }
}
