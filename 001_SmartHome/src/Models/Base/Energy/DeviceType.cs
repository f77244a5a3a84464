/*
 * Device kinds: SmartMeter is 0 and the default, and SmartPlug is 1.
 */
namespace SmartHome.Models.Base.Energy
{
    public enum DeviceType
    {
        SmartMeter,
        SmartPlug
    }
}
