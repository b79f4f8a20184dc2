/*
 * Models a file attached to an ExtendedObject and fills it from JSON, where the file bytes travel
 * as a Base64 string. Each property is set only when its key is present and not JSON null. Missing
 * keys keep the type defaults: an empty Guid, the default date, and null strings and content.
 */
using global::Newtonsoft.Json.Linq;
using System;

namespace GALVANIX.VirtualAssistant.Api.Models
{
    public class ExtendedObjectAttachment
    {
        public System.Guid ExtendedObjectAttachmentId { get; set; }

        public string FileName { get; set; }

        public byte[] FileContent { get; set; }

        /// <summary>
        /// Unlike ExtendedObject, this setter does not normalise the date. The parsed value keeps
        /// whatever Kind Json.NET gave it.
        /// </summary>
        public System.DateTime CreationDate { get; set; }
        
        public string Description { get; set; }

        public string Type { get; set; }

        /// <summary>
        /// A null or JSON-null input leaves the object untouched.
        /// </summary>
        public virtual void DeserializeJson(Newtonsoft.Json.Linq.JToken inputObject)
        {
            if (inputObject != null && inputObject.Type != Newtonsoft.Json.Linq.JTokenType.Null)
            {
                Newtonsoft.Json.Linq.JToken creationDateToken = inputObject["CreationDate"];
                if (creationDateToken != null && creationDateToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    this.CreationDate = ((System.DateTime)creationDateToken);
                }
                Newtonsoft.Json.Linq.JToken descriptionToken = inputObject["Description"];
                if (descriptionToken != null && descriptionToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    this.Description = ((string)descriptionToken);
                }
                Newtonsoft.Json.Linq.JToken extendedObjectAttachmentIdToken = inputObject["ExtendedObjectAttachmentId"];
                if (extendedObjectAttachmentIdToken != null && extendedObjectAttachmentIdToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    this.ExtendedObjectAttachmentId = ((System.Guid)extendedObjectAttachmentIdToken);
                }
                Newtonsoft.Json.Linq.JToken fileContentToken = inputObject["FileContent"];
                if (fileContentToken != null && fileContentToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    // Convert.FromBase64String throws FormatException on text that is not valid
                    // Base64. For example, "AQID" decodes to the three bytes 1, 2 and 3, and an
                    // empty string gives an empty array.
                    this.FileContent = ((System.Convert.FromBase64String(((string)fileContentToken))));
                }
                Newtonsoft.Json.Linq.JToken fileNameToken = inputObject["FileName"];
                if (fileNameToken != null && fileNameToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    this.FileName = ((string)fileNameToken);
                }
                Newtonsoft.Json.Linq.JToken typeToken = inputObject["Type"];
                if (typeToken != null && typeToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    this.Type = ((string)typeToken);
                }
            }
        }
    }
}
