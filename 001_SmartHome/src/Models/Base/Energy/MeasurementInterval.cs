/*
 * Measurement intervals from Quarterly to Monthly, numbered 0 to 3.
 */
namespace SmartHome.Models.Base.Energy
{
    public enum MeasurementInterval
    {
        Quarterly,
        Hourly,
        Daily,
        Monthly
    }
}
