/*
 * ESB error keys and numeric codes for server-error, unavailable and in-maintenance states.
 */
namespace SmartHome.Common
{
    public static class ErrorConstants
    {
        public static class ESB
        {
            public const string
                Error = "Error.Esb",
                General = "General";

            public const int
                ServerErrorCode = 5000,
                FpInMaintenanceCode = 5002,
                FpUnavailableCode = 5001;
        }
    }
}
