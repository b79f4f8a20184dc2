/*
 * Serializes feedback on a request by a user, adding a note and optional comment to the base
 * AssistantId.
 */
using Newtonsoft.Json.Linq;
using System;

namespace GALVANIX.VirtualAssistant.Api.Parameters
{
	public class RequestFeedbackParameters : BaseParameters
	{
		public Guid UserId { get; set; }

		public Guid RequestId { get; set; }

		/// <summary>
		/// Defaults to -1 and is always written, so an unset note reaches the JSON as -1.
		/// </summary>
		public int FeedbackNote { get; set; } = -1;

		public string FeedbackComment { get; set; }

		public override JToken SerializeJson(JToken outputObject)
		{
			outputObject = base.SerializeJson(outputObject);
			if ((FeedbackComment != null))
			{
				outputObject["FeedbackComment"] = FeedbackComment;
			}
			outputObject["FeedbackNote"] = FeedbackNote;
			outputObject["RequestId"] = RequestId;
			outputObject["UserId"] = UserId;
			return outputObject;
		}
	}
}
