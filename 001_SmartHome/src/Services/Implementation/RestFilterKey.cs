/*
 * REST filter keys with explicit values 1 to 9, so default(RestFilterKey), which is 0, names no
 * key.
 */
namespace SmartHome.Services.Implementation
{
    public enum RestFilterKey
    {
        Id = 1,
        Interval = 2,
        From = 3,
        To = 4,
        EnergyType = 5,
        UserName = 6,
        Password = 7,
        DeviceId = 8,
        DeviceType = 9
    }
}
