/*
 * Lowercase string keys for usage, activities, account and more.
 */
namespace SmartHome.Common
{
    public static class ViewValueConstants
    {
        public const string
            Usage = "usage",
            Activities = "activities",
            Account = "account",
            More = "more";
    }
}
