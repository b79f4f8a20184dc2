namespace GALVANIX.VirtualAssistant.Api.Models
{
	/// <summary>
	/// Read from the server as an integer, so the values are explicit.
	/// </summary>
	public enum DeviceType
	{
		Android = 0,
		iOS = 1
	}
}
