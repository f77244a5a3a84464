using System;

namespace SmartHome.Models.Attributes
{
    /// <summary>
    /// Only properties can carry this attribute, and its text goes to the base.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DinrailAttribute : DescriptionAttribute
    {
        public DinrailAttribute(string description) : base(description)
        {
        }
    }
}
