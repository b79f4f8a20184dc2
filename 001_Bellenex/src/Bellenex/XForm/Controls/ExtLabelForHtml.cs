using Xamarin.Forms;

namespace Bellenex.XForm.Controls
{
	/// <summary>
	/// HTML text in a web view that the platform renderer sizes to its content and whose links
	/// open outside.
	/// </summary>
	public class ExtLabelForHtml : WebView
	{
	}
}
