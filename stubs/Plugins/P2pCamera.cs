// Stand-in for the P2P camera SDK (Com.P2p.Core) that the other app's camera screen calls: the
// shared video player and the call handler. No camera is reachable here, so the player plays
// nothing and the calls go nowhere.
using Android.Views;

namespace Com.P2p.Core
{
    public partial class MediaPlayer
    {
        public static MediaPlayer Instance { get; } = new MediaPlayer();

        public static void SetEglView(SurfaceView view)
        {
        }

        public static void OnNativeResize(int width, int height, int format)
        {
        }

        public static void NativeInit(MediaPlayer player)
        {
        }

        public static void ReleaseOpenGL()
        {
        }

        public void Init(int width, int height, int screenWidth)
        {
        }

        public void SetDisplay(SurfaceView view)
        {
        }

        public void Start(int frameRate)
        {
        }

        public void Stop()
        {
        }

        public void Release()
        {
        }
    }

    public partial class P2PHandler
    {
        public static P2PHandler Instance { get; } = new P2PHandler();

        public void OpenAudioAndStartPlaying(int mode)
        {
        }

        public void Reject()
        {
        }
    }
}
