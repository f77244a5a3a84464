namespace SmartHome.Navigation.Parameters
{
    public class ModemAdvicesPerCategoryParameter
    {
        public string ModemMacAddress { get; set; }
        public string SerializedListOfModemAdviceCategories { get; set; }
    }
}
