/*
 * Login platforms, valued 0 to 4 in declaration order, with All last.
 */
namespace SmartHome.Common.Enums
{
    public enum LoginPlatform
    {
        DeltaSSO,
        DeltaInsight,
        DeltaInternet,
        PhilipsHue,
        All
    }
}
