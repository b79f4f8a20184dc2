/*
 * Async page navigation by type, each call optionally carrying a NavigationParameter, with a
 * property for reading one. PushAsync can push a supplied instance or drop the calling page; modal
 * push and pop, back, pop-to-root and history clearing all return tasks.
 */
using Bellenex.Core.Models;
using System.Threading.Tasks;

namespace Bellenex.Core.Services
{
	public interface IServiceNavigation
	{
		NavigationParameter NavigationParameter { get; }

		Task GoBack(NavigationParameter navigationParameter = null);

		Task PushAsync<T>(NavigationParameter navigationParameter = null, bool removeCallingPage = false);

		Task PushAsync<T>(T instance, NavigationParameter navigationParameter = null, bool removeCallingPage = false, bool @override = false);

		Task PushModalAsync<T>(NavigationParameter navigationParameter = null);

		Task PopModalAsync(NavigationParameter navigationParameter = null);

		Task PopToRootAsync(NavigationParameter navigationParameter = null);

		Task CleanHistory();
	}
}
