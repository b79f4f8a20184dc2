/*
 * Serializes a paged lookup by user: PageIndex and PageSize go out as plain integers with no range
 * check, so defaults of 0 are sent as 0.
 */
using Newtonsoft.Json.Linq;
using System;

namespace GALVANIX.VirtualAssistant.Api.Parameters
{
	public class GetRequestsParameters : BaseParameters
	{
		public Guid UserId { get; set; }

		public int PageIndex { get; set; }

		public int PageSize { get; set; }

		public override JToken SerializeJson(JToken outputObject)
		{
			outputObject = base.SerializeJson(outputObject);
			outputObject["PageIndex"] = PageIndex;
			outputObject["PageSize"] = PageSize;
			outputObject["UserId"] = UserId;
			return outputObject;
		}
	}
}
