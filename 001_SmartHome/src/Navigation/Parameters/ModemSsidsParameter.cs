namespace SmartHome.Navigation.Parameters
{
    public class ModemSsidsParameter
    {
        public string ModemMacAddress { get; set; }
        public string SerializedListOfSsids { get; set; }
    }
}
