/*
 * Reads a device record from a JSON token into a model holding a device id, an owning user id, a
 * device type and a device token. DeserializeJson overwrites only the properties whose keys are
 * present with non-null values, so absent keys leave earlier values in place.
 */
using global::Newtonsoft.Json.Linq;
using System;

namespace GALVANIX.VirtualAssistant.Api.Models
{
    public class Device : BaseObject<System.Guid>
    {
        public virtual System.Guid DeviceId { get; set; }

        public virtual System.Guid UserId { get; set; }

        public virtual DeviceType DeviceType { get; set; }
        
        public virtual string DeviceToken { get; set; }

        /// <summary>
        /// Does nothing when the token itself is null or JSON null. Each key is looked up by its
        /// exact property name.
        /// </summary>
        public virtual void DeserializeJson(Newtonsoft.Json.Linq.JToken inputObject)
        {
            if (inputObject != null && inputObject.Type != Newtonsoft.Json.Linq.JTokenType.Null)
            {
                Newtonsoft.Json.Linq.JToken deviceIdToken = inputObject["DeviceId"];
                if (deviceIdToken != null && deviceIdToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    // The Guid cast throws if the value cannot be read as a Guid.
                    this.DeviceId = ((System.Guid)deviceIdToken);
                }
                Newtonsoft.Json.Linq.JToken deviceTokenToken = inputObject["DeviceToken"];
                if (deviceTokenToken != null && deviceTokenToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    this.DeviceToken = ((string)deviceTokenToken);
                }
                Newtonsoft.Json.Linq.JToken deviceTypeToken = inputObject["DeviceType"];
                if (deviceTypeToken != null && deviceTypeToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    // DeviceType arrives as a number and is cast through int with no range check.
                    // For example, 7 becomes an enum value of 7 even if no member is declared for
                    // it.
                    this.DeviceType = ((DeviceType)((int)deviceTypeToken));
                }
                Newtonsoft.Json.Linq.JToken userIdToken = inputObject["UserId"];
                if (userIdToken != null && userIdToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    this.UserId = ((System.Guid)userIdToken);
                }
            }
        }
    }
}
