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
        }

        public void LogInsight(string text, object parameters = null)
        {
            // The text is built but never written anywhere.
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
                    key += parameters.ToString();
                }
            }
            else
            {
                key += "called without param";
            }
        }

        public void LogRemote(string text)
        {
        }
    }
}
