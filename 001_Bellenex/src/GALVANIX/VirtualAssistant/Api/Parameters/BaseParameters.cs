/*
 * Shared base whose SerializeJson starts each payload with AssistantId.
 */
using Newtonsoft.Json.Linq;
using System;

namespace GALVANIX.VirtualAssistant.Api.Parameters
{
	public abstract class BaseParameters
	{
		public Guid AssistantId { get; set; }

		public virtual JToken SerializeJson(JToken outputObject)
		{
			// Null input gets a fresh JObject, so callers may pass null.
			if ((outputObject == null))
			{
				outputObject = new JObject();
			}
			outputObject["AssistantId"] = AssistantId;
			return outputObject;
		}
	}
}
