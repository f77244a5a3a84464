/*
 * Login screen activity, locked to portrait. When the view model is set, it inflates the layout
 * and renders a localized HTML string into a text view. It also turns a localized phrase inside
 * another text view's HTML into a link, and makes the Done action or the Enter key in the password
 * field press the login button.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using SmartHome.Common;
using SmartHome.Droid.Controls;
using SmartHome.Models;
using SmartHome.ViewModels;

namespace SmartHome.Droid.Views
{
    [Activity(Label = "SmartHome", ScreenOrientation = ScreenOrientation.Portrait)]
    public class LoginView : BaseView<LoginViewModel>
    {
        protected override void OnViewModelSet()
        {
            SetContentView(Resource.Layout.view_login);

            TextView historyText = FindViewById<TextView>(Resource.Id.HistoryText);
            string historyString = App.LocalizationProvider.GetText("", "LoginViewModel", "FullUrl");
            // Html.FromHtml turns the markup into styled text. Without a movement method, any
            // links in it are displayed but cannot be tapped.
            historyText.TextFormatted = Html.FromHtml(historyString);

            // Wraps the localized terms text inside the current HTML in a link to
            // GlobalSettings.ObledexSlimWonenAppUrl.
            MvxTextView badHtmlTV = FindViewById<MvxTextView>(Resource.Id.BadHtmlSnippet);
            string originalText = App.LocalizationProvider.GetText("", "LoginViewModel", "AgreeTermsUrlText");
            // Replace changes every occurrence of the phrase. If the phrase is not in the current
            // HTML, the text stays as it was.
            badHtmlTV.HtmlText = badHtmlTV.HtmlText.Replace(originalText,
                string.Format("<a href='{0}'>{1}</a>", GlobalSettings.ObledexSlimWonenAppUrl, originalText));
            // LinkMovementMethod is what makes the inserted anchor respond to taps.
            badHtmlTV.MovementMethod = LinkMovementMethod.Instance;

            FindViewById<TextView>(Resource.Id.PasswordView).EditorAction += PasswordTextView_EditorAction;
        }

        void PasswordTextView_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Starts as unhandled, so keys other than Done and Enter keep their normal editing
            // behaviour.
            e.Handled = false;

            // Soft keyboards report Done through ActionId; a hardware Enter arrives as a key event
            // instead and is checked below.
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
            {
                FindViewById<Button>(Resource.Id.LoginButton).PerformClick();
                e.Handled = true;
                return;
            }

            // Only the key-down of Enter clicks, so one press triggers a single login even if its
            // key-up also reaches this handler.
            if (e.Event != null && e.Event.Action == KeyEventActions.Down && e.Event.KeyCode == Keycode.Enter)
            {
                FindViewById<Button>(Resource.Id.LoginButton).PerformClick();
                e.Handled = true;
                return;
            }
        }
    }
}
