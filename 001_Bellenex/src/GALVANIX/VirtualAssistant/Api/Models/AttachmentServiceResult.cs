/*
 * Result whose Value is an ExtendedObjectAttachment. DeserializeJson fills the shared error fields
 * through the base first, then builds Value from the "Value" token.
 */
using Newtonsoft.Json.Linq;

namespace GALVANIX.VirtualAssistant.Api.Models
{
	public class AttachmentServiceResult : BaseServiceResult
	{
		public ExtendedObjectAttachment Value
		{
			get; set;
		}
		public override void DeserializeJson(JToken inputObject)
		{
			base.DeserializeJson(inputObject);
			if (inputObject != null && inputObject.Type != JTokenType.Null)
			{
				JToken valueValue = inputObject["Value"];
				// A missing or JSON-null "Value" leaves Value as it was, null on a new object.
				if (valueValue != null && valueValue.Type != JTokenType.Null)
				{
					ExtendedObjectAttachment extendedObjectAttachmentInstance = new ExtendedObjectAttachment();
					extendedObjectAttachmentInstance.DeserializeJson(valueValue);
					Value = extendedObjectAttachmentInstance;
				}
			}
		}
	}
}
