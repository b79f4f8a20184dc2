/*
 * Models a chat message and fills it from JSON whose keys have the form "<Name>k__BackingField",
 * matching the hidden fields behind the auto-properties. JSON using plain property names such as
 * "Text" therefore leaves every property at its default. The properties are virtual and have no
 * logic of their own.
 */
using global::Newtonsoft.Json.Linq;
using System;
namespace GALVANIX.VirtualAssistant.Api.Models
{
    public class Message : BaseObject<System.Guid>
    {
        public virtual System.Guid MessageId { get; set; }

        public virtual System.Guid RequestId { get; set; }

        public virtual System.DateTime CreationDate { get; set; }

        public virtual bool FromUserToAgent { get; set; }

        /// <summary>
        /// This is nullable so that a message that answers nothing can carry no id.
        /// </summary>
        public virtual System.Nullable<System.Guid> ReplyToMessageId { get; set; }

        public virtual string Text { get; set; }

        public virtual bool IsRead { get; set; }

        public virtual System.Nullable<System.Guid> AgentId { get; set; }

        /// <summary>
        /// Only keys present with non-null values overwrite properties. A null or JSON-null input
        /// changes nothing.
        /// </summary>
        public virtual void DeserializeJson(Newtonsoft.Json.Linq.JToken inputObject)
        {
            if (inputObject != null && inputObject.Type != Newtonsoft.Json.Linq.JTokenType.Null)
            {
                // The key must match exactly, angle brackets and suffix included. A JSON null here
                // leaves AgentId as it was, which is null on a new instance.
                Newtonsoft.Json.Linq.JToken agentIdToken = inputObject["<AgentId>k__BackingField"];
                if (agentIdToken != null && agentIdToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    this.AgentId = ((System.Nullable<System.Guid>)agentIdToken);
                }
                Newtonsoft.Json.Linq.JToken creationDateToken = inputObject["<CreationDate>k__BackingField"];
                if (creationDateToken != null && creationDateToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    // Unlike ExtendedObject, this date is not relabelled as UTC and keeps the Kind
                    // Json.NET parsed.
                    this.CreationDate = ((System.DateTime)creationDateToken);
                }
                Newtonsoft.Json.Linq.JToken fromUserToAgentToken = inputObject["<FromUserToAgent>k__BackingField"];
                if (fromUserToAgentToken != null && fromUserToAgentToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    this.FromUserToAgent = ((bool)fromUserToAgentToken);
                }
                Newtonsoft.Json.Linq.JToken isReadToken = inputObject["<IsRead>k__BackingField"];
                if (isReadToken != null && isReadToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    this.IsRead = ((bool)isReadToken);
                }
                Newtonsoft.Json.Linq.JToken messageIdToken = inputObject["<MessageId>k__BackingField"];
                if (messageIdToken != null && messageIdToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    this.MessageId = ((System.Guid)messageIdToken);
                }
                Newtonsoft.Json.Linq.JToken replyToMessageIdToken = inputObject["<ReplyToMessageId>k__BackingField"];
                if (replyToMessageIdToken != null && replyToMessageIdToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    // As with AgentId, an explicit JSON null is skipped rather than clearing an
                    // earlier value.
                    this.ReplyToMessageId = ((System.Nullable<System.Guid>)replyToMessageIdToken);
                }
                Newtonsoft.Json.Linq.JToken requestIdToken = inputObject["<RequestId>k__BackingField"];
                if (requestIdToken != null && requestIdToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    // The Guid cast throws if the text is not a valid Guid.
                    this.RequestId = ((System.Guid)requestIdToken);
                }
                Newtonsoft.Json.Linq.JToken textToken = inputObject["<Text>k__BackingField"];
                if (textToken != null && textToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    this.Text = ((string)textToken);
                }
            }
        }
    }
}
