namespace Bellenex.Core.Views
{
	/// <summary>
	/// Lets the navigation service find the page registered for it.
	/// </summary>
	public interface IHelpPage
	{
	}
}
