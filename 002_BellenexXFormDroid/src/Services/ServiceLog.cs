using System;
using System.Collections.Generic;
using Bellenex.Core.Services;

namespace Bellenex.XForm.Droid.Services
{
    public class ServiceLog : IServiceLog
    {
        public ServiceLog()
        {
        }

        public void Log(string text)
        {
            Android.Util.Log.Debug("Bellenex", text);
        }

        public void LogInsight(string text, object parameters = null)
        {
            string key = $"{text}\n=> ";
            // Matches only the exact type; a subclass of Exception takes the "called without
            // param" branch.
            if (typeof(Exception) == parameters?.GetType())
            {
                Exception exception = parameters as Exception;
                if (exception != null)
                {
                    key += exception.ToString();
                }
            }
            else if (typeof(Dictionary<string, string>) == parameters?.GetType())
            {
                Dictionary<string, string> dictionary = parameters as Dictionary<string, string>;
                if (dictionary != null)
                {
                    key += string.Join(", ", dictionary);
                }
            }
            else
            {
                key += "called without param";
            }
            Android.Util.Log.Debug("Bellenex", key);
        }

        public void LogRemote(string text)
        {
        }
    }
}
