/*
 * Reports whether the device currently has a network connection.
 */
namespace Bellenex.Core.Services
{
	public interface IServiceNetwork
	{
		bool IsConnected();
	}
}
