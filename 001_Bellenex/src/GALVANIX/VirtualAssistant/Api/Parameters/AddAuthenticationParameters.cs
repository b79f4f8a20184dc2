/*
 * Adds the user's credential fields to the JSON object started by BaseParameters.SerializeJson,
 * which supplies AssistantId.
 */
using Newtonsoft.Json.Linq;
using System;

namespace GALVANIX.VirtualAssistant.Api.Parameters
{
	public class AddAuthenticationParameters : BaseParameters
	{
		public Guid UserId { get; set; }

		public string Login { get; set; }

		public string Passkey { get; set; }

		public CredentialType CredentialType { get; set; }

		public override JToken SerializeJson(JToken outputObject)
		{
			outputObject = base.SerializeJson(outputObject);
			// The enum goes out by its member name; a null Login or Passkey leaves its key out
			// entirely.
			outputObject["CredentialType"] = CredentialType.ToString();
			if ((Login != null))
			{
				outputObject["Login"] = Login;
			}
			if ((Passkey != null))
			{
				outputObject["Passkey"] = Passkey;
			}
			outputObject["UserId"] = UserId;
			return outputObject;
		}
	}
}
