using SmartHome.Models.Base.Energy;

namespace SmartHome.Models.Helpers
{
    /// <summary>
    /// Unit conversions.
    /// </summary>
    public static class ConverterHelper
    {
        /// <summary>
        /// Converts an energy value to kWh: Wh is divided by 1000, kWh and every other unit are
        /// returned unchanged.
        /// </summary>
        public static decimal TokWh(EnergyUnit unit, decimal value)
        {
            switch (unit)
            {
                case EnergyUnit.Wh:
                    return value / 1000m;
                default:
                    return value;
            }
        }
    }
}
