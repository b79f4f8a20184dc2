/*
 * Serializes a new request for a user: subject, description, integer request type and optional
 * coordinates, layered onto the base AssistantId field.
 */
using Newtonsoft.Json.Linq;
using System;

namespace GALVANIX.VirtualAssistant.Api.Parameters
{
	public class CreateRequestParameters : BaseParameters
	{
		public Guid UserId { get; set; }

		public string Subject { get; set; }

		public string Description { get; set; }

		public int RequestType { get; set; }

		public Nullable<decimal> Latitude { get; set; }

		public Nullable<decimal> Longitude { get; set; }

		public override JToken SerializeJson(JToken outputObject)
		{
			outputObject = base.SerializeJson(outputObject);
			if ((Description != null))
			{
				outputObject["Description"] = Description;
			}
			// Each coordinate is written only when it has a value, so setting just Latitude sends
			// just that key; RequestType always goes out, 0 included.
			if ((Latitude != null))
			{
				outputObject["Latitude"] = Latitude.Value;
			}
			if ((Longitude != null))
			{
				outputObject["Longitude"] = Longitude.Value;
			}
			outputObject["RequestType"] = RequestType;
			if ((Subject != null))
			{
				outputObject["Subject"] = Subject;
			}
			outputObject["UserId"] = UserId;
			return outputObject;
		}
	}
}
