using System;

namespace SmartHome.Models.Settings
{
    /// <summary>
    /// One entry of a settings or "more" list. TitleKey holds the text shown (already
    /// translated), and ViewModelRequest runs when the entry is tapped, unless it is disabled.
    /// </summary>
    public class Setting
    {
        public Setting(string titleKey, string iconName, Action viewModelRequest, bool disabled)
        {
            TitleKey = titleKey;
            IconName = iconName;
            ViewModelRequest = viewModelRequest;
            Disabled = disabled;
        }

        public string TitleKey { get; set; }

        public string IconName { get; set; }

        /// <summary>
        /// May be null for entries without a tap action.
        /// </summary>
        public Action ViewModelRequest { get; set; }

        public bool Disabled { get; set; }
    }
}
