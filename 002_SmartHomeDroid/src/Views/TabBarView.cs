/*
 * Builds the start screen with one tab for each navigation request the view model exposes. It
 * switches tabs whenever some other part of the app publishes a RequestTabbarNavigationMessage.
 */
using Android.App;
using Android.OS;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using SmartHome.Messages;
using SmartHome.ViewModels;

namespace SmartHome.Droid.Views
{
    /// <summary>
    /// The start screen: one tab per section that TabBarViewModel offers.
    /// </summary>
    [Activity(Label = "SmartHome")]
    public class TabBarView : MvxTabActivity<TabBarViewModel>
    {
        private MvxSubscriptionToken _navigationToken;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Each tag is the property's name. The message handler picks a tab by the text of
            // TabbarItemToNavigate, so that value must spell one of these tags, e.g. Account.
            AddTab(nameof(ViewModel.Home), ViewModel.Home);
            AddTab(nameof(ViewModel.Activities), ViewModel.Activities);
            AddTab(nameof(ViewModel.Usage), ViewModel.Usage);
            AddTab(nameof(ViewModel.Devices), ViewModel.Devices);
            AddTab(nameof(ViewModel.Version), ViewModel.Version);
            AddTab(nameof(ViewModel.Settings), ViewModel.Settings);
            AddTab(nameof(ViewModel.Account), ViewModel.Account);
            AddTab(nameof(ViewModel.More), ViewModel.More);

            // Banners and locked widgets ask for a tab, e.g. Account to sign in.
            _navigationToken = Mvx.Resolve<IMvxMessenger>().SubscribeOnMainThread<RequestTabbarNavigationMessage>(
                message => TabHost.SetCurrentTabByTag(message.TabbarItemToNavigate.ToString()));
        }

        private void AddTab(string tag, MvxViewModelRequest request)
        {
            // The tag is also the key for the tab's localized caption. CreateIntentFor turns the
            // view-model request into the tab's content.
            TabHost.AddTab(TabHost.NewTabSpec(tag)
                .SetIndicator(App.LocalizationProvider.GetText("", nameof(TabBarViewModel), tag))
                .SetContent(CreateIntentFor(request)));
        }

        protected override void OnDestroy()
        {
            // Ends the subscription made in OnCreate, so the handler no longer reaches this
            // activity's TabHost once the activity is gone.
            Mvx.Resolve<IMvxMessenger>().Unsubscribe<RequestTabbarNavigationMessage>(_navigationToken);
            base.OnDestroy();
        }
    }
}
