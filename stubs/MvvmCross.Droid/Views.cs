// Stand-in for MvvmCross's Android views: activities that load their view model from the request
// they were started with and bind the layouts they inflate, the tab activity, the splash screen.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Platform;
using MvvmCross.Platform;

namespace MvvmCross.Droid.Views
{
    public interface IMvxAndroidView : IMvxBindingContextOwner
    {
        IMvxViewModel ViewModel { get; set; }
    }

    /// <summary>Finds the view of a view model and carries requests to the activities they start.</summary>
    public static partial class MvxViews
    {
        private const string RequestKey = "MvxLaunchData";
        private static readonly Dictionary<string, MvxViewModelRequest> Requests = new Dictionary<string, MvxViewModelRequest>();
        private static readonly Type[] GenericViews =
        {
            typeof(MvxActivity<>), typeof(MvxTabActivity<>), typeof(Support.V7.AppCompat.MvxAppCompatActivity<>)
        };

        /// <summary>The view-model type of a view: the type argument of its generic MvvmCross base.</summary>
        public static Type ViewModelTypeOf(Type viewType)
        {
            for (var type = viewType; type != null; type = type.BaseType)
                if (type.IsGenericType && GenericViews.Contains(type.GetGenericTypeDefinition()))
                    return type.GetGenericArguments()[0];
            return null;
        }

        /// <summary>The intent that starts the request's view; null (and an error on the device) when there is none.</summary>
        public static Intent CreateIntentFor(Context context, MvxViewModelRequest request)
        {
            var view = Device.App.GetTypes().FirstOrDefault(t => !t.IsAbstract && ViewModelTypeOf(t) == request.ViewModelType);
            // MvvmCross throws when no view matches the view-model type, but this stub records an
            // error and returns null, so callers get a null intent.
            if (view == null)
            {
                lock (Device.Errors)
                    Device.Errors.Add("No view for " + request.ViewModelType.Name);
                return null;
            }
            // MvvmCross writes the serialized request itself into the MvxLaunchData extra, but
            // this stub keeps the request in a static dictionary under a new GUID and puts only
            // that key in the intent. The request therefore exists only in this process, and it is
            // removed once an activity loads it.
            var key = Guid.NewGuid().ToString();
            lock (Requests)
                Requests[key] = request;
            return new Intent(context, view).PutExtra(RequestKey, key);
        }

        /// <summary>Loads the view model of the request the activity was started with (or a plain one).</summary>
        internal static IMvxViewModel LoadViewModel(Activity activity)
        {
            MvxViewModelRequest request;
            lock (Requests)
            {
                var key = activity.Intent?.GetStringExtra(RequestKey);
                if (key == null || !Requests.TryGetValue(key, out request))
                    request = new MvxViewModelRequest(ViewModelTypeOf(activity.GetType()), null, null, null);
                else
                    Requests.Remove(key);
            }
            return Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(request);
        }
    }

    /// <summary>What every MvvmCross activity does: keep the view model as binding context.</summary>
    internal sealed class MvxActivityState
    {
        private readonly Activity _activity;
        private readonly Action _onViewModelSet;
        private IMvxViewModel _viewModel;

        public MvxActivityState(Activity activity, Action onViewModelSet)
        {
            _activity = activity;
            _onViewModelSet = onViewModelSet;
        }

        public IMvxBindingContext BindingContext { get; set; } = new MvxBindingContext();

        public IMvxViewModel ViewModel
        {
            get { return _viewModel; }
            set
            {
                _viewModel = value;
                BindingContext.DataContext = value;
                _onViewModelSet();
            }
        }

        public void Load() => ViewModel = MvxViews.LoadViewModel(_activity);

        public View Inflate(int layoutResId) => MvxAndroidBindingContextHelpers.Inflate(_activity, layoutResId, BindingContext);
    }

    public abstract partial class MvxActivity : Activity, IMvxAndroidView
    {
        private readonly MvxActivityState _state;

        protected MvxActivity()
        {
            _state = new MvxActivityState(this, OnViewModelSet);
        }

        public IMvxBindingContext BindingContext
        {
            get { return _state.BindingContext; }
            set { _state.BindingContext = value; }
        }

        public IMvxViewModel ViewModel
        {
            get { return _state.ViewModel; }
            set { _state.ViewModel = value; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            if (MvxViews.ViewModelTypeOf(GetType()) != null)
                _state.Load();
        }

        public override void SetContentView(int layoutResID) => SetContentView(_state.Inflate(layoutResID));

        protected virtual void OnViewModelSet()
        {
        }
    }

    public abstract partial class MvxActivity<TViewModel> : MvxActivity where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get { return (TViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }
    }

    /// <summary>
    /// Shows its layout; once its OnCreate is done (as MvvmCross runs the setup in the background),
    /// runs the setup and starts the app's first screen.
    /// </summary>
    public abstract partial class MvxSplashScreenActivity : MvxActivity
    {
        private readonly int _resourceId;

        protected MvxSplashScreenActivity(int resourceId)
        {
            _resourceId = resourceId;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(_resourceId);
            Device.Post(() =>
            {
                MvxAndroidSetupSingleton.EnsureInitialized(Application.Context);
                TriggerFirstNavigate();
            });
        }

        protected virtual void TriggerFirstNavigate() => Mvx.Resolve<IMvxAppStart>().Start();
    }

    public abstract partial class MvxTabActivity<TViewModel> : TabActivity, IMvxAndroidView where TViewModel : class, IMvxViewModel
    {
        private readonly MvxActivityState _state;

        protected MvxTabActivity()
        {
            _state = new MvxActivityState(this, OnViewModelSet);
        }

        public IMvxBindingContext BindingContext
        {
            get { return _state.BindingContext; }
            set { _state.BindingContext = value; }
        }

        IMvxViewModel IMvxAndroidView.ViewModel
        {
            get { return _state.ViewModel; }
            set { _state.ViewModel = value; }
        }

        public TViewModel ViewModel
        {
            get { return (TViewModel)_state.ViewModel; }
            set { _state.ViewModel = value; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            _state.Load();
        }

        /// <summary>The intent that shows the request's view inside a tab.</summary>
        protected Intent CreateIntentFor(MvxViewModelRequest request) => MvxViews.CreateIntentFor(this, request);

        protected virtual void OnViewModelSet()
        {
        }
    }
}

namespace MvvmCross.Droid.Support.V7.AppCompat
{
    public abstract partial class MvxAppCompatActivity : AppCompatActivity, Views.IMvxAndroidView
    {
        private readonly Views.MvxActivityState _state;

        protected MvxAppCompatActivity()
        {
            _state = new Views.MvxActivityState(this, OnViewModelSet);
        }

        public IMvxBindingContext BindingContext
        {
            get { return _state.BindingContext; }
            set { _state.BindingContext = value; }
        }

        public IMvxViewModel ViewModel
        {
            get { return _state.ViewModel; }
            set { _state.ViewModel = value; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            _state.Load();
        }

        public override void SetContentView(int layoutResID) => SetContentView(_state.Inflate(layoutResID));

        protected virtual void OnViewModelSet()
        {
        }
    }

    public abstract partial class MvxAppCompatActivity<TViewModel> : MvxAppCompatActivity where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get { return (TViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }
    }
}
