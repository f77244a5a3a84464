using SmartHome.ViewModels.Interfaces;

namespace SmartHome.ViewModels.Deprecated
{
    /// <summary>
    /// The title row above a section of usage tiles.
    /// </summary>
    public class UsageHeaderViewModel
    {
        public string Title { get; set; }

        /// <summary>
        /// False while the section only holds teasers or is locked.
        /// </summary>
        public bool Active { get; set; }

        public IBannerViewModel Banner { get; set; }

        public bool Producers { get; set; }
    }
}
