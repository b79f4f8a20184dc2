/*
 * Models a conversation item whose two dates are always stored marked as UTC, and fills it from a
 * JSON token. The constructor gives every new instance a fresh id, the current UTC time and an
 * empty attachment list. DeserializeJson then overwrites only the fields whose keys are present
 * and non-null. It appends each attachment, parsed by ExtendedObjectAttachment.DeserializeJson, to
 * that list. Request.DeserializeJson creates these items for its Messages list.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.Serialization;
using Xamarin.Forms.Internals;

namespace GALVANIX.VirtualAssistant.Api.Models
{
    public class ExtendedObject : IExtendedObject
    {
        /// <summary>
        /// These are backing fields, so that the setters below can change the Kind of every date
        /// stored.
        /// </summary>
        private System.DateTime _creationDate;
        private System.DateTime _userCreationDate;

        public System.Guid ExtendedObjectId { get; set; }

        public System.DateTime CreationDate 
        { 
            get { return _creationDate; }
            set 
            {
                // SpecifyKind relabels the value without shifting its clock time: a 10:00 value of
                // Local kind stays 10:00 but becomes marked Utc.
                value = DateTime.SpecifyKind(value, DateTimeKind.Utc);
                _creationDate = value;
            }
        }

        public System.DateTime UserCreationDate
        {
            get { return _userCreationDate; }
            set
            {
                // This uses the same relabelling as CreationDate, so both dates always carry Utc
                // kind.
                value = DateTime.SpecifyKind(value, DateTimeKind.Utc);
                _userCreationDate = value;
            }
        }

        public List<ExtendedObjectAttachment> Attachments { get; set; }
        
        public string Type { get; set; }
        
        public string JsonObject { get; set; }
        
        public bool IsRead { get; set; }
        
        public bool FromUserToAgent { get; set; } = false;

        public ExtendedObject()
        {
            // These are the defaults that DeserializeJson keeps when the JSON lacks the matching
            // key.
            this.CreationDate = DateTime.UtcNow;
            this.ExtendedObjectId = System.Guid.NewGuid();
            this.FromUserToAgent = false;
            // The list must exist before DeserializeJson runs, because that method appends to it
            // rather than replacing it. Deserializing twice into one instance therefore
            // accumulates attachments.
            this.Attachments = new System.Collections.Generic.List<ExtendedObjectAttachment>();
        }

        /// <summary>
        /// These are empty data-contract serialization callbacks. Preserve is Xamarin's marker that
        /// keeps members from being stripped by the linker.
        /// </summary>
        [OnDeserialized]
        [Preserve]
        internal void OnDeserializedMethod(StreamingContext context) {}

        [Preserve]
        [OnDeserializing]
        internal void OnDeserializingMethod(StreamingContext context) {}

        public virtual void DeserializeJson(Newtonsoft.Json.Linq.JToken inputObject)
        {
            if (inputObject != null && inputObject.Type != Newtonsoft.Json.Linq.JTokenType.Null)
            {
                Newtonsoft.Json.Linq.JToken attachmentsToken = inputObject["Attachments"];
                if (attachmentsToken != null && attachmentsToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    // The explicit JArray cast throws InvalidCastException if Attachments holds
                    // anything other than an array.
                    foreach (var t in ((Newtonsoft.Json.Linq.JArray)attachmentsToken))
                    {
                        GALVANIX.VirtualAssistant.Api.Models.ExtendedObjectAttachment item = new GALVANIX.VirtualAssistant.Api.Models.ExtendedObjectAttachment();
                        item.DeserializeJson(t);
                        Attachments.Add(item);
                    }
                }
                Newtonsoft.Json.Linq.JToken creationDateToken = inputObject["CreationDate"];
                if (creationDateToken != null && creationDateToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    // The value goes through the setter, so the parsed date ends up marked Utc
                    // without its clock value being shifted.
                    this.CreationDate = ((System.DateTime)creationDateToken);
                }
                Newtonsoft.Json.Linq.JToken extendedObjectIdToken = inputObject["ExtendedObjectId"];
                if (extendedObjectIdToken != null && extendedObjectIdToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    this.ExtendedObjectId = ((System.Guid)extendedObjectIdToken);
                }
                Newtonsoft.Json.Linq.JToken fromUserToAgentToken = inputObject["FromUserToAgent"];
                if (fromUserToAgentToken != null && fromUserToAgentToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    // The bool casts throw when the token is not convertible, for example an
                    // object.
                    this.FromUserToAgent = ((bool)fromUserToAgentToken);
                }
                Newtonsoft.Json.Linq.JToken isReadToken = inputObject["IsRead"];
                if (isReadToken != null && isReadToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    this.IsRead = ((bool)isReadToken);
                }
                Newtonsoft.Json.Linq.JToken jsonObjectToken = inputObject["JsonObject"];
                if (jsonObjectToken != null && jsonObjectToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    this.JsonObject = ((string)jsonObjectToken);
                }
                Newtonsoft.Json.Linq.JToken typeToken = inputObject["Type"];
                if (typeToken != null && typeToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    this.Type = ((string)typeToken);
                }
                Newtonsoft.Json.Linq.JToken userCreationDateToken = inputObject["UserCreationDate"];
                if (userCreationDateToken != null && userCreationDateToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    this.UserCreationDate = ((System.DateTime)userCreationDateToken);
                }
            }
        }
    }
}
