/*
 * Serializes a contact value and its type onto the BaseParameters output. A null Contact is
 * omitted, while ContactType is always written as its enum member name.
 */
using global::System;

namespace GALVANIX.VirtualAssistant.Api.Parameters
{
    public class CheckContactParameters : BaseParameters
    {
        public string Contact { get; set; }
        
        public ContactType ContactType { get; set; }

        public override Newtonsoft.Json.Linq.JToken SerializeJson(Newtonsoft.Json.Linq.JToken outputObject)
        {
            outputObject = base.SerializeJson(outputObject);

            if (this.Contact != null)
            {
                outputObject["Contact"] = this.Contact;
            }
            outputObject["ContactType"] = this.ContactType.ToString();
            return outputObject;
        }
    }
}
