// Stand-in for the support library's fragments (Android.Support.V4.App): a fragment shows the
// view it creates inside a container of its activity and follows the activity's lifecycle.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public partial class Fragment : Java.Lang.Object
    {
        public Fragment()
        {
        }

        public Fragment(IntPtr javaReference, Runtime.JniHandleOwnership transfer)
        {
        }

        public FragmentActivity Activity { get; private set; }
        public Context Context => Activity;
        public View View { get; private set; }
        public Bundle Arguments { get; set; }
        internal ViewGroup Container { get; private set; }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
        }

        /// <summary>Creates the fragment's view inside the container.</summary>
        internal void Attach(FragmentActivity activity, ViewGroup container)
        {
            Activity = activity;
            Container = container;
            OnCreate(null);
            View = OnCreateView(LayoutInflater.From(activity), container, null);
            if (View != null)
                container.AddView(View);
        }

        internal void Detach()
        {
            // Pauses the fragment even if it was never resumed; Android pauses only fragments that
            // are resumed.
            OnPause();
            OnDestroy();
            if (View != null)
                Container.RemoveView(View);
        }
    }

    public partial class DialogFragment : Fragment
    {
        public DialogFragment()
        {
        }

        public DialogFragment(IntPtr javaReference, Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public partial class FragmentManager : Java.Lang.Object
    {
        private readonly FragmentActivity _activity;
        internal readonly List<Fragment> Fragments = new List<Fragment>();

        internal FragmentManager(FragmentActivity activity)
        {
            _activity = activity;
        }

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        /// <summary>Puts the fragment in the container, in place of the fragments shown there.</summary>
        internal void Replace(int containerViewId, Fragment fragment)
        {
            var container = _activity.FindViewById<ViewGroup>(containerViewId);
            foreach (var old in Fragments.Where(f => f.Container == container).ToList())
            {
                old.Detach();
                Fragments.Remove(old);
            }
            Fragments.Add(fragment);
            fragment.Attach(_activity, container);
            if (_activity.IsResumed)
                fragment.OnResume();
        }
    }

    public partial class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager _manager;
        private readonly List<Action> _operations = new List<Action>();

        internal FragmentTransaction(FragmentManager manager)
        {
            _manager = manager;
        }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment)
        {
            _operations.Add(() => _manager.Replace(containerViewId, fragment));
            return this;
        }

        public int Commit()
        {
            Android.App.Device.OnUiThread(() => _operations.ForEach(operation => operation()));
            // Always 0 here; Android returns the back stack entry's id, or a negative number when
            // the transaction was not added to the back stack.
            return 0;
        }
    }

    public partial class FragmentActivity
    {
        private FragmentManager _fragments;

        public FragmentManager SupportFragmentManager => _fragments ?? (_fragments = new FragmentManager(this));

        internal override void PerformResume()
        {
            base.PerformResume();
            _fragments?.Fragments.ForEach(f => f.OnResume());
        }

        internal override void PerformPause()
        {
            if (IsResumed)
                _fragments?.Fragments.ForEach(f => f.OnPause());
            base.PerformPause();
        }
    }
}
