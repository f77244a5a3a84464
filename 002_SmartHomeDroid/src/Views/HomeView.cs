/*
 * Home screen activity. After the base setup it fades in the CO2 annotation, gives the CO2 and
 * moisture text switchers slide animations, and forwards taps on the tips area to the current
 * tip's action. It also inflates an options menu whose settings item runs the view model's
 * settings command. CustomViewFactory supplies the white, centred text views that the CO2 switcher
 * swaps between.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using SmartHome.Common;
using SmartHome.ViewModels;
using System;
using Android.Content;
using Android.OS;
using Android.Graphics;
using MvvmCross.Binding.BindingContext;
using Android.Views.Animations;

namespace SmartHome.Droid.Views
{
    [Activity]
    public class HomeView : BaseView<HomeViewModel>
    {
        protected override int GetLayoutId()
        {
            return Resource.Layout.view_home;
        }

        protected override bool IsHomeEnabled()
        {
            return false;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            HandleConnectivity = false;

            // Unlike the switchers and the tips container below, this view is used without a null
            // check, so the layout must contain it.
            FindViewById<TextView>(Resource.Id.Co2Annotation).StartAnimation(AnimationUtils.LoadAnimation(this, Resource.Animation.fade));

            TextSwitcher Co2Swither = FindViewById<TextSwitcher>(Resource.Id.CO2Switcher);

            if (Co2Swither != null)
            {
                Co2Swither.SetInAnimation(this, Resource.Animation.slide_in_right);
                Co2Swither.SetOutAnimation(this, Resource.Animation.slide_out_left);
                // Only the CO2 switcher gets a factory here. A TextSwitcher needs child text views
                // before text is set, so the moisture switcher's children must come from its
                // layout.
                Co2Swither.SetFactory(new CustomViewFactory());
            }

            TextSwitcher MoistureSwitcher = FindViewById<TextSwitcher>(Resource.Id.MoistureSwitcher);

            if (MoistureSwitcher != null)
            {
                MoistureSwitcher.SetInAnimation(this, Resource.Animation.slide_in_right);
                MoistureSwitcher.SetOutAnimation(this, Resource.Animation.slide_out_left);
            }

            LinearLayout TipsContainer = FindViewById<LinearLayout>(Resource.Id.TipsContainer);

            if (TipsContainer != null)
            {
                TipsContainer.Click += new EventHandler((object sender, EventArgs args) =>
                {
                    // Each null-conditional step makes a tap with no tips model, no current tip or
                    // no action do nothing.
                    ViewModel.TipsViewModel?.CurrentItem?.Action?.Execute();
                });
            }

        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.devices_menu, menu);
            return base.OnPrepareOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menu_settings:
                    // Returning true marks the item as handled, so the base handler is not run for
                    // settings.
                    ViewModel.SettingsCommand.Execute();
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }
    }

    /// <summary>
    /// Creates the views a ViewSwitcher alternates between. Each call returns a new text view with
    /// 16sp white text centred in it.
    /// </summary>
    public class CustomViewFactory : Java.Lang.Object, ViewSwitcher.IViewFactory
    {
        public View MakeView()
        {
            // The application context is used because the factory keeps no reference to an
            // activity.
            TextView myText = new TextView(Android.App.Application.Context);
            myText.SetTextColor(Color.White);
            myText.SetTextSize(Android.Util.ComplexUnitType.Sp, 16);
            myText.Gravity = GravityFlags.Center;
            return myText;
        }
    }
}
