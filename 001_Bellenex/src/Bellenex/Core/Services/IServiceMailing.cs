/*
 * Email composition: CanSendEmail tells whether sending is possible, and the SendEmail overloads
 * add subject, body or several recipients.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Bellenex.Core.Services
{
	public interface IServiceMailing
	{
		bool CanSendEmail { get; }

		Task SendEmail(string address);

		Task SendEmail(string address, string subject);

		Task SendEmail(string address, string subject, string body);

		Task SendEmail(IList<string> addresses, string subject, string body);
	}
}
