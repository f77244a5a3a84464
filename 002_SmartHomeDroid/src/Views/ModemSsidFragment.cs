/*
 * Fragment that shows the clients of a modem SSID and expands or collapses a detail panel under a
 * client row when the row is tapped. OnCreateView links this view model to the host activity's
 * view model, and the resume, pause and destroy overrides forward the lifecycle to the view model.
 * The row animation changes the detail layout's height each frame from a ValueAnimator made by
 * SlideAnimator.
 */
using Android.Views;
using Android.OS;
using MvvmCross.Droid.Support.V4;
using Android.Runtime;
using MvvmCross.Binding.Droid.BindingContext;
using Android.Widget;
using Android.Graphics;
using Android.Views.Animations;
using Android.Animation;
using SmartHome.ViewModels;

namespace SmartHome.Droid.Views
{
	[Register("smarthome.droid.views.ModemSsidFragment")]
	public class ModemSsidFragment: MvxFragment<global::SmartHome.ViewModels.ModemSsidViewModel>
	{				
		Controls.ExtendedMvxListView _clientsListView;
		ModemSsidsView HostActivity;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);
			var view = this.BindingInflate(Resource.Layout.modemssid, null);

			// The host must be a ModemSsidsView; its view model becomes this view model's parent
			// below.
			HostActivity = (ModemSsidsView)Activity;
			_clientsListView = view.FindViewById<Controls.ExtendedMvxListView>(Resource.Id.listViewClients);

			ViewModel.ParentViewModel = HostActivity.ViewModel;

			// The click handler is only attached when the layout contains the client list.
			if (_clientsListView != null)
			{
				_clientsListView.ItemClick += ModemSsidFragment_ItemClick;

			}

			return view;
		}

		void ModemSsidFragment_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			var view = ((MvvmCross.Binding.Droid.Views.MvxListItemView)e.View);
			var mainLayout = view.FindViewById<LinearLayout>(Resource.Id.clientLayout);
			var detailLayout = view.FindViewById<LinearLayout>(Resource.Id.clientDetailLayout);

			// ShowDetail is read as the state to show now, so the view model is expected to have
			// toggled it by the time the click handler runs.
			if (((ModemSsidClientViewModel)view.DataContext).ShowDetail)
			{				
				detailLayout.Visibility = ViewStates.Visible;

				var widthSpec = View.MeasureSpec.MakeMeasureSpec(mainLayout.Width, MeasureSpecMode.Exactly);
				// An unspecified height with the row's exact width measures the panel's natural
				// height, e.g. 120 pixels, which the animation then grows to from 0.
				var heightSpec = View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
				detailLayout.Measure(widthSpec, heightSpec);

				SlideAnimator(detailLayout, 0, detailLayout.MeasuredHeight).Start();
			}
			else
			{
				// Collapses from the panel's current on-screen height, so a panel caught
				// mid-animation shrinks from where it is.
				int currentHeight = detailLayout.Height;

				var animator = SlideAnimator(detailLayout, currentHeight, 0);
				animator.Start();
				animator.AnimationEnd += (animationSender,arg) =>
				{
					// After reaching 0 the panel is set to Gone so it no longer takes part in
					// layout.
					detailLayout.Visibility = ViewStates.Gone;
				};				
			}
		}		

		public override void OnPause()
		{
			ViewModel.OnNavigatedFrom();

			base.OnPause();
		}

		public override void OnResume()
		{
			ViewModel.OnNavigatedTo();

			base.OnResume();
		}

		public override void OnDestroy()
		{
			// The view model is disposed with the fragment, so it is not used after this.
			ViewModel.Dispose();
			base.OnDestroy();		
		}

		/// <summary>
		/// Returns an unstarted animator; each update writes the animated integer into the layout's
		/// height and reassigns the layout parameters so the new height is laid out.
		/// </summary>
		ValueAnimator SlideAnimator(LinearLayout linearLayout, int start , int end)
		{
			var animator = ValueAnimator.OfInt(start, end);

			animator.Update += (object sender, ValueAnimator.AnimatorUpdateEventArgs e) =>
			{
			   var value = (int)animator.AnimatedValue;
			   var layoutParams = linearLayout.LayoutParameters;
			   layoutParams.Height = value;
			   linearLayout.LayoutParameters = layoutParams;
			};
			return animator;
		}

	}
}
