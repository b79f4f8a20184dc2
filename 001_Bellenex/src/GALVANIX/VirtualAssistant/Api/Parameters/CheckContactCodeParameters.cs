/*
 * Adds a verification Code to the contact JSON that CheckContactParameters produces. A null Code
 * leaves the key out.
 */
using global::System;

namespace GALVANIX.VirtualAssistant.Api.Parameters
{
    public class CheckContactCodeParameters : CheckContactParameters
    {

        public string Code { get; set; }

        public override Newtonsoft.Json.Linq.JToken SerializeJson(Newtonsoft.Json.Linq.JToken outputObject)
        {
            outputObject = base.SerializeJson(outputObject);

            if (this.Code != null)
            {
                outputObject["Code"] = this.Code;
            }
            // The base override has already written Contact and ContactType. Writing them again
            // replaces them with the same values.
            if (this.Contact != null)
            {
                outputObject["Contact"] = this.Contact;
            }
            outputObject["ContactType"] = this.ContactType.ToString();
            return outputObject;
        }
    }
}
