/*
 * Toast levels, plus showing a message with a bool result and hiding all toasts.
 */
using System.Threading.Tasks;

namespace Bellenex.Core.Services
{
	public enum ToastNotificationType
	{
		Info,
		Success,
		Error,
		Warning
	}

	public interface IToastNotifier
	{
		Task<bool> Toast(string message);

		void HideAll();
	}
}
