/*
 * Serializes the base AssistantId plus UserId; both are Guids, so both keys are always present,
 * Guid.Empty included.
 */
using Newtonsoft.Json.Linq;
using System;

namespace GALVANIX.VirtualAssistant.Api.Parameters
{
	public class GetNotificationsParameters : BaseParameters
	{
		public Guid UserId { get; set; }

		public override JToken SerializeJson(JToken outputObject)
		{
			outputObject = base.SerializeJson(outputObject);
			outputObject["UserId"] = UserId;
			return outputObject;
		}
	}
}
