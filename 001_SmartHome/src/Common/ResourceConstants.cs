/*
 * Image resource names for the logo and the account screen icons: user, white arrow, logout, one
 * per product, and a plus sign. The values use lowercase with underscores, so they differ from the
 * field names.
 */
namespace SmartHome.Common
{
    public static class ResourceConstants
    {
        public const string
            ObledexLogoIcon = "obledex_logo_icon",

            AccountButtonLeftIcon = "icon_account_user",
            AccountButtonWhiteArrow = "white_arrow_right",
            AccountButtonLogoutIcon = "icon_account_logout",
            Account_Obledex_Insights = "icon_account_inzicht",
            Account_Obledex_Internet = "icon_account_internet",
            Account_Obledex_ITV = "icon_account_itv",
            Account_Philips_Hue = "icon_account_hue",
            AccountProduct_IconPlus = "icon_account_plus";
    }
}
