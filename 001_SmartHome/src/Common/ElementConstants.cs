/*
 * Lowercase string keys. Four of them, internet, insights, thermostat and smartplugs, equal
 * SimpleConditionType member names lowercased, so a case-insensitive Enum.Parse maps them.
 */
namespace SmartHome.Common
{
    public static class ElementConstants
    {
        public const string
            Tip = "tipitem",
            Description = "description",
            Action = "action",
            Type = "type",
            Internet = "internet",
            Insights = "insights",
            Thermostat = "thermostat",
            Smartplugs = "smartplugs",
            Conditions = "conditions";
    }
}
