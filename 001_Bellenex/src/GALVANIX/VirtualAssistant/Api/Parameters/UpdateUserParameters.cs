/*
 * Serializes a user update onto the BaseParameters JSON. UserId and CredentialType are always
 * sent, and each string field is sent only when non-null. A null leaves that key out, while an
 * empty string is still written: LastName "" goes out as "LastName": "".
 */
using global::System;

namespace GALVANIX.VirtualAssistant.Api.Parameters
{
    public class UpdateUserParameters : BaseParameters
    {
        public System.Guid UserId { get; set; }
        
        public string Email { get; set; }
        
        public string FirstName { get; set; }
        
        public string LastName { get; set; }
        
        public string PhoneNumber { get; set; }
        
        public string Password { get; set; }
        
        public string Language { get; set; }
        
        public CredentialType CredentialType { get; set; }

        public override Newtonsoft.Json.Linq.JToken SerializeJson(Newtonsoft.Json.Linq.JToken outputObject)
        {
            outputObject = base.SerializeJson(outputObject);

            // The enum is written by member name through ToString. A value with no named member
            // becomes its number as text.
            outputObject["CredentialType"] = this.CredentialType.ToString();
            if (this.Email != null)
            {
                outputObject["Email"] = this.Email;
            }
            if (this.FirstName != null)
            {
                outputObject["FirstName"] = this.FirstName;
            }
            if (this.LastName != null)
            {
                outputObject["LastName"] = this.LastName;
            }
            if (this.Password != null)
            {
                outputObject["Password"] = this.Password;
            }
            if (this.PhoneNumber != null)
            {
                outputObject["PhoneNumber"] = this.PhoneNumber;
            }
            if (this.Language != null)
            {
                outputObject["Language"] = this.Language;
            }
            // UserId is always written, so an unset one goes out as the empty Guid.
            outputObject["UserId"] = this.UserId;
            return outputObject;
        }
    }
}
