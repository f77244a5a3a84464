// Stand-in for Android.Media's media player, Android.Widget's video view and media controller,
// and Android.Net's URI: a video view keeps the address it plays; once it has an address and a
// prepared listener, the device tells the listener (on the UI thread) that the video is ready.
// Nothing is downloaded or shown.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Net
{
    public partial class Uri : Java.Lang.Object
    {
        private readonly string _text;

        private Uri(string text)
        {
            _text = text;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => _text;
    }
}

namespace Android.Media
{
    public partial class MediaPlayer : Java.Lang.Object
    {
        public bool IsPlaying { get; private set; }

        public void Start() => IsPlaying = true;

        public interface IOnPreparedListener
        {
            void OnPrepared(MediaPlayer mp);
        }
    }
}

namespace Android.Widget
{
    public partial class MediaController : FrameLayout
    {
        public MediaController(Context context) : base(context)
        {
        }

        public void SetAnchorView(View view)
        {
        }

        public void SetMediaPlayer(IMediaPlayerControl player)
        {
        }

        public interface IMediaPlayerControl
        {
            void Start();
        }
    }

    /// <summary>Shows the address of its video, and whether it plays.</summary>
    public partial class VideoView : View, MediaController.IMediaPlayerControl
    {
        private readonly Media.MediaPlayer _player = new Media.MediaPlayer();
        private Net.Uri _uri;
        private Media.MediaPlayer.IOnPreparedListener _onPrepared;

        public VideoView(Context context) : base(context)
        {
        }

        public VideoView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void SetMediaController(MediaController controller)
        {
        }

        public void SetVideoURI(Net.Uri uri)
        {
            _uri = uri;
            Prepare();
        }

        public void SetOnPreparedListener(Media.MediaPlayer.IOnPreparedListener listener)
        {
            _onPrepared = listener;
            Prepare();
        }

        public void Start() => _player.Start();

        /// <summary>The video is ready as soon as it has an address; the listener hears it once.</summary>
        private void Prepare()
        {
            if (_uri == null || _onPrepared == null)
                return;
            var listener = _onPrepared;
            _onPrepared = null;
            App.Device.Post(() => listener.OnPrepared(_player));
        }

        protected internal override string Describe() =>
            _uri == null ? null : "\"" + _uri + "\"" + (_player.IsPlaying ? " (playing)" : "");
    }
}
