// Stand-in for Plugin.Connectivity: the network state behind CrossConnectivity.Current and its
// change event, read from the device's network.

namespace Plugin.Connectivity.Abstractions
{
    using System;

    public delegate void ConnectivityChangedEventHandler(object sender, ConnectivityChangedEventArgs e);

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public bool IsConnected { get; set; }
    }

    /// <summary>
    /// Reports whether the device can reach the network.
    /// </summary>
    public interface IConnectivity
    {
        bool IsConnected { get; }

        event ConnectivityChangedEventHandler ConnectivityChanged;
    }
}

namespace Plugin.Connectivity
{
    using Plugin.Connectivity.Abstractions;

    /// <summary>
    /// Gives access to the app's connectivity source: the device's network.
    /// </summary>
    public static class CrossConnectivity
    {
        public static IConnectivity Current { get; set; } = new DeviceConnectivity();
    }

    /// <summary>
    /// Connected while the device's network is up; raises ConnectivityChanged when it changes.
    /// </summary>
    public class DeviceConnectivity : IConnectivity
    {
        public DeviceConnectivity()
        {
            Android.App.Device.NetworkChanged += (sender, e) =>
                ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs { IsConnected = IsConnected });
        }

        public event ConnectivityChangedEventHandler ConnectivityChanged;

        public bool IsConnected => Android.App.Device.NetworkUp;
    }
}
