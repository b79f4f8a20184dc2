/*
 * Builds the JSON body for a message on a request: AssistantId from the base, then RequestId, plus
 * Message only when it is non-null.
 */
using Newtonsoft.Json.Linq;
using System;

namespace GALVANIX.VirtualAssistant.Api.Parameters
{
	public class AddMessageParameters : BaseParameters
	{
		public Guid RequestId { get; set; }

		public string Message { get; set; }

		public override JToken SerializeJson(JToken outputObject)
		{
			outputObject = base.SerializeJson(outputObject);
			if ((Message != null))
			{
				outputObject["Message"] = Message;
			}
			outputObject["RequestId"] = RequestId;
			return outputObject;
		}
	}
}
