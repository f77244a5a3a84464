/*
 * Whether an advice concerns the modem itself (0) or a client (1).
 */
namespace SmartHome.Models.Modem
{
    public enum ModemAdviceCategoryType
    {
        Modem,
        Client,
    }
}
