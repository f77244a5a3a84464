namespace SmartHome.Common.Enums
{
    /// <summary>
    /// Sign-in platforms; All stands for every platform together.
    /// </summary>
    public enum LoginPlatform
    {
        ObledexSSO,
        ObledexInsight,
        ObledexInternet,
        PhilipsHue,
        All
    }
}
