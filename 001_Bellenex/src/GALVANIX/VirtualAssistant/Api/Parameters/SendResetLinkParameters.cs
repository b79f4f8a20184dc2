/*
 * Serializes a contact, its type and a user id onto the BaseParameters JSON.
 */
using global::System;

namespace GALVANIX.VirtualAssistant.Api.Parameters
{
    public class SendResetLinkParameters : BaseParameters
    {
        public ContactType ContactType { get; set; }

        public System.Guid UserId { get; set; }

        public string Contact { get; set; }

        public override Newtonsoft.Json.Linq.JToken SerializeJson(Newtonsoft.Json.Linq.JToken outputObject)
        {
            outputObject = base.SerializeJson(outputObject);

            if (this.Contact != null)
            {
                outputObject["Contact"] = this.Contact;
            }
            // ContactType is written by member name. UserId is always written, so an unset one
            // goes out as the empty Guid.
            outputObject["ContactType"] = this.ContactType.ToString();
            outputObject["UserId"] = this.UserId;
            return outputObject;
        }
    }
}
