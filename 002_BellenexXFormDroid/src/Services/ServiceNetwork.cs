/*
 * Reports a connection only when Android sees an active connected network and a request to the
 * configured API url answers within 2.5 seconds.
 */
using Android.Net;
using Android.App;
using Bellenex.Core.Services;
using System;
using System.Net;

namespace Bellenex.XForm.Droid.Services
{
    public class ServiceNetwork : IServiceNetwork
    {
        private ConnectivityManager connectivity;
        protected ConnectivityManager Connectivity
        {
            get
            {
                // The ConnectivityManager is looked up once and then cached.
                return connectivity ?? (connectivity = Application.Context.GetSystemService(Android.Content.Context.ConnectivityService) as ConnectivityManager);
            }
        }


        public bool IsConnected()
        {
            try
            {
                if (Connectivity?.ActiveNetworkInfo?.IsConnected == true)
                {
                    var url = App.Settings.ApiUrl;
                    // Creating the HttpWebRequest
                    var request = WebRequest.Create(url) as HttpWebRequest;
                    // The timeout is in milliseconds. A timeout, an HTTP error status or any other
                    // exception makes the method return false.
                    request.Timeout = 2500;

                    // Getting the Web Response.
                    var response = request.GetResponse();
                    response.Close();
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
