/*
 * Energy units. GetDescription gives m³ for m3, watt for both Watt and W, and the bare name for
 * kWh.
 */
using SmartHome.Models.Attributes;
using SmartHome.Common;

namespace SmartHome.Models.Base.Energy
{
    public enum EnergyUnit
    {
        kWh,
        Wh,
        [Description("°C")]
        Celcius,
        [Description("m³")]
        m3,
        [Description("watt")]
        Watt,
        [Description("watt")]
        W,
        kW,
        Unknown
    }
}
