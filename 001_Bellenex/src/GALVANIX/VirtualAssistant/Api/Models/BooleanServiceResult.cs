/*
 * Result carrying one bool in Value, read after the base outcome fields.
 */
using Newtonsoft.Json.Linq;
using System;

namespace GALVANIX.VirtualAssistant.Api.Models
{
	public class BooleanServiceResult : BaseServiceResult
	{
		public bool Value {
			get; set;
		}
		public override void DeserializeJson(JToken inputObject)
		{
			base.DeserializeJson(inputObject);
			if (inputObject != null && inputObject.Type != JTokenType.Null)
			{
				JToken valueValue = inputObject["Value"];
				// An absent or null "Value" leaves Value false on a new object, the same as an
				// explicit false.
				if (valueValue != null && valueValue.Type != JTokenType.Null)
				{
					Value = ((bool)valueValue);
				}
			}
		}
	}
}
