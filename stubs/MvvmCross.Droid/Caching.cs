// Stand-in for MvvmCross's caching fragment activity (MvvmCross.Droid.Support.V7.AppCompat) and
// its fragment pager adapter (MvvmCross.Droid.Support.V4): each page is a fragment whose view model
// is loaded from the page's parameters, as a navigation request would load it.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Support.V4.App;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace MvvmCross.Droid.Support.V7.AppCompat
{
    /// <summary>An AppCompat activity that hosts fragments (the pages of its pagers).</summary>
    public abstract partial class MvxCachingFragmentCompatActivity<TViewModel> : MvxAppCompatActivity<TViewModel>
        where TViewModel : class, IMvxViewModel
    {
    }
}

namespace MvvmCross.Droid.Support.V4
{
    public partial class MvxCachingFragmentStatePagerAdapter : FragmentStatePagerAdapter
    {
        private readonly List<FragmentInfo> _fragments;

        public MvxCachingFragmentStatePagerAdapter(Context context, FragmentManager fragmentManager, List<FragmentInfo> fragments)
            : base(fragmentManager)
        {
            _fragments = fragments;
        }

        public override int Count => _fragments.Count;

        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position) => new Java.Lang.String(_fragments[position].Title);

        /// <summary>The page's fragment with its view model, built from the page's parameters.</summary>
        public override Fragment GetItem(int position)
        {
            var info = _fragments[position];
            // Each call builds a new fragment through its parameterless constructor, and Tag is
            // never read. This differs from the MvvmCross adapter, which looks fragments up by tag
            // in the fragment manager and reuses them.
            var fragment = (Fragment)Activator.CreateInstance(info.FragmentType);
            if (fragment is IMvxFragmentView view)
            {
                var parameters = info.ParameterValuesObject as IDictionary<string, string>
                                 ?? info.ParameterValuesObject?.GetType().GetProperties()
                                     .ToDictionary(p => p.Name, p => p.GetValue(info.ParameterValuesObject)?.ToString());
                var request = new MvxViewModelRequest(info.ViewModelType, new MvxBundle(parameters), null, null);
                view.ViewModel = Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(request);
            }
            return fragment;
        }

        public partial class FragmentInfo
        {
            public FragmentInfo(string title, Type fragmentType, Type viewModelType, object parameterValuesObject = null)
                : this(title, title, fragmentType, viewModelType, parameterValuesObject)
            {
            }

            public FragmentInfo(string title, string tag, Type fragmentType, Type viewModelType, object parameterValuesObject = null)
            {
                Title = title;
                Tag = tag;
                FragmentType = fragmentType;
                ViewModelType = viewModelType;
                ParameterValuesObject = parameterValuesObject;
            }

            public string Title { get; set; }
            public string Tag { get; }
            public Type FragmentType { get; }
            public Type ViewModelType { get; }
            public object ParameterValuesObject { get; }
        }
    }
}
