/*
 * Outcome fields shared by the results that derive from it: error code, error id, error message
 * and IsSuccess, filled from a Json.NET token. Derived classes call base.DeserializeJson before
 * reading their own payload.
 */
using Newtonsoft.Json.Linq;

namespace GALVANIX.VirtualAssistant.Api.Models
{
	public class BaseServiceResult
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
		/// <summary>
		/// Each key is read only when present and not JSON null; otherwise the property keeps its
		/// value, so a fresh object without "IsSuccess" reports false.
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
					// The bool conversion throws if the token is an object or array.
					IsSuccess = ((bool)isSuccessValue);
				}
			}
		}
	}
}
