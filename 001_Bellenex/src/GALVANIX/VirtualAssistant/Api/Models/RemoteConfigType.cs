namespace GALVANIX.VirtualAssistant.Api.Models
{
	/// <summary>
	/// Kind of a remote configuration value, read from the server as an integer.
	/// </summary>
	public enum RemoteConfigType
	{
		String = 0,
		Boolean = 1
	}
}
