/*
 * Feedback entry point: write-only user email and name, and feedback with an optional screenshot.
 */
namespace SmartHome.Feedback
{
	public interface IFeedbackHelper
	{
        string SetUserEmail { set; }
        string SetUserName { set; }

        void GiveFeedbackForCurrentState (bool takeScreenShot = false);
	}
}
