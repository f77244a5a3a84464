using System;

namespace SmartHome.Models.Attributes
{
    /// <summary>
    /// Only fields (enum members) can carry this attribute, and its text goes to the base.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class DinrailAttribute : DescriptionAttribute
    {
        public DinrailAttribute(string description) : base(description)
        {
        }
    }
}
