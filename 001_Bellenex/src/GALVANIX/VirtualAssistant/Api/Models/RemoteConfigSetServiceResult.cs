/*
 * Result carrying several RemoteConfig entries. The base reads the outcome fields, then each
 * element of the "Values" array is parsed into its own RemoteConfig and appended.
 */
using Microsoft.Rest;
using Newtonsoft.Json.Linq;
using System.Collections;
using System.Collections.Generic;

namespace GALVANIX.VirtualAssistant.Api.Models
{
	public class RemoteConfigSetServiceResult : BaseServiceResult
	{
		public RemoteConfigSetServiceResult()
		{
			// Created here so DeserializeJson can Add at once; replacing it with null makes a
			// later parse with items throw.
			Values = new LazyList<RemoteConfig>();
		}
		public IList<RemoteConfig> Values { get; set; }
		public override void DeserializeJson(JToken inputObject)
		{
			base.DeserializeJson(inputObject);
			if (inputObject != null && inputObject.Type != JTokenType.Null)
			{
				JToken valuesArray = inputObject["Values"];
				if (valuesArray != null && valuesArray.Type != JTokenType.Null)
				{
					// An empty array adds nothing and a missing key keeps the list; a non-array
					// token throws InvalidCastException.
					foreach (JToken valuesValue in ((JArray)valuesArray))
					{
						RemoteConfig remoteConfigInstance = new RemoteConfig();
						remoteConfigInstance.DeserializeJson(valuesValue);
						Values.Add(remoteConfigInstance);
					}
				}
			}
		}
	}
}
