/*
 * Schedules a reminder for a date and time with a title and message.
 */
using System;

namespace Bellenex.Core.Services
{
	public interface IServiceReminder
	{
		void CreateReminder(DateTime dateTime, string title, string message);
	}
}
