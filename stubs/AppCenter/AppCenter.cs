// Stand-in for Microsoft.AppCenter, Microsoft.AppCenter.Analytics and Microsoft.AppCenter.Crashes:
// the reporting service can't be reached here, so reports stay in this process (nothing is sent).
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static bool Configured { get; private set; }
        public static string UserId { get; private set; }

        /// <summary>
        /// The services passed in are ignored, and any non-empty secret sets Configured. The real
        /// SDK starts only the services it is given.
        /// </summary>
        public static void Start(string appSecret, params Type[] services)
        {
            if (string.IsNullOrEmpty(appSecret))
                throw new ArgumentException("An app secret is required.", nameof(appSecret));
            Configured = true;
        }

        public static void SetUserId(string userId)
        {
            UserId = userId;
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
        public static readonly List<KeyValuePair<string, IDictionary<string, string>>> Events = new List<KeyValuePair<string, IDictionary<string, string>>>();

        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            if (AppCenter.Configured)
                lock (Events)
                    Events.Add(new KeyValuePair<string, IDictionary<string, string>>(name, properties));
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
        public static readonly List<Exception> Errors = new List<Exception>();

        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            if (AppCenter.Configured)
                lock (Errors)
                    Errors.Add(exception);
        }
    }
}
