/*
 * Meter kinds; default(MeterType) is Electricity, value 0.
 */
namespace SmartHome.Models.Base.Energy
{
     public enum MeterType
    {
        Electricity,
        Gas,
        Water
    }
}
