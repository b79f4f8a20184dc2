/*
 * Serializes an attachment lookup: base AssistantId, AttachmentId always, and AttachmentType only
 * when non-null, so a null type omits the key.
 */
using Newtonsoft.Json.Linq;
using System;

namespace GALVANIX.VirtualAssistant.Api.Parameters
{
	public class GetAttachmentParameters : BaseParameters
	{
		public Guid AttachmentId { get; set; }

		public string AttachmentType { get; set; }

		public override JToken SerializeJson(JToken outputObject)
		{
			outputObject = base.SerializeJson(outputObject);
			outputObject["AttachmentId"] = AttachmentId;
			if ((AttachmentType != null))
			{
				outputObject["AttachmentType"] = AttachmentType;
			}
			return outputObject;
		}
	}
}
