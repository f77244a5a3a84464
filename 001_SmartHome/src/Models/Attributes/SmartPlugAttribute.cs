using System;

namespace SmartHome.Models.Attributes
{
    /// <summary>
    /// A marker with no data, usable only on fields (enum members).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SmartPlugAttribute : Attribute
    {
    }
}
