/*
 * A single remote configuration value in up to three forms: a RemoteConfigType tag, a string and
 * raw bytes sent as base64.
 */
using Newtonsoft.Json.Linq;
using System;

namespace GALVANIX.VirtualAssistant.Api.Models
{
	public class RemoteConfigValue
	{
		public string Value
		{
			get; set;
		}
		public byte[] ValueAsBytes
		{
			get; set;
		}
		public RemoteConfigType Type
		{
			get; set;
		}
		public virtual void DeserializeJson(JToken inputObject)
		{
			if (inputObject != null && inputObject.Type != JTokenType.Null)
			{
				JToken typeValue = inputObject["Type"];
				if (typeValue != null && typeValue.Type != JTokenType.Null)
				{
					// The integer is cast straight to the enum with no range check, so a number
					// matching no member is stored as is.
					Type = ((RemoteConfigType)(int)typeValue);
				}
				JToken valueValue = inputObject["Value"];
				if (valueValue != null && valueValue.Type != JTokenType.Null)
				{
					Value = ((string)valueValue);
				}
				JToken valueAsBytesValue = inputObject["ValueAsBytes"];
				if (valueAsBytesValue != null && valueAsBytesValue.Type != JTokenType.Null)
				{
					// Base64 text is decoded to bytes, so "AQI=" becomes { 1, 2 }; text that is
					// not valid base64 makes FromBase64String throw FormatException.
					ValueAsBytes = Convert.FromBase64String((string)valueAsBytesValue);
				}
			}
		}
	}
}
