using Android.Content;
using Android.Widget;
using SmartHome.Feedback;

namespace SmartHome.Droid
{
    /// <summary>
    /// Keeps the signed-in user for feedback and confirms a feedback request on the screen.
    /// </summary>
    public class FeedbackHelper : IFeedbackHelper
    {
        private readonly Context _context;
        private string _userName;
        private string _userEmail;

        public FeedbackHelper(Context context)
        {
            _context = context;
        }

        public string SetUserEmail { set { _userEmail = value; } }

        public string SetUserName { set { _userName = value; } }

        public void GiveFeedbackForCurrentState(bool takeScreenShot = false)
        {
            Toast.MakeText(_context, string.Format("Feedback: {0} <{1}>", _userName, _userEmail), ToastLength.Long).Show();
        }
    }
}
