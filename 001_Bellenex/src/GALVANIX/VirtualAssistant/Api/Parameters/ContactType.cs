namespace GALVANIX.VirtualAssistant.Api.Parameters
{
	/// <summary>
	/// Sent by name, so the member names are the values the server knows.
	/// </summary>
	public enum ContactType
	{
		EMAIL = 0,
		PHONE = 1
	}
}
