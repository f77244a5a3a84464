/*
 * Lists modem advice categories and expands or collapses a detail section inside a row when it is
 * tapped. The click handler reads ShowDetail from the row's bound ModemAdviceCategoryViewModel to
 * choose the direction. To expand, it measures the detail layout's natural height, and
 * SlideAnimator animates the height between zero and that value. OnCreate and OnPause set slide
 * transitions for entering and leaving.
 */
using System;
using Android.Animation;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Droid.Views;
using SmartHome.Droid.Controls;
using SmartHome.ViewModels;

namespace SmartHome.Droid.Views
{
    [Activity(Label = "Modem adviezen",
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class ModemAdvicesView : BaseView<ModemAdvicesViewModel>
    {
        ExtendedMvxListView _advicesListView;
        protected override int GetLayoutId()
        {
            return Resource.Layout.ModemAdvicesView;
        }

        protected override void OnCreate(Bundle bundle)
        {
            OverridePendingTransition(Resource.Animation.side_slide_in_from_right_activity, Resource.Animation.side_slide_out_to_left_activity);
            base.OnCreate(bundle);
            _advicesListView = FindViewById<ExtendedMvxListView>(Resource.Id.advicesListView);
            // On ItemClick for every view in list clicked.                                                       
            if (_advicesListView != null)
            {
                _advicesListView.ItemClick += ModemAdvice_ItemClick;
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

        }

        protected override void OnPause()
        {
            base.OnPause();
            this.OverridePendingTransition(Resource.Animation.side_slide_in_from_left_activity, Resource.Animation.side_slide_out_to_right_activity);
        }

        void ModemAdvice_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {

            var itemView = (MvxListItemView)e.View;
            var detailLayout = itemView.FindViewById<LinearLayout>(Resource.Id.modemAdviceDetailLayout);
            var contentLayout = itemView.FindViewById<LinearLayout>(Resource.Id.modemAdviceContentLayout);
            // ShowDetail is the state to show: true expands, false collapses; this handler reads
            // it but does not change it.
            if (((ModemAdviceCategoryViewModel)itemView.DataContext).ShowDetail)
            {
                // Made visible first so the layout can be measured and then grown from 0.
                detailLayout.Visibility = ViewStates.Visible;

                // Measured at the content layout's width with unlimited height to find the full
                // detail height, e.g. 240 px, which the animator grows to from 0.
                var widthSpec = View.MeasureSpec.MakeMeasureSpec(contentLayout.Width, MeasureSpecMode.Exactly);
                var heightSpec = View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
                detailLayout.Measure(widthSpec, heightSpec);

                var slideAnimator = SlideAnimator(detailLayout, 0, detailLayout.MeasuredHeight);
                slideAnimator.Start();
            }
            else
            {
                // Starts from the current laid-out height, so a row that is partly open collapses
                // from where it is.
                int currentHeight = detailLayout.Height;

                var slideAnimator = SlideAnimator(detailLayout, currentHeight, 0);
                slideAnimator.Start();
                slideAnimator.AnimationEnd += (object animationSender, EventArgs arg) =>
                {
                    // Hidden only when the animation ends, so the shrinking height stays visible
                    // while it runs.
                    detailLayout.Visibility = ViewStates.Gone;
                };
            }
        }

        /// <summary>
        /// Returns an animator that is not yet started and writes each int frame into the layout's
        /// height; reassigning LayoutParameters makes the view lay out again so each frame shows.
        /// </summary>
        private ValueAnimator SlideAnimator(LinearLayout linearLayout, int start, int end)
        {
            ValueAnimator animator = ValueAnimator.OfInt(start, end);

            animator.Update += (object sender, ValueAnimator.AnimatorUpdateEventArgs e) =>
            {
                int value = (int)animator.AnimatedValue;
                ViewGroup.LayoutParams layoutParams = linearLayout.LayoutParameters;
                layoutParams.Height = value;
                linearLayout.LayoutParameters = layoutParams;
            };
            return animator;
        }
    }
}
