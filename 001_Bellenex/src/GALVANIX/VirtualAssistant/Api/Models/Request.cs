/*
 * Models a support request with its message thread, feedback and location, and builds it from
 * JSON. DeserializeJson parses each element of the Messages array into an ExtendedObject, but it
 * drops items whose Type is "Feedback". GetLastMessageDate then derives a date from that filtered
 * list, preferring items not flagged FromUserToAgent. The constructor creates the list that both
 * members rely on.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace GALVANIX.VirtualAssistant.Api.Models
{
    public class Request
    {
        public virtual System.Guid RequestId { get; set; }

        public virtual string Object { get; set; }

        public virtual string Description { get; set; }

        public virtual System.DateTime CreationDate { get; set; }

        public virtual System.DateTime LastUpdate { get; set; }

        /// <summary>
        /// The list starts empty from the constructor. DeserializeJson appends to it, so
        /// deserializing twice into one instance duplicates entries. Setting it to null makes
        /// GetLastMessageDate throw.
        /// </summary>
        public List<ExtendedObject> Messages { get; set; }

        public string FeedbackComment { get; set; }

        public int FeedbackNote { get; set; }

        /// <summary>
        /// These are nullable so that an absent coordinate stays null rather than becoming zero.
        /// </summary>
        public decimal? Latitude { get; set; }

        public decimal? Longitude { get; set; }

        public string Language { get; set; }

        /// <summary>
        /// JsonIgnore keeps this computed value out of Json.NET serialization.
        /// </summary>
        [JsonIgnore]
        public DateTime GetLastMessageDate
        {
            get
            {
                // Example: agent items at 09:00 and 11:00 plus a user item at 12:00 give 11:00.
                // With only the user item the result is 12:00. With no items it is
                // DateTime.MinValue.
                var agentMessages = Messages.Where(message => !message.FromUserToAgent).ToList();
                if (agentMessages.Any())
                {
                    return agentMessages.Max(message => message.CreationDate);
                }
                if (Messages.Any())
                {
                    return Messages.Max(message => message.CreationDate);
                }
                // This is reached only when Messages is empty, and returns DateTime.MinValue.
                return default(DateTime);
            }
        }

        public Request()
        {
            this.Messages = new System.Collections.Generic.List<GALVANIX.VirtualAssistant.Api.Models.ExtendedObject>();
        }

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
                Newtonsoft.Json.Linq.JToken feedbackCommentToken = inputObject["FeedbackComment"];
                if (feedbackCommentToken != null && feedbackCommentToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    this.FeedbackComment = ((string)feedbackCommentToken);
                }
                Newtonsoft.Json.Linq.JToken feedbackNoteToken = inputObject["FeedbackNote"];
                if (feedbackNoteToken != null && feedbackNoteToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    // The int cast throws on a non-numeric token. The note's range is not checked
                    // here.
                    this.FeedbackNote = ((int)feedbackNoteToken);
                }
                Newtonsoft.Json.Linq.JToken languageToken = inputObject["Language"];
                if (languageToken != null && languageToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    this.Language = ((string)languageToken);
                }
                Newtonsoft.Json.Linq.JToken lastUpdateToken = inputObject["LastUpdate"];
                if (lastUpdateToken != null && lastUpdateToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    this.LastUpdate = ((System.DateTime)lastUpdateToken);
                }
                Newtonsoft.Json.Linq.JToken latitudeToken = inputObject["Latitude"];
                if (latitudeToken != null && latitudeToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    // The JSON-null case is excluded above, so a present key always yields a value
                    // through Json.NET's decimal? conversion.
                    this.Latitude = ((System.Nullable<decimal>)latitudeToken);
                }
                Newtonsoft.Json.Linq.JToken longitudeToken = inputObject["Longitude"];
                if (longitudeToken != null && longitudeToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    this.Longitude = ((System.Nullable<decimal>)longitudeToken);
                }
                Newtonsoft.Json.Linq.JToken messagesToken = inputObject["Messages"];
                if (messagesToken != null && messagesToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    // The explicit JArray cast throws InvalidCastException if Messages is not an
                    // array.
                    foreach (var t in ((Newtonsoft.Json.Linq.JArray)messagesToken))
                    {
                        GALVANIX.VirtualAssistant.Api.Models.ExtendedObject item = new GALVANIX.VirtualAssistant.Api.Models.ExtendedObject();
                        item.DeserializeJson(t);
                        // This is an ordinal, case-sensitive comparison, so "feedback" or a null
                        // Type is kept. A dropped item has still been fully parsed, attachments
                        // included.
                        if (item.Type != "Feedback")
                        {
                            Messages.Add(item);
                        }
                    }
                }
                Newtonsoft.Json.Linq.JToken objectToken = inputObject["Object"];
                if (objectToken != null && objectToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    this.Object = ((string)objectToken);
                }
                Newtonsoft.Json.Linq.JToken requestIdToken = inputObject["RequestId"];
                if (requestIdToken != null && requestIdToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    this.RequestId = ((System.Guid)requestIdToken);
                }
            }
        }
    }
}
