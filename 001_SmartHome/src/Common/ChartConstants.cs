/*
 * String keys for chart text; note that the field Celcius holds the value Celsius.
 */
namespace SmartHome.Common
{
    public static class ChartConstants
    {
        public const string
            Chart = "Chart",
            Label = "Label",
            Value = "Value",
            Celcius = "Celsius",
            Cost = "Cost",
            Name = "Name";
    }
}
