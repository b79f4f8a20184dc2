/*
 * Push notification data: a code string, an untyped Id and string key/value arguments.
 */
using System.Collections.Generic;

namespace Bellenex.Contracts.Models
{
	public interface INotificationPush
	{
		string Code { get; set; }

		object Id { get; set; }

		Dictionary<string, string> Args { get; set; }
	}
}
