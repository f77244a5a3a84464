using System;

namespace SmartHome.Models.Attributes
{
    /// <summary>
    /// A display text for an enum member, read by EnumExtensions.GetDescription.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class DescriptionAttribute : Attribute
    {
        public DescriptionAttribute(string description)
        {
            Description = description;
        }

        public string Description { get; private set; }
    }
}
