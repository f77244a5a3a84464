/*
 * Base activity for the app's screens that ties a view model's lifecycle to the activity's.
 * OnCreate sets the layout and toolbar, resolves the messenger and connectivity service,
 * subscribes to close and error messages and builds a loading dialog. OnResume and OnPause pair
 * up: they hook and unhook IsBusyChanged, start and stop connectivity monitoring, and call the
 * view model's OnNavigatedTo and OnNavigatedFrom. OnDestroy unsubscribes the messages and
 * dismisses and disposes the dialog.
 */
using Android.App;
using Android.OS;
using MvvmCross.Platform;
using MvvmCross.Droid.Support.V7.AppCompat;
using SmartHome.Services.Interface;
using Android.Support.V4.App;
using SmartHome.Messages;
using MvvmCross.Plugins.Messenger;
using SmartHome.Events;
using SmartHome.Droid.Helper;
using SmartHome.ViewModels;
using Android.Content.Res;

namespace SmartHome.Droid.Views
{
    [Activity]
    public abstract class BaseView<TViewModel> : MvxAppCompatActivity<TViewModel> where TViewModel : BaseViewModel
    {
        protected IMvxMessenger ViewMessenger;
        protected IConnectivityService _connectivityService;
        protected MvxSubscriptionToken CloseViewMessageToken;
        protected MvxSubscriptionToken ServiceErrorMessageToken;
        protected MvxSubscriptionToken ClearErrorMessageToken;

        /// <summary>
        /// Loading dialog that is shown and hidden by OnIsBusyChanged while the view model is busy.
        /// </summary>
        protected Android.App.ProgressDialog progress;

        public new TViewModel ViewModel
        {
            get { return base.ViewModel; }
            set { base.ViewModel = value; }
        }

        /// <summary>
        /// Set to true in OnCreate, so a subclass must change it after calling base.OnCreate for
        /// the change to last.
        /// </summary>
        public bool HandleConnectivity { get; set; }

        protected virtual int GetLayoutId()
        {
            // -1 means no layout, so OnCreate skips SetContentView and the subclass sets its
            // content itself.
            return -1;
        }

        protected virtual bool IsHomeEnabled()
        {
            return true;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var layoutId = GetLayoutId();
            if (layoutId != -1)
            {
                SetContentView(layoutId);
            }

			// The toolbar is optional; a layout without one keeps the default action bar and gets
			// no up button.
			var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
			if (toolbar != null)
			{
                SetSupportActionBar(toolbar);
				if (IsHomeEnabled())
				{
					SupportActionBar.SetHomeButtonEnabled(true);
                    SupportActionBar.SetDisplayHomeAsUpEnabled(true);
				}
			}            

            HandleConnectivity = true;

            ViewMessenger = Mvx.Resolve<IMvxMessenger>();
            _connectivityService = Mvx.Resolve<IConnectivityService>();

            // SubscribeOnMainThread runs the handlers on the UI thread, which the view calls in
            // them need; the tokens are kept so OnDestroy can unsubscribe.
            CloseViewMessageToken = ViewMessenger.SubscribeOnMainThread <CloseViewModelMessage<TViewModel>>(OnCloseRequested);
            ServiceErrorMessageToken = ViewMessenger.SubscribeOnMainThread<ServiceErrorMessage>(OnServiceError);
            ClearErrorMessageToken = ViewMessenger.SubscribeOnMainThread<ClearErrorMessage>(OnClearError);

            progress = new ProgressDialog(this);
            progress.SetCancelable(false);
            // Default dialog text; a non-empty BusyMessage replaces it and stays until another
            // replaces it.
            progress.SetMessage(App.LocalizationProvider.GetText("", "General", "Loading"));

        }

        protected override void OnResume()
        {
            // Subscribed on resume and removed on pause, so busy changes only reach a visible
            // view.
            ViewModel.IsBusyChanged += OnIsBusyChanged;

            // The IsMonitoring check keeps a view from starting monitoring that is already
            // running.
            if (!_connectivityService.IsMonitoring && HandleConnectivity)
            {
                _connectivityService.StartMonitor();
            }

            ViewModel.OnNavigatedTo();

			base.OnResume();                                               
        }

        protected override void OnPause()
        {
            if (_connectivityService.IsMonitoring && HandleConnectivity)
            {
                _connectivityService.StopMonitor();
            }

            // Called before the busy handler is removed, so a busy change raised during navigation
            // away still updates the dialog.
            ViewModel.OnNavigatedFrom();

            ViewModel.IsBusyChanged -= OnIsBusyChanged;
            base.OnPause();
        }

        protected override void OnDestroy()
        {
            ViewMessenger.Unsubscribe<ClearErrorMessage>(ClearErrorMessageToken);
            ViewMessenger.Unsubscribe<ServiceErrorMessage>(ServiceErrorMessageToken);
            ViewMessenger.Unsubscribe <CloseViewModelMessage<TViewModel>>(CloseViewMessageToken);
            
            // The busy handler is gone since OnPause, so a dialog still showing is dismissed here.
            if (progress?.IsShowing == true)
            {
                progress.Dismiss();
            }
            progress?.Dispose();

            base.OnDestroy();
        }



        #region ViewModel/Binding

        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            // The toolbar's up button acts like the back button.
            if(item.ItemId == Android.Resource.Id.Home)
            {
                OnBackPressed();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        protected virtual void OnIsBusyChanged(object sender, BusyChangedEventArgs e)
        {
            // The event can come from any thread, so the dialog is shown or hidden on the UI
            // thread.
            this.RunOnUiThread(() =>
            {
                // The dialog appears only when the view model is busy and the event asks for
                // visible progress; in every other case a showing dialog is dismissed.
                if (ViewModel.IsBusy && e.ShowVisualProgress)
                {
                    if (!string.IsNullOrEmpty(e.BusyMessage))
                    {
                        progress.SetMessage(e.BusyMessage);
                    }
                    progress.Show();
                }
                else
                {
                    try
                    {
                        if (progress.IsShowing)
                        {
                            progress.Dismiss();
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }
            });           
        }

        
        private void OnCloseRequested(CloseViewModelMessage<TViewModel> message)
        {
            // Only close messages typed to this view's view model type reach here, because of the
            // generic subscription.
            this.Finish();
        }
        #endregion


        #region Message Handling
        private void OnClearError(ClearErrorMessage message)
        {
            // Error banners are handled against the activity's content root view.
            MessageHelper.OnClearError(FindViewById(Android.Resource.Id.Content));
        }

        private void OnServiceError(ServiceErrorMessage message)
        {
            MessageHelper.OnServiceError(message, FindViewById(Android.Resource.Id.Content));
        }

        #endregion
    }
}
