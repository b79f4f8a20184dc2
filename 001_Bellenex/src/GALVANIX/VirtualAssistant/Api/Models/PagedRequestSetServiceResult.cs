/*
 * Result holding one batch of Request items plus an optional MaxCount, read after the shared
 * outcome fields.
 */
using Microsoft.Rest;
using Newtonsoft.Json.Linq;
using System.Collections;
using System.Collections.Generic;

namespace GALVANIX.VirtualAssistant.Api.Models
{
	public class PagedRequestSetServiceResult : BaseServiceResult
	{
		public PagedRequestSetServiceResult()
		{
			Values = new LazyList<Request>();
		}
		/// <summary>
		/// Stays null until a non-null "MaxCount" arrives; nothing here compares it with
		/// Values.Count.
		/// </summary>
		public int? MaxCount { get; set; }
		public IList<Request> Values { get; set; }
		public override void DeserializeJson(JToken inputObject)
		{
			base.DeserializeJson(inputObject);
			if (inputObject != null && inputObject.Type != JTokenType.Null)
			{
				JToken maxCountValue = inputObject["MaxCount"];
				if (maxCountValue != null && maxCountValue.Type != JTokenType.Null)
				{
					// For {"MaxCount":40,"Values":[{},{}]} this gives MaxCount 40 and two new
					// Request objects.
					MaxCount = ((int)maxCountValue);
				}
				JToken valuesArray = inputObject["Values"];
				if (valuesArray != null && valuesArray.Type != JTokenType.Null)
				{
					// Items are appended, so a second parse of the same object adds to the earlier
					// ones; a non-array token throws InvalidCastException.
					foreach (JToken valuesValue in ((JArray)valuesArray))
					{
						Request requestInstance = new Request();
						requestInstance.DeserializeJson(valuesValue);
						Values.Add(requestInstance);
					}
				}
			}
		}
	}
}
