/*
 * Result with one User in Value, read after the base outcome fields.
 */
using Newtonsoft.Json.Linq;
using System;

namespace GALVANIX.VirtualAssistant.Api.Models
{
	public class UserServiceResult : BaseServiceResult
	{
        public User Value {
			get; set;
		}
		public override void DeserializeJson(JToken inputObject)
		{
			base.DeserializeJson(inputObject);
			if (inputObject != null && inputObject.Type != JTokenType.Null)
			{
				JToken valueValue = inputObject["Value"];
				// Only a present, non-null "Value" builds a User, so without it Value stays null
				// on a new object.
				if (valueValue != null && valueValue.Type != JTokenType.Null)
				{
                    User userInstance = new User();
                    userInstance.DeserializeJson(valueValue);
					Value = userInstance;
				}
			}
		}
	}
}
