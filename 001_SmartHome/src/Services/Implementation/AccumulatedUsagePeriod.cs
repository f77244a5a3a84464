/*
 * Periods numbered 1 to 4, so the default value 0 names none of them.
 */
namespace SmartHome.Services.Implementation
{
    public enum AccumulatedUsagePeriod
    {
        Today = 1,
        ThisWeek = 2,
        ThisMonth = 3,
        ThisYear = 4
    }
}
