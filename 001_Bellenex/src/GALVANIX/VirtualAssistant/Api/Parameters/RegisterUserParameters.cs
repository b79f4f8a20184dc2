/*
 * Serializes registration fields onto the base JSON object carrying AssistantId.
 */
using Newtonsoft.Json.Linq;

namespace GALVANIX.VirtualAssistant.Api.Parameters
{
	public class RegisterUserParameters : BaseParameters
	{
		public string Email { get; set; }

		public string Password { get; set; }

		public string InvitationCode { get; set; }

		public CredentialType CredentialType { get; set; }

		public override JToken SerializeJson(JToken outputObject)
		{
			outputObject = base.SerializeJson(outputObject);
			// CredentialType is sent by enum name; Email, InvitationCode and Password each appear
			// only when non-null, so omitted values are absent rather than null.
			outputObject["CredentialType"] = CredentialType.ToString();
			if ((Email != null))
			{
				outputObject["Email"] = Email;
			}
			if ((InvitationCode != null))
			{
				outputObject["InvitationCode"] = InvitationCode;
			}
			if ((Password != null))
			{
				outputObject["Password"] = Password;
			}
			return outputObject;
		}
	}
}
