/*
 * Device selection screen with a RecyclerView list that animates its items sliding up. OnCreate
 * sets a localized title and configures the list before it starts loading the view model.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views.Animations;
using RecyclerViewAnimators.Animators;
using SmartHome.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat;
using Acr.UserDialogs;
using Android.Content;
using MvvmCross.Platform;
using SmartHome.Services;

namespace SmartHome.Droid.Views
{
    [Activity(Label = "Selecteer apparaat")]
    public class ModemClientSelectionView : BaseView<ModemClientSelectionViewModel>
    {
        protected override int GetLayoutId()
        {
            return Resource.Layout.page_modemclients;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Title = App.LocalizationProvider.GetText("", "ModemClientSelectionViewModel", "Title");
            OverridePendingTransition(Resource.Animation.abc_slide_in_bottom, Resource.Animation.abc_slide_out_bottom);

            var list = FindViewById<RecyclerView>(Resource.Id.frameLayoutModemClientSelection);
            // Items slide up along a decelerating curve. HasFixedSize tells the list that item
            // changes do not alter its size, and up to 20 off-screen item views are kept ready for
            // reuse.
            list.SetItemAnimator(new SlideInUpAnimator(new DecelerateInterpolator()));
            list.HasFixedSize = true;
            list.SetItemViewCacheSize(20);

            ViewModel.Load();
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Pause reuses the same animation pair that OnCreate applies.
            OverridePendingTransition(Resource.Animation.abc_slide_in_bottom, Resource.Animation.abc_slide_out_bottom);
        }
    }
}
