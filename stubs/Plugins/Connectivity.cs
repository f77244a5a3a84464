// Stand-in for Plugin.Connectivity: the network state behind CrossConnectivity.Current and its
// change event. The default implementation's state is set from outside (by the platform or a test).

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
    using System;

    using Plugin.Connectivity.Abstractions;

    /// <summary>
    /// Gives access to the app's connectivity source.
    /// </summary>
    public static class CrossConnectivity
    {
        private static IConnectivity _current = new SettableConnectivity();

        public static IConnectivity Current
        {
            get { return _current; }
            set { _current = value ?? throw new ArgumentNullException(nameof(value)); }
        }
    }

    /// <summary>
    /// Connectivity whose state is set from outside; connected at first. Setting a different value
    /// raises ConnectivityChanged on the setting thread.
    /// </summary>
    public class SettableConnectivity : IConnectivity
    {
        private readonly object _gate = new object();
        private bool _isConnected = true;

        public event ConnectivityChangedEventHandler ConnectivityChanged;

        public bool IsConnected
        {
            get
            {
                lock (_gate)
                {
                    return _isConnected;
                }
            }
            set
            {
                lock (_gate)
                {
                    if (_isConnected == value)
                    {
                        return;
                    }
                    _isConnected = value;
                }

                ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs { IsConnected = value });
            }
        }
    }
}
