/*
 * Two sizes for a floating action button: normal and mini.
 */
namespace Bellenex.XForm.Controls
{
	public enum FloatingActionButtonSize
	{
		Normal,
		Mini
	}
}
