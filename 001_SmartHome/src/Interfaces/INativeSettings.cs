/*
 * A platform flag telling whether observable collection adds must run on the main thread.
 */
namespace SmartHome.Interfaces
{
    public interface INativeSettings
    {
        bool InvokeObservableCollectionAddOnMainThread { get; }
    }
}
