/*
 * Writes debug log lines under one tag. LogInsight appends a description of its optional
 * parameter, and LogRemote does nothing.
 */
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
            string message = $"{text}\n=> ";
            // Exact runtime-type checks, so a subclass of Exception, any other dictionary type, or
            // null all fall to "called without param".
            if (typeof(Exception) == parameters?.GetType())
            {
                Exception exception = parameters as Exception;
                if (exception != null)
                {
                    message += exception.ToString();
                }
            }
            else if (typeof(Dictionary<string, string>) == parameters?.GetType())
            {
                Dictionary<string, string> dictionary = parameters as Dictionary<string, string>;
                if (dictionary != null)
                {
                    // Joining KeyValuePair entries gives, for keys a=1 and b=2, "[a, 1], [b, 2]".
                    message += string.Join(", ", dictionary);
                }
            }
            else
            {
                message += "called without param";
            }
            Android.Util.Log.Debug("Bellenex", message);
        }

        public void LogRemote(string text)
        {
        }
    }
}
