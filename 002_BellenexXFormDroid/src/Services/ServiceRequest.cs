/*
 * Posts form-encoded values to a url and returns the reply body as UTF-8 text, or deserialized
 * from JSON. The object overloads send a single field named after the parameter's runtime type,
 * holding the object serialized to JSON. The pair overloads send each pair as its own field.
 * Network and HTTP errors are rethrown to the caller.
 */
using Bellenex.Core.Services;
using Bellenex.XForm.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace Bellenex.XForm.Droid.Services
{
    public class ServiceRequest : IServiceRequest
    {
        public async Task<string> GetJsonResult(string uri, object parameter)
        {
            byte[] response = null;
            using (var client = new WebClient())
            {
                try
                {
                    var param = new NameValueCollection();
                    // An instance of class Foo is posted as Foo=<its JSON>; a null parameter
                    // throws at GetType.
                    param.Add(parameter.GetType().Name, HelperJson.Serialize(parameter));

                    // UploadValuesTaskAsync sends a POST with application/x-www-form-urlencoded
                    // values.
                    response = await client.UploadValuesTaskAsync(uri, param);
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            if (response != null)
            {
                return Encoding.UTF8.GetString(response, 0, response.Length);
            }
            // The empty string is returned only when no response bytes came back.
            return string.Empty;   
        }

        public async Task<T> GetJsonResult<T>(string uri, object parameter)
        {
            string json = await GetJsonResult(uri, parameter);
            // Whatever text came back is deserialized as-is, including an empty reply.
            return HelperJson.Deserialize<T>(json);
        }

        public async Task<string> GetJsonResult(string uri, List<KeyValuePair<string, string>> pairs)
        {
            byte[] response = null;
            using (var client = new WebClient())
            {
                try
                {
                    var param = new NameValueCollection();
                    foreach (var item in pairs)
                    {
                        // A key given twice is sent once, with its values joined by commas (a=1
                        // and a=2 become a=1,2 before URL encoding).
                        param.Add(item.Key, item.Value);
                    }

                    response = await client.UploadValuesTaskAsync(uri, param);
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            if (response != null)
            {
                return Encoding.UTF8.GetString(response, 0, response.Length);
            }
            return string.Empty;
        }

        public async Task<T> GetJsonResult<T>(string uri, List<KeyValuePair<string, string>> pairs)
        {
            string json = await GetJsonResult(uri, pairs);
            return HelperJson.Deserialize<T>(json);
        }
    }
}
