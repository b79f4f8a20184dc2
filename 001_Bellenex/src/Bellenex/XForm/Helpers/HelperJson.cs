/*
 * Wraps Json.NET with default settings; ServiceStorage uses it for typed saves and loads.
 */
using Newtonsoft.Json;

namespace Bellenex.XForm.Helpers
{
    public static class HelperJson
    {
        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        /// <summary>
        /// An empty string gives default(T).
        /// </summary>
        public static T Deserialize<T>(string json)
        {
            // Null also gives default(T); text that is not valid JSON throws from Json.NET.
            return string.IsNullOrEmpty(json) ? default(T) : JsonConvert.DeserializeObject<T>(json);
        }
    }
}
