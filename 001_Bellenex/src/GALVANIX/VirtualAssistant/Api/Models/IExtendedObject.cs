namespace GALVANIX.VirtualAssistant.Api.Models
{
	/// <summary>
	/// An object of a request thread: a message or an event.
	/// </summary>
	public interface IExtendedObject
	{
	}
}
