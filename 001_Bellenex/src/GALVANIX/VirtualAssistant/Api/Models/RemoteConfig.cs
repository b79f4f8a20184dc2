/*
 * One configuration entry: a string Key and a list of RemoteConfigValue items, filled from a
 * Json.NET token. Values starts as a LazyList, so deserialization can append without null checks.
 */
using Microsoft.Rest;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections;
using System.Collections.Generic;

namespace GALVANIX.VirtualAssistant.Api.Models
{
	public class RemoteConfig
	{
		public RemoteConfig()
		{
			Values = new LazyList<RemoteConfigValue>();
		}

		public string Key { get; set; }
		public IList<RemoteConfigValue> Values { get; set; }
		/// <summary>
		/// Key and Values are read independently, and Values items are appended to whatever the
		/// list holds, so parsing the same object twice doubles them.
		/// </summary>
		public virtual void DeserializeJson(JToken inputObject)
		{

			if (inputObject != null && inputObject.Type != JTokenType.Null)
			{
				JToken keyValue = inputObject["Key"];
				if (keyValue != null && keyValue.Type != JTokenType.Null)
				{
					Key = ((string)keyValue);
				}
				JToken valuesArray = inputObject["Values"];
				if (valuesArray != null && valuesArray.Type != JTokenType.Null)
				{
					// The cast needs a JSON array: any other non-null token, such as an object,
					// throws InvalidCastException.
					foreach (JToken valuesValue in ((JArray)valuesArray))
					{
						RemoteConfigValue remoteConfigValueInstance = new RemoteConfigValue();
						remoteConfigValueInstance.DeserializeJson(valuesValue);
						Values.Add(remoteConfigValueInstance);
					}
				}
			}
		}
	}
}
