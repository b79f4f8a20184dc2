/*
 * Result carrying a list of Message items. After base.DeserializeJson fills the outcome fields,
 * each element of the "Values" array becomes a new Message added to Values.
 */
using Microsoft.Rest;
using Newtonsoft.Json.Linq;
using System.Collections;
using System.Collections.Generic;

namespace GALVANIX.VirtualAssistant.Api.Models
{
	public class MessageSetServiceResult : BaseServiceResult
	{
		public MessageSetServiceResult()
		{
			// Values exists from construction so DeserializeJson can Add directly; a caller that
			// sets it to null makes that Add throw.
			Values = new LazyList<Message>();
		}
		public IList<Message> Values { get; set; }
		public override void DeserializeJson(JToken inputObject)
		{
			base.DeserializeJson(inputObject);
			if (inputObject != null && inputObject.Type != JTokenType.Null)
			{
				JToken valuesArray = inputObject["Values"];
				if (valuesArray != null && valuesArray.Type != JTokenType.Null)
				{
					// A missing or null "Values" keeps the list as is, and an empty array adds
					// nothing. A non-array token throws InvalidCastException.
					foreach (JToken valuesValue in ((JArray)valuesArray))
					{
						Message messageInstance = new Message();
						messageInstance.DeserializeJson(valuesValue);
						Values.Add(messageInstance);
					}
				}
			}
		}
	}
}
