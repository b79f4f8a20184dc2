using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace Bellenex.XForm.Controls
{
	/// <summary>
	/// A label that raises Clicked when tapped.
	/// </summary>
	public class ExtLinkLabel : Label
	{
		public ExtLinkLabel()
		{
			GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => Clicked?.Invoke(this, new CancelEventArgs())) });
		}

		public event EventHandler<CancelEventArgs> Clicked;
	}
}
