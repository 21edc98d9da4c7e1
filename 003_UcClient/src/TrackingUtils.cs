/*
 * Static wrapper over App Center analytics and crash reporting. InitTracking must succeed first;
 * until then, each Track method returns without sending anything. The user id given to App Center
 * is a hash of the user, machine and domain names, computed once and then cached.
 */
using System;
using System.Collections.Generic;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace UcClient
{
    public static class TrackingUtils
    {
        private static string _anonymousUserId;
        private static bool _isInitialized = false;

        public static void InitTracking()
        {
            try
            {
                // A failure here is swallowed and leaves _isInitialized false, which turns every
                // later tracking call into a no-op.
                AppCenter.Start("YOUR_APPCENTER_APP_SECRET", typeof(Analytics), typeof(Crashes));
                AppCenter.SetUserId(AnonymizedUserId);
                _isInitialized = true;
            }
            catch (Exception)
            {
            }
        }

        public static void TrackError(Exception exception, string crashDumpId)
        {
            if (!_isInitialized)
                return;
            var properties = new Dictionary<string, string>() {{"crashDumpId", crashDumpId}};
            Crashes.TrackError(exception, properties);
        }

        public static void TrackEvent(TrackedEvent trackedEvent)
        {
            if (!_isInitialized)
                return;
            Analytics.TrackEvent(trackedEvent.ToString());
        }

        public static void TrackEvent(TrackedEvent trackedEvent, string key, object value)
        {
            if (!_isInitialized)
                return;
            // An empty key or a null value still sends the event, just without properties.
            if (string.IsNullOrEmpty(key) || value == null)
            {
                TrackEvent(trackedEvent);
                return;
            }
            var properties = new Dictionary<string, string>() { { key, value.ToString() } };
            Analytics.TrackEvent(trackedEvent.ToString(), properties);
        }

        public static string AnonymizedUserId
        {
            get
            {
                if (!string.IsNullOrEmpty(_anonymousUserId))
                    return _anonymousUserId;
                string clearText = Environment.UserName + "@" + Environment.MachineName + "." + Environment.UserDomainName;
                _anonymousUserId = PasswordEncryption.GetSha1HashStringLower(clearText);
                return _anonymousUserId;
            }
        }
    }
}
