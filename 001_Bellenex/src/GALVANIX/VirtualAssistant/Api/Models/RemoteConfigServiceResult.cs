/*
 * Result for a single remote configuration. It does not derive from BaseServiceResult but repeats
 * its four outcome fields and reads them the same way, then builds a RemoteConfig from "Value". A
 * change to BaseServiceResult's parsing has to be copied here by hand to keep the two in step.
 */
using Newtonsoft.Json.Linq;

namespace GALVANIX.VirtualAssistant.Api.Models
{
	public class RemoteConfigServiceResult
	{
		public string ErrorCode
		{
			get; set;
		}
		public string ErrorId
		{
			get; set;
		}
		public string ErrorMessage
		{
			get; set;
		}
		public bool IsSuccess
		{
			get; set;
		}
		public RemoteConfig Value
		{
			get; set;
		}
		/// <summary>
		/// Every key is optional: a missing or JSON-null key leaves its property unchanged, and a
		/// null or null-typed input leaves the whole object as it was.
		/// </summary>
		public virtual void DeserializeJson(JToken inputObject)
		{

			if (inputObject != null && inputObject.Type != JTokenType.Null)
			{
				JToken errorCodeValue = inputObject["ErrorCode"];
				if (errorCodeValue != null && errorCodeValue.Type != JTokenType.Null)
				{
					ErrorCode = ((string)errorCodeValue);
				}
				JToken errorIdValue = inputObject["ErrorId"];
				if (errorIdValue != null && errorIdValue.Type != JTokenType.Null)
				{
					ErrorId = ((string)errorIdValue);
				}
				JToken errorMessageValue = inputObject["ErrorMessage"];
				if (errorMessageValue != null && errorMessageValue.Type != JTokenType.Null)
				{
					ErrorMessage = ((string)errorMessageValue);
				}
				JToken isSuccessValue = inputObject["IsSuccess"];
				if (isSuccessValue != null && isSuccessValue.Type != JTokenType.Null)
				{
					IsSuccess = ((bool)isSuccessValue);
				}
				JToken valueValue = inputObject["Value"];
				if (valueValue != null && valueValue.Type != JTokenType.Null)
				{
					// The nested RemoteConfig parses its own Key and Values, so a Value of
					// {"Key":"k","Values":[]} yields Key "k" and an empty list.
					RemoteConfig remoteConfigInstance = new RemoteConfig();
					remoteConfigInstance.DeserializeJson(valueValue);
					Value = remoteConfigInstance;
				}
			}
		}
	}
}
