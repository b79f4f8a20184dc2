/*
 * Models a notification with a title, a body, a date and the id of the request it refers to, and
 * fills it from a JSON token keyed by plain property names. Only keys present with non-null values
 * overwrite properties. A null or JSON-null token leaves the object unchanged.
 */
using global::Newtonsoft.Json.Linq;
using System;

namespace GALVANIX.VirtualAssistant.Api.Models
{
    public class Notification
    {
        public virtual string Title { get; set; }
        
        public virtual System.DateTime Date { get; set; }
        
        public virtual string Body { get; set; }
        
        public virtual System.Guid RequestId { get; set; }

        public virtual void DeserializeJson(Newtonsoft.Json.Linq.JToken inputObject)
        {
            if (inputObject != null && inputObject.Type != Newtonsoft.Json.Linq.JTokenType.Null)
            {
                Newtonsoft.Json.Linq.JToken bodyToken = inputObject["Body"];
                if (bodyToken != null && bodyToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    this.Body = ((string)bodyToken);
                }
                Newtonsoft.Json.Linq.JToken dateToken = inputObject["Date"];
                if (dateToken != null && dateToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    // Date keeps the Kind of the parsed value. No UTC normalisation happens here.
                    this.Date = ((System.DateTime)dateToken);
                }
                Newtonsoft.Json.Linq.JToken requestIdToken = inputObject["RequestId"];
                if (requestIdToken != null && requestIdToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    // The cast throws if the value cannot be converted to a Guid, so a malformed
                    // id aborts the rest of the method.
                    this.RequestId = ((System.Guid)requestIdToken);
                }
                Newtonsoft.Json.Linq.JToken titleToken = inputObject["Title"];
                if (titleToken != null && titleToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    this.Title = ((string)titleToken);
                }
            }
        }
    }
}
