/*
 * Models one user-profile property, made of a template id, a name, a type, a value and an
 * enum-values string, and fills it from JSON. The nested class offers two string constants to
 * compare with PropertyType. PropertyType itself is stored and read as free text, so values
 * outside the constants are kept as they are. As elsewhere, only present, non-null keys overwrite
 * properties.
 */
using global::Newtonsoft.Json.Linq;
using System;

namespace GALVANIX.VirtualAssistant.Api.Models
{
    public class ProfileProperty : BaseObject<System.Guid>
    {
        public ProfileProperty() { }

        public class ProfilePropertyTypes
        {
            /// <summary>
            /// These compare as exact, case-sensitive strings with the spaces included, so "One
            /// line text" would not match.
            /// </summary>
            public const string OneLineText = "One Line Text";
            public const string MultipleLinesText = "Multiple Lines Text";
        }

        public System.Guid ProfilePropertyTemplateId { get; set; }

        public string PropertyValue { get; set; }

        public string PropertyName { get; set; }

        public string PropertyType { get; set; }

        /// <summary>
        /// This is kept as one raw string. Nothing here splits it into separate values.
        /// </summary>
        public string EnumValues { get; set; }

        /// <summary>
        /// A null or JSON-null input leaves every property as it was.
        /// </summary>
        public virtual void DeserializeJson(Newtonsoft.Json.Linq.JToken inputObject)
        {
            if (inputObject != null && inputObject.Type != Newtonsoft.Json.Linq.JTokenType.Null)
            {
                Newtonsoft.Json.Linq.JToken enumValuesToken = inputObject["EnumValues"];
                if (enumValuesToken != null && enumValuesToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    this.EnumValues = ((string)enumValuesToken);
                }
                Newtonsoft.Json.Linq.JToken profilePropertyTemplateIdToken = inputObject["ProfilePropertyTemplateId"];
                if (profilePropertyTemplateIdToken != null && profilePropertyTemplateIdToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    // The Guid cast throws on malformed text.
                    this.ProfilePropertyTemplateId = ((System.Guid)profilePropertyTemplateIdToken);
                }
                Newtonsoft.Json.Linq.JToken propertyNameToken = inputObject["PropertyName"];
                if (propertyNameToken != null && propertyNameToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    this.PropertyName = ((string)propertyNameToken);
                }
                Newtonsoft.Json.Linq.JToken propertyTypeToken = inputObject["PropertyType"];
                if (propertyTypeToken != null && propertyTypeToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    this.PropertyType = ((string)propertyTypeToken);
                }
                Newtonsoft.Json.Linq.JToken propertyValueToken = inputObject["PropertyValue"];
                if (propertyValueToken != null && propertyValueToken.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    this.PropertyValue = ((string)propertyValueToken);
                }
            }
        }
    }
}
