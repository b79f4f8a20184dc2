/*
 * Reports device model, OS, app version and platform singly or as one DeviceInfo; the device token
 * comes through a callback, with a DeviceTokenAvailable event.
 */
using Bellenex.Core.Models;
using System;

namespace Bellenex.Core.Services
{
	public interface IServiceDeviceInfo
	{
		DeviceInfo GetAllDeviceInfo();

		string GetDeviceModel();

		string GetOsVersion();

		string GetAppVersion();

		string GetPlatform();

		void GetDeviceToken(Action<string> callback);

		event EventHandler DeviceTokenAvailable;
	}
}
