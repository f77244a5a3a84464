namespace SmartHome.Navigation.Parameters
{
    /// <summary>
    /// The analytics event tracked when a link is opened.
    /// </summary>
    public class MeasurementParameter
    {
        public MeasurementParameter()
        {
        }

        public MeasurementParameter(string screenName, string category, string action, string label)
        {
            ScreenName = screenName;
            Category = category;
            Action = action;
            Label = label;
        }

        public string ScreenName { get; set; }
        public string Category { get; set; }
        public string Action { get; set; }
        public string Label { get; set; }
    }
}
