/*
 * Lowercase string keys for the link, view and product-group attributes.
 */
namespace SmartHome.Common
{
    public static class AttributesConstants
    {
        public const string
            Link = "link",
            View = "view",
            ProductGroup = "productgroup";
  }
}
