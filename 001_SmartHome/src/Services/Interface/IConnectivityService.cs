/*
 * Declares an internet-availability flag plus calls to start, stop and re-check monitoring.
 */
namespace SmartHome.Services.Interface
{
    public interface IConnectivityService
    {
        bool InternetConnectionAvailable { get; }
        bool IsMonitoring { get; set; }

        bool StartMonitor();
        bool StopMonitor();
        void Verify();
    }
}
