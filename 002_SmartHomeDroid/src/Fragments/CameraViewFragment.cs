/*
 * Shows a camera's live stream inside the main content area. The layout's SurfaceView is
 * registered for surface callbacks; OnResume hands it to the native MediaPlayer and asks
 * P2PHandler to start playing, and OnPause calls Reject. When the surface reports its size, the
 * player is resized and initialised, then started on a background task. When the surface is
 * destroyed, the player is stopped and released and ReleaseOpenGL is called. The mediaPlayer field
 * links these callbacks: OnResume sets it and SurfaceDestroyed clears it.
 */
using System;
using System.Threading.Tasks;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Com.P2p.Core;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Views.Attributes;
using SmartHome.Core.ViewModels;
using Java.Lang;
using Exception = System.Exception;
using Object = Java.Lang.Object;
using Result = Android.App.Result;

namespace SmartHome.Droid.Fragments
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.MainContentLayoutId, true)]
    [Register("smarthome.droid.fragments.CameraViewFragment")]
    internal class CameraViewFragment : BaseMyFragment<CameraInfoViewModel>, ISurfaceHolderCallback
    {
        protected override int FragmentId => Resource.Layout.layout_show_camera;
        protected override string ActionBarTitle => TextSource.GetText("ViewCameraString");

        private MediaPlayer mediaPlayer;
        private SurfaceView surfaceView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var root = base.OnCreateView(inflater, container, savedInstanceState);
            surfaceView = root.FindViewById<SurfaceView>(Resource.Id.cameraSurfaceView);
            // Registering here makes SurfaceCreated, SurfaceChanged and SurfaceDestroyed below run
            // for this surface.
            surfaceView.Holder.AddCallback(this);
            return root;
        }

        public override void OnResume()
        {
            base.OnResume();
            // This sets the field that SurfaceChanged checks, so size changes arriving before
            // OnResume are ignored.
            mediaPlayer = MediaPlayer.Instance;
            MediaPlayer.SetEglView(surfaceView);
            P2PHandler.Instance.OpenAudioAndStartPlaying(1);
        }

        public override void OnPause()
        {
            base.OnPause();
            P2PHandler.Instance.Reject();
        }

        public void SurfaceChanged(ISurfaceHolder holder, [GeneratedEnum] Format format, int width, int height)
        {
            // With no player held, either before OnResume or after the surface was destroyed, the
            // size change is skipped.
            if (mediaPlayer == null)
            {
                return;
            }

            var metrics = new DisplayMetrics();
            metrics = Resources.DisplayMetrics;

            // The Android surface format is mapped to the value passed to the native resize;
            // formats not listed keep the same value as Rgb565.
            uint nativeFormat = 2232750082u;
            switch (format)
            {
                case Format.Rgba4444:
                    nativeFormat = 2235699202u;
                    break;
                case Format.Rgba5551:
                    nativeFormat = 2235830274u;
                    break;
                case Format.Rgba8888:
                    nativeFormat = 2252742660u;
                    break;
                case Format.Rgbx8888:
                    nativeFormat = 2250645508u;
                    break;
                case Format.Rgb332:
                    nativeFormat = 2215708673u;
                    break;
                case Format.Rgb565:
                    nativeFormat = 2232750082u;
                    break;
                case Format.Rgb888:
                    nativeFormat = 2249594884u;
                    break;
            }

            MediaPlayer.OnNativeResize(width, height, (int) nativeFormat);
            // The surface size is passed together with the screen width in pixels taken from the
            // resources' display metrics.
            mediaPlayer.Init(width, height, metrics.WidthPixels);

            // Native init, SetDisplay and Start run off the UI thread; an exception from
            // SetDisplay or Start is caught and ignored, so a failed start shows no error.
            Task.Run(() =>
            {
                var player = MediaPlayer.Instance;
                MediaPlayer.NativeInit(player);
                try
                {
                    player.SetDisplay(surfaceView);
                    player.Start(15);
                }
                catch (Exception)
                {
                }
            });

        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }

        public void SurfaceCreated(ISurfaceHolder holder)
        {
            // These settings apply as soon as the surface exists, before any size change.
            holder.SetType(SurfaceType.PushBuffers);
            holder.SetKeepScreenOn(true);
        }

        public void SurfaceDestroyed(ISurfaceHolder holder)
        {
            // The player is stopped and released only while it is held, and nulling the field
            // makes later SurfaceChanged calls do nothing until OnResume runs again.
            if (mediaPlayer != null)
            {
                mediaPlayer.Stop();
                mediaPlayer.Release();
                mediaPlayer = null;
            }

            // This is called whether or not a player was held.
            MediaPlayer.ReleaseOpenGL();
        }
    }
}
