/*
 * Account model holding identity, name, contact and language fields plus device and
 * profile-property lists, filled from a Json.NET token by DeserializeJson. Both lists are created
 * in the constructor and only appended to during parsing. DisplayName is built from FirstName and
 * LastName and marked JsonIgnore, so Json.NET serialization skips it; FirstName "Ann" with a null
 * LastName gives "Ann " because null joins as an empty string.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace GALVANIX.VirtualAssistant.Api.Models
{
	/// <summary>
	/// User Model
	/// </summary>
	public class User : BaseObject<Guid>
	{
		/// <summary>
		/// Identifiant
		/// </summary>
		public virtual Guid UserId { get; set; }

		/// <summary>
		/// Username
		/// </summary>
		public virtual string UserName { get; set; }

		/// <summary>
		/// Prénom
		/// </summary>
		public virtual string FirstName { get; set; }

		/// <summary>
		/// Nom de famille
		/// </summary>
		public virtual string LastName { get; set; }

		/// <summary>
		/// Email address
		/// </summary>
		public virtual string Email { get; set; }

		/// <summary>
		/// Date de création
		/// </summary>
		public virtual DateTime CreationDate { get;set; }

		/// <summary>
		/// User has been authorized
		/// </summary>
		public virtual bool IsAuthorized { get; set; }

		/// <summary>
		/// Identifiant Rlink
		/// </summary>
		public virtual string RLinkId { get; set; }

		/// <summary>
		/// Three separate optional phone numbers, each read from its own key; none is checked or
		/// normalized here.
		/// </summary>
		public virtual string PhoneNumber1 { get; set; }

		public virtual string PhoneNumber2 { get; set; }

		public virtual string PhoneNumber3 { get; set; }

		public virtual string ShortId { get; set; }

		/// <summary>
		/// Language preference as a plain string, read as is from the "PreferedLanguage" key,
		/// spelled the same way.
		/// </summary>
		public virtual string PreferedLanguage { get; set; }

		/// <summary>
		/// Liste des devices de l'utilisateurs
		/// </summary>
		public virtual List<Device> Devices { get; set; }

		/// <summary>
		/// Liste des propriétés de l'utilisateur
		/// </summary>
		public virtual List<ProfileProperty> ProfileProperties { get;set; }

		/// <summary>
		/// Nom utilisé
		/// </summary>
		[JsonIgnore]
		public virtual string DisplayName => FirstName + " " + LastName;

		/// <summary>
		/// Initializes a new instance of the <see cref="User"/> class.
		/// </summary>
		public User()
		{
			// Both lists exist from construction so DeserializeJson can Add to them; code that
			// assigns null to either makes the next parse of that array throw.
			Devices = new List<Device>();
			ProfileProperties = new List<ProfileProperty>();
		}

		/// <summary>
		/// Reads each of fifteen keys independently, so their order in the JSON and in this method
		/// does not matter. A missing or JSON-null key leaves the property unchanged, and a null
		/// input changes nothing.
		/// </summary>
		public virtual void DeserializeJson(JToken inputObject)
		{
			if (inputObject != null && inputObject.Type != JTokenType.Null)
			{
				JToken creationDateValue = inputObject["CreationDate"];
				if (creationDateValue != null && creationDateValue.Type != JTokenType.Null)
				{
					// Json.NET converts the token to DateTime; a token it cannot convert, such as
					// an object, throws.
					CreationDate = ((DateTime)creationDateValue);
				}
				JToken devicesArray = inputObject["Devices"];
				if (devicesArray != null && devicesArray.Type != JTokenType.Null)
				{
					// Devices from the JSON are appended, so parsing twice into one User doubles
					// the list; a non-array token throws InvalidCastException.
					foreach (JToken devicesValue in ((JArray)devicesArray))
					{
						Device deviceInstance = new Device();
						deviceInstance.DeserializeJson(devicesValue);
						Devices.Add(deviceInstance);
					}
				}
				JToken emailValue = inputObject["Email"];
				if (emailValue != null && emailValue.Type != JTokenType.Null)
				{
					Email = ((string)emailValue);
				}
				JToken firstNameValue = inputObject["FirstName"];
				if (firstNameValue != null && firstNameValue.Type != JTokenType.Null)
				{
					FirstName = ((string)firstNameValue);
				}
				JToken isAuthorizedValue = inputObject["IsAuthorized"];
				if (isAuthorizedValue != null && isAuthorizedValue.Type != JTokenType.Null)
				{
					// An absent or null "IsAuthorized" keeps the current flag, false on a new
					// User.
					IsAuthorized = ((bool)isAuthorizedValue);
				}
				JToken lastNameValue = inputObject["LastName"];
				if (lastNameValue != null && lastNameValue.Type != JTokenType.Null)
				{
					LastName = ((string)lastNameValue);
				}
				JToken phoneNumber1Value = inputObject["PhoneNumber1"];
				if (phoneNumber1Value != null && phoneNumber1Value.Type != JTokenType.Null)
				{
					PhoneNumber1 = ((string)phoneNumber1Value);
				}
				JToken phoneNumber2Value = inputObject["PhoneNumber2"];
				if (phoneNumber2Value != null && phoneNumber2Value.Type != JTokenType.Null)
				{
					PhoneNumber2 = ((string)phoneNumber2Value);
				}
				JToken phoneNumber3Value = inputObject["PhoneNumber3"];
				if (phoneNumber3Value != null && phoneNumber3Value.Type != JTokenType.Null)
				{
					PhoneNumber3 = ((string)phoneNumber3Value);
				}
				JToken profilePropertiesArray = inputObject["ProfileProperties"];
				if (profilePropertiesArray != null && profilePropertiesArray.Type != JTokenType.Null)
				{
					// Same append rule as Devices: each element becomes a new ProfileProperty
					// added after any existing ones.
					foreach (JToken profilePropertiesValue in ((JArray)profilePropertiesArray))
					{
						ProfileProperty profilePropertyInstance = new ProfileProperty();
						profilePropertyInstance.DeserializeJson(profilePropertiesValue);
						ProfileProperties.Add(profilePropertyInstance);
					}
				}
				JToken rLinkIdValue = inputObject["RLinkId"];
				if (rLinkIdValue != null && rLinkIdValue.Type != JTokenType.Null)
				{
					RLinkId = ((string)rLinkIdValue);
				}
				JToken shortIdValue = inputObject["ShortId"];
				if (shortIdValue != null && shortIdValue.Type != JTokenType.Null)
				{
					ShortId = ((string)shortIdValue);
				}
				JToken preferedLanguageValue = inputObject["PreferedLanguage"];
				if (preferedLanguageValue != null && preferedLanguageValue.Type != JTokenType.Null)
				{
					PreferedLanguage = ((string)preferedLanguageValue);
				}
				JToken userIdValue = inputObject["UserId"];
				if (userIdValue != null && userIdValue.Type != JTokenType.Null)
				{
					// Json.NET converts the token to Guid; without a non-null "UserId" the
					// property keeps its previous value.
					UserId = ((Guid)userIdValue);
				}
				JToken userNameValue = inputObject["UserName"];
				if (userNameValue != null && userNameValue.Type != JTokenType.Null)
				{
					UserName = ((string)userNameValue);
				}
			}
		}
	}
}
