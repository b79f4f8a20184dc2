/*
 * Serializes a device registration, made of user, application, device type and token, onto the
 * BaseParameters JSON. The ids are always written, so unset ones go out as empty Guids. The two
 * strings are written only when non-null.
 */
using global::System;

namespace GALVANIX.VirtualAssistant.Api.Parameters
{
    public class SetDeviceParameters : BaseParameters
    {
        public System.Guid UserId { get; set; }
        
        public System.Guid ApplicationId { get; set; }
        
        /// <summary>
        /// DeviceType here is free text, whereas Device.DeviceType is an enum read from a number.
        /// </summary>
        public string DeviceType { get; set; }
        
        public string DeviceToken { get; set; }

        public override Newtonsoft.Json.Linq.JToken SerializeJson(Newtonsoft.Json.Linq.JToken outputObject)
        {
            outputObject = base.SerializeJson(outputObject);

            outputObject["ApplicationId"] = this.ApplicationId;
            if (this.DeviceToken != null)
            {
                outputObject["DeviceToken"] = this.DeviceToken;
            }
            if (this.DeviceType != null)
            {
                outputObject["DeviceType"] = this.DeviceType;
            }
            outputObject["UserId"] = this.UserId;
            return outputObject;
        }
    }
}
