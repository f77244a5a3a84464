/*
 * String keys for the account section and its connected, disconnected and available-soon product
 * lists.
 */
namespace SmartHome.Common
{
    public static class AccountConstants
    {
        public const string
            Account = "Account",
            ConnectedProducts = "ConnectedProducts",
            DisconnectedProducts = "DisconnectedProducts",
            AvailableSoonProducts = "AvailableSoonProducts";
    }
}
