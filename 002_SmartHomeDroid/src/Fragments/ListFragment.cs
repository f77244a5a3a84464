using MvvmCross.Core.ViewModels;

namespace SmartHome.Droid.Fragments
{
    /// <summary>A list screen of the other app; it has no title of its own.</summary>
    public abstract class ListFragment<T> : BaseMyFragment<T> where T : class, IMvxViewModel
    {
        protected override string ActionBarTitle => string.Empty;
    }
}
