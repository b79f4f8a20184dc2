using System.Threading.Tasks;

namespace Bellenex.Core.Services
{
	public interface IServiceDialog
	{
		/// <summary>
		/// Shows the message in an alert with a single button; the task ends when it is closed.
		/// </summary>
		Task ShowMessage(string message, string title);
	}
}
