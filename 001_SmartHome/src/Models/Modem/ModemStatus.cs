namespace SmartHome.Models.Modem
{
    /// <summary>
    /// Modem states for when its data cannot be shown.
    /// </summary>
    public enum ModemStatus
    {
        // This state shows whilst data is being fetched.
        Loading,

        Offline,

        NotSupported,

        NotAvailable,
    }
}
