/*
 * Condition kinds. None is 0, so an unset condition reads as None.
 */
namespace SmartHome.Common.Enums
{
    public enum SimpleConditionType
    {
        None,
        Internet,
        Insights,
        Thermostat,
        Smartplugs
    }
}
