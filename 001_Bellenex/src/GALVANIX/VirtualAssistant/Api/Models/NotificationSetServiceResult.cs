/*
 * Result carrying a list of Notification items. The base fills the outcome fields first, then each
 * element of "Values" is parsed into a new Notification and appended.
 */
using Microsoft.Rest;
using Newtonsoft.Json.Linq;
using System.Collections;
using System.Collections.Generic;

namespace GALVANIX.VirtualAssistant.Api.Models
{
	public class NotificationSetServiceResult : BaseServiceResult
	{
		public NotificationSetServiceResult()
		{
			// Created up front so parsing can append without a null check; setting Values to null
			// makes the next parse with items throw.
			Values = new LazyList<Notification>();
		}
		public IList<Notification> Values { get; set; }
		public override void DeserializeJson(JToken inputObject)
		{
			base.DeserializeJson(inputObject);
			if (inputObject != null && inputObject.Type != JTokenType.Null)
			{
				JToken valuesArray = inputObject["Values"];
				if (valuesArray != null && valuesArray.Type != JTokenType.Null)
				{
					// Items are appended, so parsing twice into one object repeats them; a
					// non-array "Values" throws InvalidCastException.
					foreach (JToken valuesValue in ((JArray)valuesArray))
					{
						Notification notificationInstance = new Notification();
						notificationInstance.DeserializeJson(valuesValue);
						Values.Add(notificationInstance);
					}
				}
			}
		}
	}
}
