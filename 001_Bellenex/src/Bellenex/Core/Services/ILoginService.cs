/*
 * Saves and returns the signed-in User, logs out or restarts; LoggingOut handlers receive
 * CancelEventArgs.
 */
using GALVANIX.VirtualAssistant.Api.Models;
using System;
using System.ComponentModel;

namespace Bellenex.Core.Services
{
	public interface ILoginService
	{
		void SaveAccount(User user);

		User GetUser();

		void Logout();

		void Restart();

		event EventHandler<CancelEventArgs> LoggingOut;
	}
}
