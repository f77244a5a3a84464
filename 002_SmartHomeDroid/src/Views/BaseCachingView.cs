/*
 * Gives caching-fragment activities bound to a BaseViewModel subtype a shared lifecycle. OnCreate
 * inflates the layout named by GetLayoutId and sets up a support action bar if the layout has one.
 * It then resolves the messenger and connectivity service from the MvvmCross container and
 * subscribes on the main thread to close, service-error and clear-error messages. OnResume and
 * OnPause pair connectivity monitoring with the view model's OnNavigatedTo/OnNavigatedFrom calls,
 * and OnDestroy releases the three subscriptions, so subclasses overriding these must still call
 * the base methods.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;
using SmartHome.Messages;
using SmartHome.Services.Interface;
using SmartHome.ViewModels;

namespace SmartHome.Droid.Views
{
    [Activity]
    public abstract class BaseCachingView<TViewModel> : MvxCachingFragmentCompatActivity<TViewModel>, IMvxBindingContextOwner where TViewModel : BaseViewModel
    {
        /// <summary>
        /// Set in OnCreate; subclasses use it for their own subscriptions, so it is null until
        /// base.OnCreate has run.
        /// </summary>
        protected IMvxMessenger ViewMessenger;
        protected IConnectivityService _connectivityService;
        /// <summary>
        /// Held in fields for the view's lifetime and handed back to Unsubscribe in OnDestroy.
        /// </summary>
        protected MvxSubscriptionToken CloseViewMessageToken;
        protected MvxSubscriptionToken ServiceErrorMessageToken;
        protected MvxSubscriptionToken ClearErrorMessageToken;

        public new TViewModel ViewModel
        {
            get { return base.ViewModel; }
            set { base.ViewModel = value; }
        }

        /// <summary>
        /// Set to true in OnCreate; a subclass that clears it afterwards stops OnResume and OnPause
        /// from starting or stopping connectivity monitoring.
        /// </summary>
        public bool HandleConnectivity { get; set; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // -1 is what the default GetLayoutId returns; then no content view is set here and the
            // toolbar lookup below finds nothing.
            var layoutId = GetLayoutId();
            if (layoutId != -1)
                SetContentView(layoutId);

            // Only a layout with a Toolbar of id actionbar gets a support action bar;
            // IsHomeEnabled decides the up arrow, which OnOptionsItemSelected turns into a back
            // press.
            var toolbar = FindViewById<Toolbar>(Resource.Id.actionbar);
            if (toolbar != null)
            {
                SetSupportActionBar(toolbar);

                if (IsHomeEnabled())
                {
                    SupportActionBar.SetHomeButtonEnabled(true);
                    SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                }
            }

            // connectivity and errors
            HandleConnectivity = true;
            ViewMessenger = Mvx.Resolve<IMvxMessenger>();
            _connectivityService = Mvx.Resolve<IConnectivityService>();

            // The close message is generic over TViewModel, so only close requests typed for this
            // view's view model reach OnCloseRequested.
            CloseViewMessageToken = ViewMessenger.SubscribeOnMainThread<CloseViewModelMessage<TViewModel>>(OnCloseRequested);
            ServiceErrorMessageToken = ViewMessenger.SubscribeOnMainThread<ServiceErrorMessage>(OnServiceError);
            ClearErrorMessageToken = ViewMessenger.SubscribeOnMainThread<ClearErrorMessage>(OnClearError);
        }

        protected virtual int GetLayoutId()
        {
            return -1;
        }

        protected virtual bool IsHomeEnabled()
        {
            return true;
        }

        protected override void OnResume()
        {
            // connectivity
            if (!_connectivityService.IsMonitoring && HandleConnectivity)
            {
                // The IsMonitoring check keeps StartMonitor from being called on a service that is
                // already monitoring.
                _connectivityService.StartMonitor();
            }
            // view model state
            ViewModel.OnNavigatedTo();
            base.OnResume();
        }

        protected override void OnPause()
        {
            // connectivity
            if (_connectivityService.IsMonitoring && HandleConnectivity)
            {
                _connectivityService.StopMonitor();
            }
            // view model state
            ViewModel.OnNavigatedFrom();
            base.OnPause();
        }

        protected override void OnDestroy()
        {
            // Remove error messages subscriptions

            ViewMessenger.Unsubscribe<ClearErrorMessage>(ClearErrorMessageToken);
            ViewMessenger.Unsubscribe<ServiceErrorMessage>(ServiceErrorMessageToken);
            ViewMessenger.Unsubscribe<CloseViewModelMessage<TViewModel>>(CloseViewMessageToken);

            base.OnDestroy();
        }

        #region MenuItem handler

        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            // actionbar's home button overriding the back action, to return to previous activity
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                this.OnBackPressed();
                return true;
            }

            // regular cases
            return base.OnOptionsItemSelected(item);

        }

        #endregion //#region MenuItem handler

        #region Message events handler

        private void OnCloseRequested(CloseViewModelMessage<TViewModel> message)
        {
            // Finishing lets Android run OnPause and OnDestroy, which stop monitoring and drop the
            // subscriptions.
            Finish();
        }

        private void OnClearError(ClearErrorMessage message)
        {
            // Both error handlers pass the activity's root content view, whatever layout the
            // subclass inflated.
            Helper.MessageHelper.OnClearError(FindViewById(Android.Resource.Id.Content));
        }

        private void OnServiceError(ServiceErrorMessage message)
        {
            Helper.MessageHelper.OnServiceError(message, FindViewById(Android.Resource.Id.Content));
        }

        #endregion //#region Message events handler
    }
}
