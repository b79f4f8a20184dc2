// Stand-in for the virtual-assistant web API (GALVANIX.VirtualAssistant.Api server): the in-memory
// state, seeded from seed.json, and the operations of /api/Users, /api/RemoteConfigs and
// /api/Requests. Each operation reads the posted parameters and answers the result envelope
// (IsSuccess, ErrorCode, ErrorId, ErrorMessage, Value / Values / MaxCount).
//
// Conventions:
// - Every call must carry the seeded AssistantId, else IsSuccess false (UNKNOWN_ASSISTANT).
// - IsSuccess false means the call could not be carried out (unknown id, wrong credentials,
//   invalid input); no Value is sent then. A Boolean Value false means "done, the answer is no"
//   (ChangePassword with a wrong old password, CheckContactCode with a wrong code, an e-mail
//   that is taken).
// - Contact codes: CheckContact records for the contact the code ContactCode(contact): the sum,
//   over the characters c at index i of the trimmed, lower-cased contact, of (i + 1) * c, modulo
//   1 000 000, written with 6 digits. CheckContactCode compares the code given with it and
//   forgets it once matched.
// - Notifications are the unread agent messages of the user's requests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace VirtualAssistantApi
{
    internal sealed class BadRequestException : Exception
    {
        public BadRequestException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A posted JSON object, read with case-insensitive keys; enums by name or number.
    /// </summary>
    internal sealed class Body
    {
        private readonly JsonObject _json;

        public Body(JsonObject json)
        {
            _json = json;
        }

        public static Body Parse(string text)
        {
            JsonNode node;
            try
            {
                node = JsonNode.Parse(text, new JsonNodeOptions { PropertyNameCaseInsensitive = true });
            }
            catch (Exception ex)
            {
                throw new BadRequestException("The body is not valid JSON: " + ex.Message);
            }
            return new Body(node as JsonObject ?? throw new BadRequestException("The body must be a JSON object."));
        }

        public string Text(string name)
        {
            JsonNode node = _json[name];
            if (node == null)
            {
                return null;
            }
            if (node is not JsonValue value)
            {
                throw new BadRequestException($"'{name}' must be a single value.");
            }
            return value.GetValueKind() == JsonValueKind.String ? value.GetValue<string>() : value.ToJsonString();
        }

        public Guid Guid(string name)
        {
            string text = Text(name);
            if (text == null)
            {
                return System.Guid.Empty;
            }
            return System.Guid.TryParse(text, out Guid id) ? id : throw new BadRequestException($"'{name}' is not a Guid.");
        }

        public int Int(string name, int missing)
        {
            string text = Text(name);
            if (text == null)
            {
                return missing;
            }
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int number) ? number : throw new BadRequestException($"'{name}' is not an integer.");
        }

        public decimal? Decimal(string name)
        {
            string text = Text(name);
            if (text == null)
            {
                return null;
            }
            return decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal number) ? number : throw new BadRequestException($"'{name}' is not a number.");
        }

        /// <summary>
        /// The index of the member, given by name (any case) or by number; missing gives 0.
        /// </summary>
        public int Enum(string name, string[] members)
        {
            string text = Text(name);
            if (text == null)
            {
                return 0;
            }
            if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int number) && number >= 0 && number < members.Length)
            {
                return number;
            }
            int index = Array.FindIndex(members, m => string.Equals(m, text, StringComparison.OrdinalIgnoreCase));
            return index >= 0 ? index : throw new BadRequestException($"'{name}' is not one of {string.Join(", ", members)}.");
        }

        public List<Guid> Guids(string name)
        {
            JsonNode node = _json[name];
            if (node == null)
            {
                return new List<Guid>();
            }
            if (node is not JsonArray array)
            {
                throw new BadRequestException($"'{name}' must be an array.");
            }
            return array.Select(item => item is JsonValue v && System.Guid.TryParse(v.ToString(), out Guid id) ? id : throw new BadRequestException($"'{name}' must hold Guids.")).ToList();
        }
    }

    /// <summary>
    /// The shape of seed.json, and the state kept.
    /// </summary>
    internal sealed class Seed
    {
        public Guid AssistantId { get; set; }
        public List<UserRecord> Users { get; set; } = new List<UserRecord>();
        public List<ConfigRecord> RemoteConfigs { get; set; } = new List<ConfigRecord>();
        public List<RequestRecord> Requests { get; set; } = new List<RequestRecord>();
    }

    internal sealed class UserRecord
    {
        public Guid UserId { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PhoneNumber1 { get; set; }
        public string PreferedLanguage { get; set; }
        public DateTime CreationDate { get; set; }
        public List<(string Login, string Passkey)> Credentials { get; } = new List<(string Login, string Passkey)>();
        public List<DeviceRecord> Devices { get; } = new List<DeviceRecord>();
    }

    internal sealed class DeviceRecord
    {
        public Guid DeviceId { get; set; }
        public Guid ApplicationId { get; set; }
        public int DeviceType { get; set; }
        public string DeviceToken { get; set; }
    }

    internal sealed class ConfigRecord
    {
        public string Key { get; set; }
        public DateTime UpdateDate { get; set; }
        public List<ConfigValue> Values { get; set; } = new List<ConfigValue>();
    }

    internal sealed class ConfigValue
    {
        public int Type { get; set; }
        public string Value { get; set; }
    }

    internal sealed class RequestRecord
    {
        public Guid RequestId { get; set; }
        public Guid UserId { get; set; }
        public string Object { get; set; }
        public string Description { get; set; }
        public string Language { get; set; }
        public int RequestType { get; set; }
        public decimal? Latitude { get; set; }
        public decimal? Longitude { get; set; }
        public int? FeedbackNote { get; set; }
        public string FeedbackComment { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime LastUpdate { get; set; }
        public List<MessageRecord> Messages { get; set; } = new List<MessageRecord>();
    }

    internal sealed class MessageRecord
    {
        public Guid MessageId { get; set; }
        public Guid RequestId { get; set; }
        public Guid? ReplyToMessageId { get; set; }
        public Guid? AgentId { get; set; }
        public DateTime CreationDate { get; set; }
        public bool FromUserToAgent { get; set; }
        public bool IsRead { get; set; }
        public string Text { get; set; }
        public List<AttachmentRecord> Attachments { get; set; } = new List<AttachmentRecord>();
    }

    internal sealed class AttachmentRecord
    {
        public Guid AttachmentId { get; set; }
        public string FileName { get; set; }
        public string Type { get; set; }
        public string Description { get; set; }
        public DateTime CreationDate { get; set; }
        public byte[] Content { get; set; }
    }

    internal sealed class Store
    {
        private static readonly string[] CredentialTypes = { "USERNAME_PASSWORD" };
        private static readonly string[] ContactTypes = { "EMAIL", "PHONE" };
        private static readonly string[] DeviceTypes = { "Android", "iOS" };

        private readonly Guid _assistantId;
        private readonly List<UserRecord> _users;
        private readonly List<ConfigRecord> _configs;
        private readonly List<RequestRecord> _requests;
        private readonly Dictionary<string, string> _codesSent = new Dictionary<string, string>();
        private readonly Dictionary<string, Func<Body, JsonObject>> _operations;

        public List<string> ResetLinksSentTo { get; } = new List<string>();

        public Store(string seedPath)
        {
            Seed seed = JsonSerializer.Deserialize<Seed>(File.ReadAllText(seedPath));
            _assistantId = seed.AssistantId;
            _users = seed.Users;
            _configs = seed.RemoteConfigs;
            _requests = seed.Requests;
            _requests.ForEach(r => r.Messages.ForEach(m => m.RequestId = r.RequestId));
            _operations = new Dictionary<string, Func<Body, JsonObject>>(StringComparer.OrdinalIgnoreCase)
            {
                ["Users/AddAuthentication"] = AddAuthentication,
                ["Users/Authenticate"] = Authenticate,
                ["Users/ChangePassword"] = ChangePassword,
                ["Users/CheckContact"] = CheckContact,
                ["Users/CheckContactCode"] = CheckContactCode,
                ["Users/CheckEmailAvailability"] = CheckEmailAvailability,
                ["Users/RegisterUser"] = RegisterUser,
                ["Users/SendResetLink"] = SendResetLink,
                ["Users/SetDevice"] = SetDevice,
                ["Users/UpdateUser"] = UpdateUser,
                ["RemoteConfigs/GetConfig"] = GetConfig,
                ["RemoteConfigs/GetConfigDate"] = GetConfigDate,
                ["Requests/AddMessage"] = AddMessage,
                ["Requests/CreateRequest"] = CreateRequest,
                ["Requests/DeleteRequest"] = DeleteRequest,
                ["Requests/GetAttachment"] = GetAttachment,
                ["Requests/GetMessages"] = GetMessages,
                ["Requests/GetPagedRequests"] = GetPagedRequests,
                ["Requests/GetRequest"] = GetRequest,
                ["Requests/GetRequests"] = GetRequests,
                ["Requests/GetRequestsNotifications"] = GetRequestsNotifications,
                ["Requests/RequestFeedback"] = RequestFeedback,
                ["Requests/UpdateRequestsNotifications"] = UpdateRequestsNotifications,
            };
        }

        public static string ContactCode(string contact)
        {
            string text = (contact ?? string.Empty).Trim().ToLowerInvariant();
            long sum = 0;
            for (int i = 0; i < text.Length; i++)
            {
                sum += (i + 1) * (long)text[i];
            }
            return (sum % 1000000).ToString("D6", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The operation at "Controller/Operation", or null when there is none.
        /// </summary>
        public Func<Body, JsonObject> Find(string controller, string operation)
        {
            if (!_operations.TryGetValue(controller + "/" + operation, out Func<Body, JsonObject> run))
            {
                return null;
            }
            return body => body.Guid("AssistantId") == _assistantId ? run(body) : Fail("UNKNOWN_ASSISTANT", "Unknown assistant id.");
        }

        // Users

        private JsonObject AddAuthentication(Body b)
        {
            b.Enum("CredentialType", CredentialTypes);
            UserRecord user = FindUser(b.Guid("UserId"));
            string login = b.Text("Login"), passkey = b.Text("Passkey");
            if (user == null)
            {
                return Fail("UNKNOWN_USER", "Unknown user.");
            }
            if (string.IsNullOrWhiteSpace(login) || string.IsNullOrEmpty(passkey))
            {
                return Fail("INVALID_INPUT", "Login and Passkey are required.");
            }
            UserRecord owner = LoginOwner(login);
            if (owner != null && owner != user)
            {
                return Fail("LOGIN_TAKEN", "This login belongs to another user.");
            }
            user.Credentials.RemoveAll(c => Same(c.Login, login));
            user.Credentials.Add((login.Trim(), passkey));
            return Ok(true);
        }

        private JsonObject Authenticate(Body b)
        {
            b.Enum("CredentialType", CredentialTypes);
            string login = b.Text("Email"), passkey = b.Text("Passkey");
            UserRecord user = LoginOwner(login);
            bool accepted = user != null && passkey != null
                && ((Same(user.Email, login) && user.Password == passkey) || user.Credentials.Any(c => Same(c.Login, login) && c.Passkey == passkey));
            return accepted ? Ok(UserJson(user)) : Fail("INVALID_CREDENTIALS", "Unknown e-mail or wrong password.");
        }

        private JsonObject ChangePassword(Body b)
        {
            b.Enum("CredentialType", CredentialTypes);
            UserRecord user = FindUser(b.Guid("UserId"));
            string oldPassword = b.Text("OldPassword"), newPassword = b.Text("NewPassword");
            if (user == null)
            {
                return Fail("UNKNOWN_USER", "Unknown user.");
            }
            if (string.IsNullOrEmpty(newPassword))
            {
                return Fail("INVALID_INPUT", "NewPassword is required.");
            }
            if (user.Password != oldPassword)
            {
                JsonObject refused = Ok(false);
                refused["ErrorCode"] = "WRONG_PASSWORD";
                refused["ErrorMessage"] = "The old password is wrong.";
                return refused;
            }
            user.Password = newPassword;
            return Ok(true);
        }

        private JsonObject CheckContact(Body b)
        {
            int type = b.Enum("ContactType", ContactTypes);
            string contact = b.Text("Contact");
            if (string.IsNullOrWhiteSpace(contact) || (type == 0 && !contact.Contains('@')))
            {
                return Fail("INVALID_INPUT", "A valid contact is required.");
            }
            _codesSent[ContactTypes[type] + ":" + contact.Trim().ToLowerInvariant()] = ContactCode(contact);
            return Ok(true);
        }

        private JsonObject CheckContactCode(Body b)
        {
            int type = b.Enum("ContactType", ContactTypes);
            string contact = b.Text("Contact"), code = b.Text("Code");
            string key = ContactTypes[type] + ":" + (contact ?? string.Empty).Trim().ToLowerInvariant();
            if (!_codesSent.TryGetValue(key, out string sent))
            {
                return Fail("NO_CODE_SENT", "No code was sent to this contact.");
            }
            bool match = code != null && code.Trim() == sent;
            if (match)
            {
                _codesSent.Remove(key);
            }
            return Ok(match);
        }

        private JsonObject CheckEmailAvailability(Body b)
        {
            string email = b.Text("Email");
            if (string.IsNullOrWhiteSpace(email) || !email.Contains('@'))
            {
                return Fail("INVALID_INPUT", "A valid e-mail is required.");
            }
            return Ok(LoginOwner(email) == null);
        }

        private JsonObject RegisterUser(Body b)
        {
            b.Enum("CredentialType", CredentialTypes);
            string email = b.Text("Email"), password = b.Text("Password");
            if (string.IsNullOrWhiteSpace(email) || !email.Contains('@') || string.IsNullOrEmpty(password))
            {
                return Fail("INVALID_INPUT", "A valid e-mail and a password are required.");
            }
            if (LoginOwner(email) != null)
            {
                return Fail("EMAIL_TAKEN", "This e-mail is already registered.");
            }
            var user = new UserRecord { UserId = System.Guid.NewGuid(), Email = email.Trim(), Password = password, CreationDate = DateTime.UtcNow };
            _users.Add(user);
            return Ok(UserJson(user));
        }

        private JsonObject SendResetLink(Body b)
        {
            int type = b.Enum("ContactType", ContactTypes);
            string contact = b.Text("Contact");
            Guid userId = b.Guid("UserId");
            UserRecord user = string.IsNullOrWhiteSpace(contact) ? null
                : type == 0 ? _users.FirstOrDefault(u => Same(u.Email, contact))
                : _users.FirstOrDefault(u => Digits(u.PhoneNumber1).Length > 0 && Digits(u.PhoneNumber1) == Digits(contact));
            if (user == null || (userId != System.Guid.Empty && user.UserId != userId))
            {
                return Fail("UNKNOWN_CONTACT", "No account has this contact.");
            }
            ResetLinksSentTo.Add(contact.Trim());
            return Envelope(true, null, null);
        }

        private JsonObject SetDevice(Body b)
        {
            UserRecord user = FindUser(b.Guid("UserId"));
            Guid applicationId = b.Guid("ApplicationId");
            int deviceType = b.Enum("DeviceType", DeviceTypes);
            string token = b.Text("DeviceToken");
            if (user == null)
            {
                return Fail("UNKNOWN_USER", "Unknown user.");
            }
            if (string.IsNullOrWhiteSpace(token))
            {
                return Fail("INVALID_INPUT", "DeviceToken is required.");
            }
            DeviceRecord device = user.Devices.Find(d => d.ApplicationId == applicationId && d.DeviceType == deviceType);
            if (device == null)
            {
                device = new DeviceRecord { DeviceId = System.Guid.NewGuid(), ApplicationId = applicationId, DeviceType = deviceType };
                user.Devices.Add(device);
            }
            device.DeviceToken = token;
            return Ok(true);
        }

        private JsonObject UpdateUser(Body b)
        {
            b.Enum("CredentialType", CredentialTypes);
            UserRecord user = FindUser(b.Guid("UserId"));
            string email = b.Text("Email");
            if (user == null)
            {
                return Fail("UNKNOWN_USER", "Unknown user.");
            }
            if (user.Password != b.Text("Password"))
            {
                return Fail("WRONG_PASSWORD", "The password is wrong.");
            }
            if (email != null)
            {
                UserRecord owner = LoginOwner(email);
                if (string.IsNullOrWhiteSpace(email) || !email.Contains('@'))
                {
                    return Fail("INVALID_INPUT", "A valid e-mail is required.");
                }
                if (owner != null && owner != user)
                {
                    return Fail("EMAIL_TAKEN", "This e-mail is already registered.");
                }
                user.Email = email.Trim();
            }
            user.FirstName = b.Text("FirstName") ?? user.FirstName;
            user.LastName = b.Text("LastName") ?? user.LastName;
            user.PhoneNumber1 = b.Text("PhoneNumber") ?? user.PhoneNumber1;
            user.PreferedLanguage = b.Text("Language") ?? user.PreferedLanguage;
            return Ok(UserJson(user));
        }

        // Remote configs

        private JsonObject GetConfig(Body b)
        {
            return OkSet(_configs.Select(ConfigJson));
        }

        private JsonObject GetConfigDate(Body b)
        {
            ConfigRecord newest = _configs.OrderByDescending(c => c.UpdateDate).FirstOrDefault();
            return newest == null ? Fail("NO_CONFIG", "There is no remote config.") : Ok(ConfigJson(newest));
        }

        // Requests

        private JsonObject AddMessage(Body b)
        {
            RequestRecord request = FindRequest(b.Guid("RequestId"));
            string text = b.Text("Message");
            if (request == null)
            {
                return Fail("UNKNOWN_REQUEST", "Unknown request.");
            }
            if (string.IsNullOrWhiteSpace(text))
            {
                return Fail("INVALID_INPUT", "Message is required.");
            }
            var message = new MessageRecord { MessageId = System.Guid.NewGuid(), RequestId = request.RequestId, CreationDate = DateTime.UtcNow, FromUserToAgent = true, Text = text };
            request.Messages.Add(message);
            request.LastUpdate = message.CreationDate;
            return Ok(MessageJson(message));
        }

        private JsonObject CreateRequest(Body b)
        {
            UserRecord user = FindUser(b.Guid("UserId"));
            string subject = b.Text("Subject"), description = b.Text("Description");
            var request = new RequestRecord
            {
                RequestId = System.Guid.NewGuid(), Object = subject, Description = description, RequestType = b.Int("RequestType", 0),
                Latitude = b.Decimal("Latitude"), Longitude = b.Decimal("Longitude"), CreationDate = DateTime.UtcNow
            };
            if (user == null)
            {
                return Fail("UNKNOWN_USER", "Unknown user.");
            }
            if (string.IsNullOrWhiteSpace(subject) && string.IsNullOrWhiteSpace(description))
            {
                return Fail("INVALID_INPUT", "Subject or Description is required.");
            }
            request.UserId = user.UserId;
            request.Language = user.PreferedLanguage;
            request.LastUpdate = request.CreationDate;
            _requests.Add(request);
            return Ok(RequestJson(request));
        }

        private JsonObject DeleteRequest(Body b)
        {
            RequestRecord request = FindRequest(b.Guid("RequestId"));
            if (request == null)
            {
                return Fail("UNKNOWN_REQUEST", "Unknown request.");
            }
            _requests.Remove(request);
            return Ok(true);
        }

        private JsonObject GetAttachment(Body b)
        {
            Guid id = b.Guid("AttachmentId");
            string type = b.Text("AttachmentType");
            AttachmentRecord attachment = _requests.SelectMany(r => r.Messages).SelectMany(m => m.Attachments).FirstOrDefault(a => a.AttachmentId == id);
            if (attachment == null || !(string.IsNullOrEmpty(type) || Same(type, "ExtendedObject")))
            {
                return Fail("UNKNOWN_ATTACHMENT", "Unknown attachment.");
            }
            return Ok(AttachmentJson(attachment, true));
        }

        private JsonObject GetMessages(Body b)
        {
            RequestRecord request = FindRequest(b.Guid("RequestId"));
            return request == null ? Fail("UNKNOWN_REQUEST", "Unknown request.") : OkSet(request.Messages.OrderBy(m => m.CreationDate).Select(MessageJson));
        }

        private JsonObject GetPagedRequests(Body b)
        {
            UserRecord user = FindUser(b.Guid("UserId"));
            int pageIndex = b.Int("PageIndex", 0), pageSize = b.Int("PageSize", 0);
            if (user == null)
            {
                return Fail("UNKNOWN_USER", "Unknown user.");
            }
            if (pageIndex < 0 || pageSize <= 0)
            {
                return Fail("INVALID_INPUT", "PageIndex must be 0 or more and PageSize more than 0.");
            }
            List<RequestRecord> all = RequestsOf(user);
            JsonObject result = OkSet(all.Skip(pageIndex * pageSize).Take(pageSize).Select(RequestJson));
            result["MaxCount"] = all.Count;
            return result;
        }

        private JsonObject GetRequest(Body b)
        {
            RequestRecord request = FindRequest(b.Guid("RequestId"));
            return request == null ? Fail("UNKNOWN_REQUEST", "Unknown request.") : Ok(RequestJson(request));
        }

        private JsonObject GetRequests(Body b)
        {
            UserRecord user = FindUser(b.Guid("UserId"));
            return user == null ? Fail("UNKNOWN_USER", "Unknown user.") : OkSet(RequestsOf(user).Select(RequestJson));
        }

        private JsonObject GetRequestsNotifications(Body b)
        {
            UserRecord user = FindUser(b.Guid("UserId"));
            if (user == null)
            {
                return Fail("UNKNOWN_USER", "Unknown user.");
            }
            IEnumerable<JsonNode> notifications = RequestsOf(user)
                .SelectMany(r => r.Messages.Where(m => !m.FromUserToAgent && !m.IsRead).Select(m => (Request: r, Message: m)))
                .OrderByDescending(n => n.Message.CreationDate)
                .Select(n => new JsonObject
                {
                    ["Title"] = n.Request.Object, ["Body"] = n.Message.Text, ["Date"] = Iso(n.Message.CreationDate), ["RequestId"] = n.Request.RequestId.ToString()
                });
            return OkSet(notifications);
        }

        private JsonObject RequestFeedback(Body b)
        {
            UserRecord user = FindUser(b.Guid("UserId"));
            RequestRecord request = FindRequest(b.Guid("RequestId"));
            int note = b.Int("FeedbackNote", -1);
            string comment = b.Text("FeedbackComment");
            if (user == null)
            {
                return Fail("UNKNOWN_USER", "Unknown user.");
            }
            if (request == null || request.UserId != user.UserId)
            {
                return Fail("UNKNOWN_REQUEST", "Unknown request for this user.");
            }
            request.FeedbackNote = note >= 0 ? note : request.FeedbackNote;
            request.FeedbackComment = comment ?? request.FeedbackComment;
            return Ok(true);
        }

        private JsonObject UpdateRequestsNotifications(Body b)
        {
            UserRecord user = FindUser(b.Guid("UserId"));
            List<Guid> ids = b.Guids("MessageIds");
            if (user == null)
            {
                return Fail("UNKNOWN_USER", "Unknown user.");
            }
            List<MessageRecord> messages = RequestsOf(user).SelectMany(r => r.Messages).Where(m => ids.Contains(m.MessageId)).ToList();
            if (messages.Count != ids.Distinct().Count())
            {
                return Fail("UNKNOWN_MESSAGE", "A message id is not one of this user's messages.");
            }
            messages.ForEach(m => m.IsRead = true);
            return Ok(true);
        }

        // Look-ups

        private UserRecord FindUser(Guid id) => _users.Find(u => u.UserId == id);

        private RequestRecord FindRequest(Guid id) => _requests.Find(r => r.RequestId == id);

        private UserRecord LoginOwner(string login) => login == null ? null : _users.Find(u => Same(u.Email, login) || u.Credentials.Any(c => Same(c.Login, login)));

        private List<RequestRecord> RequestsOf(UserRecord user) => _requests.Where(r => r.UserId == user.UserId).OrderByDescending(r => r.LastUpdate).ToList();

        private static bool Same(string a, string b) => a != null && b != null && string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);

        private static string Digits(string text) => new string((text ?? string.Empty).Where(char.IsDigit).ToArray());

        // Replies

        private static string Iso(DateTime date) => DateTime.SpecifyKind(date, DateTimeKind.Utc).ToString("o", CultureInfo.InvariantCulture);

        public static JsonObject Envelope(bool success, string errorCode, string errorMessage)
        {
            return new JsonObject
            {
                ["IsSuccess"] = success,
                ["ErrorCode"] = errorCode,
                ["ErrorId"] = success ? null : System.Guid.NewGuid().ToString(),
                ["ErrorMessage"] = errorMessage,
            };
        }

        public static JsonObject Fail(string errorCode, string errorMessage) => Envelope(false, errorCode, errorMessage);

        private static JsonObject Ok(JsonNode value)
        {
            JsonObject result = Envelope(true, null, null);
            result["Value"] = value;
            return result;
        }

        private static JsonObject OkSet(IEnumerable<JsonNode> values)
        {
            JsonObject result = Envelope(true, null, null);
            result["Values"] = new JsonArray(values.ToArray());
            return result;
        }

        private static JsonObject UserJson(UserRecord u)
        {
            return new JsonObject
            {
                ["UserId"] = u.UserId.ToString(), ["UserName"] = u.Email, ["FirstName"] = u.FirstName, ["LastName"] = u.LastName,
                ["Email"] = u.Email, ["CreationDate"] = Iso(u.CreationDate), ["IsAuthorized"] = true, ["RLinkId"] = null,
                ["PhoneNumber1"] = u.PhoneNumber1, ["PhoneNumber2"] = null, ["PhoneNumber3"] = null, ["ShortId"] = null,
                ["PreferedLanguage"] = u.PreferedLanguage,
                ["Devices"] = new JsonArray(u.Devices.Select(d => (JsonNode)new JsonObject
                {
                    ["DeviceId"] = d.DeviceId.ToString(), ["UserId"] = u.UserId.ToString(), ["DeviceType"] = d.DeviceType, ["DeviceToken"] = d.DeviceToken
                }).ToArray()),
                ["ProfileProperties"] = new JsonArray(),
            };
        }

        private static JsonObject ConfigJson(ConfigRecord c)
        {
            return new JsonObject
            {
                ["Key"] = c.Key,
                ["Values"] = new JsonArray(c.Values.Select(v => (JsonNode)new JsonObject { ["Type"] = v.Type, ["Value"] = v.Value }).ToArray()),
            };
        }

        /// <summary>
        /// A message under both key forms: plain names and "&lt;Name&gt;k__BackingField".
        /// </summary>
        private static JsonObject MessageJson(MessageRecord m)
        {
            var fields = new (string Name, JsonNode Value)[]
            {
                ("MessageId", m.MessageId.ToString()), ("RequestId", m.RequestId.ToString()), ("CreationDate", Iso(m.CreationDate)),
                ("FromUserToAgent", m.FromUserToAgent), ("ReplyToMessageId", m.ReplyToMessageId?.ToString()), ("Text", m.Text),
                ("IsRead", m.IsRead), ("AgentId", m.AgentId?.ToString()),
            };
            var json = new JsonObject();
            foreach ((string name, JsonNode value) in fields)
            {
                json[name] = value;
                json["<" + name + ">k__BackingField"] = value?.DeepClone();
            }
            return json;
        }

        private static JsonObject AttachmentJson(AttachmentRecord a, bool withContent)
        {
            var json = new JsonObject
            {
                ["ExtendedObjectAttachmentId"] = a.AttachmentId.ToString(), ["FileName"] = a.FileName, ["CreationDate"] = Iso(a.CreationDate),
                ["Description"] = a.Description, ["Type"] = a.Type,
            };
            if (withContent)
            {
                json["FileContent"] = Convert.ToBase64String(a.Content);
            }
            return json;
        }

        /// <summary>
        /// A request with its thread as extended objects of Type "Message", each carrying the
        /// message as JSON text in JsonObject and its attachments without their content.
        /// </summary>
        private static JsonObject RequestJson(RequestRecord r)
        {
            var json = new JsonObject
            {
                ["RequestId"] = r.RequestId.ToString(), ["Object"] = r.Object, ["Description"] = r.Description,
                ["CreationDate"] = Iso(r.CreationDate), ["LastUpdate"] = Iso(r.LastUpdate), ["FeedbackComment"] = r.FeedbackComment,
                ["Latitude"] = r.Latitude, ["Longitude"] = r.Longitude, ["Language"] = r.Language,
                ["Messages"] = new JsonArray(r.Messages.OrderBy(m => m.CreationDate).Select(m => (JsonNode)new JsonObject
                {
                    ["ExtendedObjectId"] = m.MessageId.ToString(), ["CreationDate"] = Iso(m.CreationDate), ["UserCreationDate"] = Iso(m.CreationDate),
                    ["Attachments"] = new JsonArray(m.Attachments.Select(a => (JsonNode)AttachmentJson(a, false)).ToArray()),
                    ["Type"] = "Message", ["JsonObject"] = MessageJson(m).ToJsonString(ApiServer.JsonOptions), ["IsRead"] = m.IsRead,
                    ["FromUserToAgent"] = m.FromUserToAgent,
                }).ToArray()),
            };
            if (r.FeedbackNote.HasValue)
            {
                json["FeedbackNote"] = r.FeedbackNote.Value;
            }
            return json;
        }
    }
}
