/*
 * Energy kinds numbered 0 to 7, with Unknown last, so the default is Electricity.
 */
namespace SmartHome.Models.Base.Energy
{
    public enum EnergyType
    {
        Electricity,
        Gas,
        Water,
        ElectricityProduction,
        Heat,
        ElectricTransport,
        Activation,
        Unknown
    }
}
