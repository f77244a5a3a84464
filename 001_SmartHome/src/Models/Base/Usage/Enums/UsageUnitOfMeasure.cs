/*
 * Usage units. This enum spells Celsius, unlike EnergyUnit.Celcius, so matching the two by name
 * fails.
 */
namespace SmartHome.Models.Base.Usage.Enums
{
    public enum UsageUnitOfMeasure
    {
        Euro,
        kWh,
        Wh,
        m3,
        Celsius,
        Unknown
    }
}
