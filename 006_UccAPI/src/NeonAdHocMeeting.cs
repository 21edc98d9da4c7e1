/*
 * Immutable holder for three meeting URLs set once by the constructor; ToString joins them into
 * one semicolon-separated record that starts with a fixed identifier constant.
 */
namespace UccAPI
{
    /// <summary>
    /// URLs of an ad hoc meeting
    /// </summary>
    public class NeonAdHocMeeting
    {
        public const string NeonAdHocMeetingIdentifier = "ec4f3edd-d882-40f9-a1ef-ca6aba2b699b";

        public string ModeratorUrl { get; }
        public string CoModeratorUrl { get; }
        public string DisplayUrl { get; }

        public NeonAdHocMeeting(string moderatorUrl, string coModeratorUrl, string displayUrl)
        {
            ModeratorUrl = moderatorUrl;
            CoModeratorUrl = coModeratorUrl;
            DisplayUrl = displayUrl;
        }
        
        public override string ToString()
        {
            // The field order is identifier, display, moderator, co-moderator, which differs from
            // the constructor's parameter order.
            return NeonAdHocMeetingIdentifier + ";" + DisplayUrl + ";" + ModeratorUrl + ";" + CoModeratorUrl;
        }
    }
}
