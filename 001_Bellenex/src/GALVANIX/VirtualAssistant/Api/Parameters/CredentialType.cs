namespace GALVANIX.VirtualAssistant.Api.Parameters
{
	/// <summary>
	/// Sent by name, so the member names are the values the server knows.
	/// </summary>
	public enum CredentialType
	{
		USERNAME_PASSWORD = 0
	}
}
