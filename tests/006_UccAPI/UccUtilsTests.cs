/*
 * Pins the results of static helpers that the client's lists and settings rely on: jabber ids,
 * timestamp conversion, date ranges, caller-number patterns, display strings, ringtone links and
 * device lists. Each test calls the helpers directly and shares no state with the others. Only the
 * date-range tests depend on the current date.
 */
using System;
using System.Collections.Generic;
using UccAPI;
using Xunit;

namespace Tests.UccAPI
{
    public class UccUtilsTests
    {
        [Fact]
        public void JabberIdsSplitIntoUserDomainAndResource()
        {
            // The id has the form user@domain/resource. The bare id is everything before the
            // slash, the user id everything before the at sign, and the resource everything after
            // the slash.
            const string jabberId = "anna@pbx.example/cyteren-desk";
            Assert.Equal("anna@pbx.example", UccUtils.RemoveResourceFromJabberId(jabberId));
            Assert.Equal("anna", UccUtils.GetUserIdFromJabberId(jabberId));
            Assert.Equal("cyteren-desk", UccUtils.GetResourceFromJabberId(jabberId));
            Assert.False(UccUtils.JabberIdContainsResource("anna@pbx.example"));
        }

        [Fact]
        public void UciTimestampsRoundTrip()
        {
            var time = new DateTime(2024, 3, 14, 10, 30, 15);
            // The inner call converts the time and the outer converts the result back; a time with
            // whole seconds must come out unchanged.
            Assert.Equal(time, UccUtils.ConvertUciTimestampWithAdjustment(UccUtils.ConvertUciTimestampWithAdjustment(time)));
        }

        [Theory]
        [InlineData(1, 0, 1)]
        [InlineData(7, -6, 1)]
        [InlineData(30, -29, 1)]
        public void ListRangesEndTomorrowAndIncludeToday(int days, int startOffset, int endOffset)
        {
            // For 7 days the range runs from six days before today to midnight starting tomorrow,
            // so today counts as one of the seven days and lies wholly inside the range.
            UccUtils.GetStartAndEndDate(days, out var start, out var end);
            Assert.Equal(DateTime.Today.AddDays(startOffset), start);
            Assert.Equal(DateTime.Today.AddDays(endOffset), end);
        }

        [Fact]
        public void OlderEntriesEndWhereTheLast30DaysBegin()
        {
            // Zero days selects the older entries; its range must end exactly where the 30-day
            // range starts, so no gap is left between the two lists.
            UccUtils.GetStartAndEndDate(0, out var start, out var end);
            UccUtils.GetStartAndEndDate(30, out var start30, out _);
            Assert.True(start < start30);
            Assert.Equal(start30, end);
        }

        [Theory]
        [InlineData("0721*", "0721 123 456", true)]
        [InlineData("0721*", "030 123456", false)]
        [InlineData("0??1", "0721", true)]
        [InlineData("", "anything", true)]
        public void CallerIdFiltersMatchDigitsWithWildcards(string pattern, string number, bool matches)
        {
            // Per the rows, * matches any remainder including spaces, and ? matches one character.
            // An empty pattern matches every number, and "0721*" fails on "030 123456" at the
            // second digit.
            Assert.Equal(matches, UccUtils.DoesPhoneNumberMatchPattern(pattern, number));
        }

        [Fact]
        public void DurationsAndNamesAreFormattedForLists()
        {
            // Under an hour a duration prints as minutes:seconds with two-digit seconds (65 s
            // gives 1:05). 3725 s is 1 h 2 min 5 s, printed as 1:02:05.
            Assert.Equal("1:05", UccUtils.TimespanToString(TimeSpan.FromSeconds(65)));
            Assert.Equal("1:02:05", UccUtils.TimespanToString(TimeSpan.FromSeconds(3725)));
            // Surname, given name and the company in parentheses; with both names empty, the third
            // argument is used on its own.
            Assert.Equal("Smith, Anna (ACME)", UccUtils.MakeDisplayName("Anna", "Smith", "", "ACME"));
            Assert.Equal("Reception", UccUtils.MakeDisplayName("", "", "Reception", ""));
            // The second string is appended in parentheses to the first, but when the first is a
            // digit string, the second replaces it.
            Assert.Equal("Anna (Anna Smith)", UccUtils.CombineNameString("Anna", "Anna Smith"));
            Assert.Equal("Anna Smith", UccUtils.CombineNameString("0721123", "Anna Smith"));
        }

        [Fact]
        public void RingtoneLinkOfTheAlertInfoHeaderGivesTheLocalFileName()
        {
            // The link is the text between the angle brackets. The local file name is its last
            // path segment with %20 decoded to a space. A value without angle brackets gives null.
            var link = UccUtils.ParseDownloadLinkFromAlertInfoHeaderValue("<http://127.0.0.1/tones/Office%20Bell.wav>;info=external");
            Assert.Equal("http://127.0.0.1/tones/Office%20Bell.wav", link);
            Assert.Equal("Office Bell.wav", UccUtils.BuildLocalFilenameFromAlertInfoHeaderDownloadLink(link));
            Assert.Null(UccUtils.ParseDownloadLinkFromAlertInfoHeaderValue("info=alert-internal"));
        }

        [Fact]
        public void DeviceOrderSettingsRoundTrip()
        {
            var devices = new List<string> { "Headset (USB)", "Speakers" };
            // Names with spaces and parentheses must survive packing into one string and back, and
            // an empty string unpacks to an empty list.
            Assert.Equal(devices, UccUtils.StringToStringList(UccUtils.StringListToString(devices)));
            Assert.Empty(UccUtils.StringToStringList(""));
        }
    }
}
