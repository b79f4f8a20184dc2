/*
 * Result with a single Message in Value, parsed after the shared outcome fields.
 */
using Newtonsoft.Json.Linq;

namespace GALVANIX.VirtualAssistant.Api.Models
{
	public class MessageServiceResult : BaseServiceResult
	{
		public Message Value
		{
			get; set;
		}
		public override void DeserializeJson(JToken inputObject)
		{
			base.DeserializeJson(inputObject);
			if (inputObject != null && inputObject.Type != JTokenType.Null)
			{
				JToken valueValue = inputObject["Value"];
				// Value is set only for a present, non-null token, so JSON without "Value" leaves
				// it null.
				if (valueValue != null && valueValue.Type != JTokenType.Null)
				{
					Message messageInstance = new Message();
					messageInstance.DeserializeJson(valueValue);
					Value = messageInstance;
				}
			}
		}
	}
}
