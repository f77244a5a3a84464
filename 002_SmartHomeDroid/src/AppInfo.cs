using SmartHome.Interfaces;

namespace SmartHome.Droid
{
    /// <summary>
    /// The app's version, from the Android assembly.
    /// </summary>
    public class AppInfo : IAppInfo
    {
        public string AppVersion => typeof(AppInfo).Assembly.GetName().Version.ToString(3);
    }
}
