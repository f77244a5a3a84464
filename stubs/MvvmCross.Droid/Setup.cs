// Stand-in for MvvmCross's Android setup: it wires the view dispatcher and the view-model loader,
// runs the plugin bootstraps of the app's Setup assembly, creates and initializes the App, and
// lets the app's Setup register its platform services.
using System;
using System.Linq;
using Android.App;
using Android.Content;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Platform.Droid.Platform
{
    public interface IMvxAndroidCurrentTopActivity
    {
        Activity Activity { get; }
    }
}

namespace MvvmCross.Platform.Plugins
{
    public interface IMvxPluginLoader
    {
        void EnsureLoaded();
    }

    public interface IMvxBootstrapAction
    {
        void Run();
    }

    /// <summary>Loads a plugin when the setup runs the bootstraps of the app's assembly.</summary>
    public abstract partial class MvxPluginBootstrapAction<TPlugin> : IMvxBootstrapAction where TPlugin : IMvxPluginLoader, new()
    {
        public virtual void Run() => new TPlugin().EnsureLoaded();
    }
}

namespace MvvmCross.Droid.Platform
{
    public abstract partial class MvxAndroidSetup
    {
        protected MvxAndroidSetup(Context applicationContext)
        {
            ApplicationContext = applicationContext;
        }

        protected Context ApplicationContext { get; }

        protected abstract MvxApplication CreateApp();

        protected virtual void InitializeFirstChance()
        {
        }

        protected virtual void InitializeLastChance()
        {
        }

        public virtual void Initialize()
        {
            new MvxAndroidViewDispatcher();
            Mvx.RegisterSingleton<IMvxViewModelLoader>(new MvxViewModelLoader());
            Mvx.RegisterSingleton<IMvxAndroidCurrentTopActivity>(new CurrentTopActivity());
            InitializeFirstChance();
            foreach (var bootstrap in GetType().Assembly.GetTypes()
                         .Where(t => typeof(IMvxBootstrapAction).IsAssignableFrom(t) && !t.IsAbstract))
                ((IMvxBootstrapAction)Activator.CreateInstance(bootstrap)).Run();
            CreateApp().Initialize();
            InitializeLastChance();
        }

        private sealed class CurrentTopActivity : IMvxAndroidCurrentTopActivity
        {
            public Activity Activity => Device.Top;
        }
    }

    public static partial class MvxAndroidSetupSingleton
    {
        private static MvxAndroidSetup _setup;

        /// <summary>Once per process: builds the app's class named Setup and initializes it.</summary>
        public static void EnsureInitialized(Context context)
        {
            if (_setup != null)
                return;
            var type = Device.App.GetTypes().Single(t => t.Name == "Setup" && typeof(MvxAndroidSetup).IsAssignableFrom(t));
            _setup = (MvxAndroidSetup)Activator.CreateInstance(type, context);
            _setup.Initialize();
        }
    }
}

namespace MvvmCross.Droid.Support.V7.AppCompat
{
    public abstract partial class MvxAppCompatSetup : Platform.MvxAndroidSetup
    {
        protected MvxAppCompatSetup(Context applicationContext) : base(applicationContext)
        {
        }
    }
}

namespace MvvmCross.Droid.Views
{
    /// <summary>
    /// Runs main-thread work on the device's UI thread, shows a request by starting the activity
    /// whose view model type it names, and closes the activity of a view model.
    /// </summary>
    public partial class MvxAndroidViewDispatcher : MvxSingleton<IMvxMainThreadDispatcher>, IMvxViewDispatcher
    {
        public bool RequestMainThreadAction(Action action)
        {
            Device.OnUiThread(action);
            return true;
        }

        public bool ShowViewModel(MvxViewModelRequest request)
        {
            Device.OnUiThread(() =>
            {
                var context = (Context)Device.Top ?? Application.Context;
                var intent = MvxViews.CreateIntentFor(context, request);
                if (intent != null)
                    context.StartActivity(intent);
            });
            return true;
        }

        public bool ChangePresentation(MvxPresentationHint hint)
        {
            var close = hint as MvxClosePresentationHint;
            Device.OnUiThread(() => (Device.Activities.OfType<IMvxAndroidView>()
                .FirstOrDefault(view => view.ViewModel == close?.ViewModelToClose) as Activity)?.Finish());
            return close != null;
        }
    }
}
