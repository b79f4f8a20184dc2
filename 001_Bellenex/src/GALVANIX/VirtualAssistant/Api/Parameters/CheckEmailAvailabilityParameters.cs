/*
 * Adds the Email to the JSON built by BaseParameters. A null Email leaves the key absent rather
 * than writing JSON null.
 */
using global::System;

namespace GALVANIX.VirtualAssistant.Api.Parameters
{
    public class CheckEmailAvailabilityParameters : BaseParameters
    {
        public string Email { get; set; }

        public override Newtonsoft.Json.Linq.JToken SerializeJson(Newtonsoft.Json.Linq.JToken outputObject)
        {
            outputObject = base.SerializeJson(outputObject);

            if (this.Email != null)
            {
                outputObject["Email"] = this.Email;
            }
            return outputObject;
        }
    }
}
