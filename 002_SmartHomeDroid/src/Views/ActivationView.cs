/*
 * Portrait activation screen that plays a video from a global setting with a media controller,
 * showing a progress bar until the player is prepared. OnCreate requests the action bar before the
 * base creates the activity. OnViewModelSet then sets the layout, wires the controller and the
 * prepared listener, and starts playback.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Widget;
using SmartHome.Common;
using SmartHome.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat;
using Android.Media;
using Android.Views;

namespace SmartHome.Droid.Views
{
    [Activity(Label = "Home Companion", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ActivationView : BaseView<ActivationViewModel>
    {
        private ProgressBar _progressBar;
        private VideoView _videoView { get; set; }

        /// <summary>
        /// Called by the media player once the video is ready. It hides the progress bar, sets
        /// Alpha on the video view, redraws the view and starts the player.
        /// </summary>
        private class OnPreparedListener : Java.Lang.Object, MediaPlayer.IOnPreparedListener
        {
            ProgressBar progressBar;
            VideoView videoView;

            public OnPreparedListener(ProgressBar progressBar, VideoView videoView)
            {
                this.progressBar = progressBar;
                this.videoView = videoView;
            }

            public void OnPrepared(MediaPlayer mp)
            {
                progressBar.Visibility = ViewStates.Gone;
                videoView.Alpha = 255;

                videoView.Invalidate();
                mp.Start();
            }
        }

        protected override void OnViewModelSet()
        {
            SetContentView(Resource.Layout.page_activation);

            _progressBar = FindViewById<ProgressBar>(Resource.Id.progressBarVideo);
            _videoView = FindViewById<VideoView>(Resource.Id.videoView);
            var mediaController = new MediaController(this);
            mediaController.SetAnchorView(_videoView);
            mediaController.SetMediaPlayer(_videoView);
            // The controller is anchored to the same video view it drives, so its play and seek
            // controls act on that view.
            _videoView.SetMediaController(mediaController);

            Android.Net.Uri uri = Android.Net.Uri.Parse(GlobalSettings.ObledexInsightsVideoUri.ToString());
            _videoView.SetVideoURI(uri);
            _videoView.SetOnPreparedListener(new OnPreparedListener(_progressBar, _videoView));
            // Start is called before preparation finishes, and OnPrepared calls Start again on the
            // player once it is ready.
            _videoView.Start();
        }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            // Window features must be requested before content is set, so this call comes before
            // base.OnCreate.
            RequestWindowFeature(WindowFeatures.ActionBar);
            OverridePendingTransition(Resource.Animation.activity_slide_in_bottom, Resource.Animation.activity_slide_out_top);
            base.OnCreate(bundle);
        }

        protected override void OnPause()
        {
            base.OnPause();
            OverridePendingTransition(Resource.Animation.activity_slide_out_bottom, Resource.Animation.activity_slide_in_top);
        }
    }
}
