/*
 * Serializes the base AssistantId plus RequestId into the JSON object; neither field is optional.
 */
using Newtonsoft.Json.Linq;
using System;

namespace GALVANIX.VirtualAssistant.Api.Parameters
{
	public class GetMessagesParameters : BaseParameters
	{
		public Guid RequestId { get; set; }

		public override JToken SerializeJson(JToken outputObject)
		{
			outputObject = base.SerializeJson(outputObject);
			outputObject["RequestId"] = RequestId;
			return outputObject;
		}
	}
}
