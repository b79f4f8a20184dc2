using System;
using System.Collections.Generic;
using Bellenex.Core.Services;
using Bellenex.XForm.Services;
using GALVANIX.VirtualAssistant.Api.Models;

namespace Bellenex.XForm.AppSettings
{
    /// <summary>
    /// Application constants and the signed-in user's state. The user id, the remote config date
    /// and the pending payloads are stored, so services read them while the app is not running.
    /// </summary>
    public class Settings
    {
        private readonly IServiceStorage _storage = new ServiceStorage();
        private List<string> _pendingPayloads;

        public Guid AssistantId { get; } = new Guid("3f2a9c84-5d1e-4b7a-9e26-0c8d1f4b6a53");

        public string AssistantName { get; } = "Bellenex";

        public string HockeyAppApiKey { get; } = "4d1c7e0a9b2f4c6e8a3d5b7f9e1c2a40";

        public string GoogleSenderId { get; } = "508213945517";

        public int RequestCode { get; } = 1000;

        /// <summary>
        /// Base of the web API; the BELLENEX_API_URL environment variable overrides it.
        /// </summary>
        public string ApiUrl => Environment.GetEnvironmentVariable("BELLENEX_API_URL") ?? "http://emea.api.virtualassistant.example/v2";

        public Guid UserId
        {
            get { return _storage.LoadData<Guid>(nameof(UserId)); }
            set { _storage.SaveData(nameof(UserId), value); }
        }

        public User User { get; set; }

        public DateTime DateRemoteConfig
        {
            get { return _storage.LoadData<DateTime>(nameof(DateRemoteConfig)); }
            set { _storage.SaveData(nameof(DateRemoteConfig), value); }
        }

        public List<RemoteConfig> RemoteConfigs { get; set; }

        /// <summary>
        /// The same list is returned until it is set again; setting it stores it.
        /// </summary>
        public List<string> PendingPayloads
        {
            get { return _pendingPayloads ?? (_pendingPayloads = _storage.LoadData<List<string>>(nameof(PendingPayloads)) ?? new List<string>()); }
            set
            {
                _pendingPayloads = value;
                _storage.SaveData(nameof(PendingPayloads), value);
            }
        }

        /// <summary>
        /// Forgets the user and everything stored for them.
        /// </summary>
        public void Clean()
        {
            _storage.ClearData();
            User = null;
            RemoteConfigs = null;
            _pendingPayloads = null;
        }
    }
}
