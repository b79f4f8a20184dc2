using System.Collections.Generic;
using System.Linq;
using GALVANIX.VirtualAssistant.Api.Models;

namespace Bellenex.Core.Extensions
{
    public static class RemoteConfigExtensions
    {
        /// <summary>
        /// The configuration stored under the key, or null when the server sent none.
        /// </summary>
        public static RemoteConfig GetRemoteConfig(this IEnumerable<RemoteConfig> configs, string key)
        {
            return configs.FirstOrDefault(config => config.Key == key);
        }
    }
}
