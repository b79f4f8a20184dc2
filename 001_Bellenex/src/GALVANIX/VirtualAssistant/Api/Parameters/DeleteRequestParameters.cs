/*
 * Builds the delete payload: the base AssistantId plus RequestId, which is written even when it is
 * Guid.Empty.
 */
using Newtonsoft.Json.Linq;
using System;

namespace GALVANIX.VirtualAssistant.Api.Parameters
{
	public class DeleteRequestParameters : BaseParameters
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
