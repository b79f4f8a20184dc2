using Xamarin.Forms;

namespace Bellenex.XForm.Controls
{
	/// <summary>
	/// An editor styled by its platform renderer (background, placeholder, read-only).
	/// </summary>
	public class ExtEditor : Editor
	{
	}
}
