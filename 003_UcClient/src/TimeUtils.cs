using System;

namespace UcClient
{
    public static class TimeUtils
    {
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>A Java timestamp (milliseconds since 1970-01-01 UTC) as local time.</summary>
        public static DateTime JavaTimeStampToLocalDateTime(long javaTimestamp)
        {
            return UnixEpoch.AddMilliseconds(javaTimestamp).ToLocalTime();
        }
    }

    /// <summary>The user's known shell folders.</summary>
    public static class KnownFolderPaths
    {
        public enum KnownFolder
        {
            Downloads
        }

        public static class KnownFolders
        {
            /// <summary>The folder's path: Downloads is the "Downloads" folder in the user profile.</summary>
            public static string GetPath(KnownFolder folder)
            {
                return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), folder.ToString());
            }
        }
    }
}
