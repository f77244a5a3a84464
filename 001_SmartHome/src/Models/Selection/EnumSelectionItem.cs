using System;
using SmartHome.Common;

namespace SmartHome.Models.Selection
{
    /// <summary>
    /// A selection item for an enum value, captioned with its translated name
    /// (Enum.&lt;EnumType&gt;.&lt;Value&gt;). The value is taken as System.Enum because callers
    /// box it from Enum.Parse; T is only constrained to struct so that callers constrained the
    /// same way can use it.
    /// </summary>
    public class EnumSelectionItem<T> : SelectionItem where T : struct
    {
        public EnumSelectionItem(Enum value) : base(value, GetCaption(value))
        {
        }

        private static string GetCaption(Enum value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            string caption = null;
            try
            {
                caption = value.GetTranslatedEnumValue();
            }
            catch (Exception)
            {
                caption = null;
            }

            return string.IsNullOrEmpty(caption) ? value.ToString() : caption;
        }
    }
}
