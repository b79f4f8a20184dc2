using System;
using Xamarin.Forms;

namespace Bellenex.XForm.Controls
{
	public class ExtWebView : WebView
	{
		/// <summary>
		/// Raised by the platform renderer with the height of the loaded content.
		/// </summary>
		public event EventHandler<int> HeightChanged;

		public void RaiseHeightChanged(int height)
		{
			HeightChanged?.Invoke(this, height);
		}
	}
}
