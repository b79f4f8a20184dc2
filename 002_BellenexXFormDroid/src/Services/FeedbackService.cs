/*
 * Android side of the feedback service: the list and compose views do nothing, and the screenshot
 * variant only asks MainActivity to request storage permission.
 */
using Android.App;
using Bellenex.Core.Services;

namespace Bellenex.XForm.Droid.Services
{
    public class FeedbackService : IFeedbackService
    {
        public void ShowFeedbackListView()
        {
        }

        public void ShowFeedbackComposeView()
        {
        }

        public void ShowFeedbackComposeViewWithGeneratedScreenshot()
        {
            MainActivity.Instance.RequestStoragePermission();

        }
    }
}
