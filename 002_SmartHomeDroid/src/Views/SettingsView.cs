/*
 * Settings activity whose only customization is the layout id it hands to the base view.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using SmartHome.ViewModels;

namespace SmartHome.Droid.Views
{
	[Activity(Label = "SmartHome")]
	class SettingsView : BaseView<SettingsViewModel>
	{
		protected override int GetLayoutId()
		{
			return Resource.Layout.settings_view;
		}
	}
}
