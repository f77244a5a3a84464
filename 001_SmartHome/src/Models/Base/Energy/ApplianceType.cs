/*
 * Lists 33 appliance kinds, numbered 0 to 32 in declaration order, and tags them with attributes
 * read by reflection. Description supplies the text EnumExtensions.GetDescription returns,
 * SmartPlug marks every member except seven, and Dinrail carries a separate string on three.
 * Inserting a member shifts the numbers of all members that follow.
 */
using SmartHome.Common;
using SmartHome.Models.Attributes;

namespace SmartHome.Models.Base.Energy
{
    public enum ApplianceType
    {
        /// <summary>
        /// Has SmartPlug but no Description, so GetDescription yields Airco.
        /// </summary>
        [SmartPlug]
        Airco,
        /// <summary>
        /// Has no attributes, like Multimedia, OfficeAppliances, SetTopBox, StraightenerCurler and
        /// Whitegoods, so GetDescription returns the bare name.
        /// </summary>
        Automatic,
        [SmartPlug]
        [Description("Laadpaal")]
        Carcharger,
        [SmartPlug]
        [Description("Koffiezetapparaat")]
        CoffeeMaker,
        [SmartPlug]
        Computer,
        [SmartPlug]
        [Description("Friteuse")]
        Deepfryer,
        [SmartPlug]
        [Description("Vaatwasser")]
        Dishwasher,
        [SmartPlug]
        [Description("Wasdroger")]
        Dryer,
        [SmartPlug]
        [Description("Vriezer")]
        Freezer,
        [SmartPlug]
        [Description("Spelcomputer")]
        GamePc,
        /// <summary>
        /// Description and Dinrail share the same text here, while Misc pairs a different
        /// Description with its Dinrail string.
        /// </summary>
        [SmartPlug]
        [Description("Centrale verwarming")]
        [Dinrail("Centrale verwarming")]
        HeaterCentral,
        [SmartPlug]
        [Description("Strijkijzer")]
        Iron,
        [SmartPlug]
        [Description("Verlichting")]
        Lamp,
        [SmartPlug]
        [Description("Magnetron")]
        Microwave,
        [SmartPlug]
        [Description("Smart Plug (overige)")]
        [Dinrail("Dinrail")]
        Misc,
        [SmartPlug]
        Modem,
        Multimedia,
        OfficeAppliances,
        [SmartPlug]
        Oven,
        [SmartPlug]
        Printer,
        [SmartPlug]
        [Description("Warmtepomp")]
        PumpHeatingSystem,
        [SmartPlug]
        [Description("Koelkast")]
        Refrigerator,
        [SmartPlug]
        [Description("Koelkast met vriezer")]
        RefrigeratorFreezer,
        SetTopBox,
        /// <summary>
        /// The only member with a Description but no SmartPlug.
        /// </summary>
        [Description("Zonnepanelen")]
        [Dinrail("Zonnepanelen")]
        SolarPanels,
        StraightenerCurler,
        [SmartPlug]
        [Description("TV")]
        Tv,
        [SmartPlug]
        [Description("Wasmachine")]
        Washingmachine,
        [SmartPlug]
        [Description("Waterkoker")]
        Watercooker,
        [SmartPlug]
        [Description("Boiler")]
        Waterheater,
        [SmartPlug]
        [Description("Waterpomp")]
        Waterpump,
        Whitegoods,
        [SmartPlug]
        [Description("Wifi")]
        WirelessAccesspoint
    }
}
