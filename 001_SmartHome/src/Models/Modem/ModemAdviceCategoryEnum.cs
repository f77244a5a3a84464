/*
 * Lists modem advice categories: five NOADVICE members, five advice kinds, and UNKNOWN, valued 0
 * to 10 in declaration order.
 */
namespace SmartHome.Models.Modem
{
    public enum ModemAdviceCategoryEnum
    {
        CHANNELS_NOADVICE,
        CLIENTS_NOADVICE,
        FIREWALL_NOADVICE,
        SSID_NOADVICE,
        SECURITY_NOADVICE,
        CLIENT_WEAK_SIGNAL,
        CHANNEL_AUTO_SELECT,
        SPI_FIREWALL_DISABLED,
        SSID_24_5_DIFFER,
        WIRELESS_SECURITY,
        UNKNOWN
    }
}
