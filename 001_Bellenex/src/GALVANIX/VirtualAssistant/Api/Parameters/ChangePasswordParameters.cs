/*
 * Builds the JSON body for a password change. It extends what BaseParameters.SerializeJson returns
 * with the user id, the credential type's enum name and whichever passwords are non-null.
 */
using global::System;

namespace GALVANIX.VirtualAssistant.Api.Parameters
{
    public class ChangePasswordParameters : BaseParameters
    {
        public System.Guid UserId { get; set; }
        
        public string OldPassword { get; set; }
        
        public string NewPassword { get; set; }
        
        public CredentialType CredentialType { get; set; }

        public override Newtonsoft.Json.Linq.JToken SerializeJson(Newtonsoft.Json.Linq.JToken outputObject)
        {
            // The base result is reused and returned, so keys it wrote stay unless overwritten
            // below.
            outputObject = base.SerializeJson(outputObject);

            // This writes the enum member's name, not its number.
            outputObject["CredentialType"] = this.CredentialType.ToString();
            if (this.NewPassword != null)
            {
                outputObject["NewPassword"] = this.NewPassword;
            }
            if (this.OldPassword != null)
            {
                outputObject["OldPassword"] = this.OldPassword;
            }
            outputObject["UserId"] = this.UserId;
            return outputObject;
        }
    }
}
