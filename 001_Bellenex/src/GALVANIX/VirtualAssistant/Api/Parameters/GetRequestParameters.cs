/*
 * Adds RequestId to the JSON object begun by BaseParameters.SerializeJson; the Guid is written
 * unconditionally, even when empty.
 */
using Newtonsoft.Json.Linq;
using System;

namespace GALVANIX.VirtualAssistant.Api.Parameters
{
	public class GetRequestParameters : BaseParameters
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
