/*
 * Result with one Request in Value, read after the base outcome fields.
 */
using Microsoft.Rest;
using Newtonsoft.Json.Linq;
using System;

namespace GALVANIX.VirtualAssistant.Api.Models
{
	public class RequestServiceResult : BaseServiceResult
	{

		public Request Value {
			get; set;
		}
		public override void DeserializeJson(JToken inputObject)
		{
			base.DeserializeJson(inputObject);
			if (inputObject != null && inputObject.Type != JTokenType.Null)
			{
				JToken valueValue = inputObject["Value"];
				// Only a present, non-null "Value" creates a Request; otherwise Value stays null
				// on a new object.
				if (valueValue != null && valueValue.Type != JTokenType.Null)
				{
					Request requestInstance = new Request();
					requestInstance.DeserializeJson(valueValue);
					Value = requestInstance;
				}
			}
		}
	}
}
