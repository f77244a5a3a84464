/*
 * Exposes the running app's version as a read-only string.
 */
namespace SmartHome.Interfaces
{
    public interface IAppInfo
    {
        string AppVersion { get; }
    }
}
