namespace SmartHome.Models.Base.Energy
{
    // Used when data history is requested for grouped data (for example: Netbeheer)
    public class EnergyTypeGroupRequest
    {
        /// <summary>
        /// Holds the same pair that GroupDevicesForEnergyType takes.
        /// </summary>
        public EnergyType EnergyType { get; set; }
        public bool IsProducer { get; set; }
    }
}
