/*
 * Serializes a user's list of message ids as a JSON array alongside UserId and the base
 * AssistantId.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;

namespace GALVANIX.VirtualAssistant.Api.Parameters
{
	public class UpdateNotificationsParameters : BaseParameters
	{
		public Guid UserId { get; set; }

		public IEnumerable<Guid> MessageIds { get; set; }

		public UpdateNotificationsParameters()
		{
			// Starts as an empty list, so a default instance sends an empty MessageIds array.
			MessageIds = new List<Guid>();
		}

		public override JToken SerializeJson(JToken outputObject)
		{
			outputObject = base.SerializeJson(outputObject);
			// A null MessageIds omits the key.
			if ((MessageIds != null))
			{
				JArray messageIdsArray = new JArray();
				outputObject["MessageIds"] = messageIdsArray;
				foreach (Guid messageIdsItem in MessageIds)
				{
					messageIdsArray.Add(messageIdsItem);
				}
			}
			outputObject["UserId"] = UserId;
			return outputObject;
		}
	}
}
