/*
 * Tells whether a usage chart changed because of its interval or its unit.
 */
namespace SmartHome.Models.Chart.UsageHistory
{
    public enum UsageChartChangeTriggerType
    {
        TimeInterval,
        Unit
    }
}
