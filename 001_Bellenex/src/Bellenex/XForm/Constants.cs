namespace Bellenex.XForm
{
    public static class Constants
    {
        /// <summary>
        /// Keys of the remote configurations the server sends.
        /// </summary>
        public static class RemoteConfigKeys
        {
            public const string AppFeedbackEnabled = "AppFeedbackEnabled";
            public const string ClientServicePage = "ClientServicePage";
        }
    }
}
