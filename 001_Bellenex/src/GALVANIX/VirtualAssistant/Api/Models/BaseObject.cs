namespace GALVANIX.VirtualAssistant.Api.Models
{
	/// <summary>
	/// Base of the models identified by a key of type T.
	/// </summary>
	public abstract class BaseObject<T>
	{
	}
}
