/*
 * Writes sign-in fields onto the JSON object returned by BaseParameters.SerializeJson.
 */
using Newtonsoft.Json.Linq;

namespace GALVANIX.VirtualAssistant.Api.Parameters
{
	public class AuthenticateParameters : BaseParameters
	{
		public string Email { get; set; }

		public string Passkey { get; set; }

		public CredentialType CredentialType { get; set; }

		public override JToken SerializeJson(JToken outputObject)
		{
			outputObject = base.SerializeJson(outputObject);
			// CredentialType is sent as its enum name, not its number; a null Email or Passkey
			// leaves its key out.
			outputObject["CredentialType"] = CredentialType.ToString();
			if ((Email != null))
			{
				outputObject["Email"] = Email;
			}
			if ((Passkey != null))
			{
				outputObject["Passkey"] = Passkey;
			}
			return outputObject;
		}
	}
}
