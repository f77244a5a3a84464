using System;

namespace SmartHome.Models.Attributes
{
    /// <summary>
    /// A marker with no data, usable only on properties.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SmartPlugAttribute : Attribute
    {
    }
}
