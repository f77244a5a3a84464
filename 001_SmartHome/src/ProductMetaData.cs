using System.Windows.Input;

namespace SmartHome
{
    /// <summary>
    /// Texts and action of a product banner.
    /// </summary>
    public class ProductMetaData
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public string ActionTitle { get; set; }

        public ICommand Action { get; set; }
    }
}
