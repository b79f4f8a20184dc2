/*
 * Opens feedback screens: the list, a compose view, or compose with a generated screenshot.
 */
namespace Bellenex.Core.Services
{
	public interface IFeedbackService
	{
		void ShowFeedbackListView();

		void ShowFeedbackComposeView();

		void ShowFeedbackComposeViewWithGeneratedScreenshot();
	}
}
