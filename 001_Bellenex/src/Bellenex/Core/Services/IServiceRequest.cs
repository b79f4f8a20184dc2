/*
 * Sends a request to a URI with an object or string pairs, returning the JSON result as a string
 * or as T.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Bellenex.Core.Services
{
	public interface IServiceRequest
	{
		Task<string> GetJsonResult(string uri, object parameter);

		Task<T> GetJsonResult<T>(string uri, object parameter);

		Task<string> GetJsonResult(string uri, List<KeyValuePair<string, string>> pairs);

		Task<T> GetJsonResult<T>(string uri, List<KeyValuePair<string, string>> pairs);
	}
}
