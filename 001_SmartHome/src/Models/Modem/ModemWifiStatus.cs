/*
 * Wi-Fi states: one connected device, several, not OK, and OK.
 */
namespace SmartHome.Models.Modem
{
    public enum ModemWifiStatus
    {
        SingleConnectedDevice,
        ConnectedDevices,
        NotOK,
        OK
    }
}
