using Bellenex.Core.Services;
using CommonServiceLocator;
using Xamarin.Forms;

namespace Bellenex.XForm.Controls
{
	/// <summary>
	/// Base of the app's pages.
	/// </summary>
	public class ExtContentPage : ContentPage
	{
		protected IFeedbackService FeedbackService => ServiceLocator.Current.GetInstance<IFeedbackService>();
	}
}
