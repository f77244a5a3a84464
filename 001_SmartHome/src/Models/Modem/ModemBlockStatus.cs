/*
 * Block states, with the singular and plural blocked-client variants listed first.
 */
namespace SmartHome.Models.Modem {
    public enum ModemBlockStatus
    {
        BlockedClientsSingle,
        BlockedClients,
        Inactive,
        Active
    }
}
