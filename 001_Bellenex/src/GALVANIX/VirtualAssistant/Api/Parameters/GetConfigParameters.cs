/*
 * Serializes a user id and a config timestamp onto the BaseParameters JSON. Both are always
 * written.
 */
using global::System;

namespace GALVANIX.VirtualAssistant.Api.Parameters
{
    public class GetConfigParameters : BaseParameters
    {
        public System.Guid UserId { get; set; }
        
        public System.DateTime ConfigTimeStamp { get; set; }

        public override Newtonsoft.Json.Linq.JToken SerializeJson(Newtonsoft.Json.Linq.JToken outputObject)
        {
            outputObject = base.SerializeJson(outputObject);

            // These two keys start in lower case, unlike the keys of the other parameter classes
            // here.
            outputObject["configTimeStamp"] = this.ConfigTimeStamp;
            outputObject["userId"] = this.UserId;
            return outputObject;
        }
    }
}
