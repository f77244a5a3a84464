/*
 * Tab bar entries, numbered 0 to 4 in the order declared.
 */
namespace SmartHome.Common.Enums
{
    public enum TabbarItem
    {
        Home,
        Usage,
        Account,
        Activities,
        More
    }
}
