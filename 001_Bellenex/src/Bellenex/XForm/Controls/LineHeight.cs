/*
 * Five line-height options, numbered 0 to 4 in declaration order.
 */
namespace Bellenex.XForm.Controls
{
	public enum LineHeight
	{
		Me1,
		Me15,
		Me2,
		Me25,
		Me3
	}
}
