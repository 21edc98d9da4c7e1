/*
 * Checks how the number converter splits PBX caller ids into display forms and turns typed numbers
 * into dial strings.
 */
using UccAPI;
using Xunit;

namespace Tests.UccAPI
{
    // The dialling rules for a line in Karlsruhe, Germany, with public access prefix 0 and
    // three-digit internal numbers.
    public class PhoneNumberConverterTests
    {
        /// <summary>
        /// Every test builds its own converter, so the range and the flag set in later tests stay
        /// local to them.
        /// </summary>
        private static UccPhoneNumberConverter Converter() => new UccPhoneNumberConverter("0", "721", "DE", 3);

        /// <summary>
        /// A caller id carries the access prefix 0 in front. For example, 0004930123456 loses it to
        /// give 004930123456, the own country code 49 becomes the national 0 to give 030123456, and
        /// the canonical form is +4930123456. A foreign 0033 number keeps its international form.
        /// </summary>
        [Theory]
        [InlineData("00721123456", "0721123456", "0721123456", "+49721123456")]
        [InlineData("0004930123456", "004930123456", "030123456", "+4930123456")]
        [InlineData("00033123456789", "0033123456789", "0033123456789", "+33123456789")]
        [InlineData("123", "123", "123", "123")]
        public void CallerIdFromThePbxSplitsIntoItsForms(string callerId, string withoutPrefix, string withoutCountryCode, string canonical)
        {
            Converter().ConvertPhoneNumber(callerId, UccPhoneNumberSource.IsUciCallerId, out var a, out var b, out var c);
            Assert.Equal(new[] { withoutPrefix, withoutCountryCode, canonical }, new[] { a, b, c });
        }

        /// <summary>
        /// Spaces, brackets, slashes, dashes and the (0) trunk marker are removed, and the prefix 0
        /// is added. For example, +49 (0)721 / 123-456 becomes 0721123456 and is dialled as
        /// 00721123456. Three-digit numbers and codes like *21# are dialled unchanged.
        /// </summary>
        [Theory]
        [InlineData("+49 (0)721 / 123-456", "00721123456")]
        [InlineData("+33 1 23 45 67 89", "00033123456789")]
        [InlineData("0721 123456", "00721123456")]
        [InlineData("00721123456", "00721123456")]
        [InlineData("123", "123")]
        [InlineData("*21#", "*21#")]
        [InlineData("110", "110")]
        public void TypedNumbersAreDialledWithThePublicAccessPrefix(string typed, string dialled)
        {
            Assert.Equal(dialled, Converter().CleanAndFixDialstring(typed, UccPhoneNumberSource.IsUserInput));
        }

        [Fact]
        public void InternalRangesFromTheServerReplaceTheNumberLength()
        {
            var converter = Converter();
            // Once a range is added, 123 lies outside 2000 to 2999, so it counts as external and
            // gets the prefix.
            converter.AddInternalNumberRange("", "2000", "2999");
            Assert.True(converter.IsInternalNumber("2500"));
            Assert.False(converter.IsInternalNumber("123"));
            Assert.Equal("2500", converter.CleanAndFixDialstring("2500", UccPhoneNumberSource.IsUserInput));
            Assert.Equal("0123", converter.CleanAndFixDialstring("123", UccPhoneNumberSource.IsUserInput));
        }

        [Fact]
        public void HiddenOwnCountryCodeShowsNationalNumbers()
        {
            var converter = Converter();
            // Without the flag, only the access prefix is stripped from the caller id.
            Assert.Equal("0721123456", converter.StripOwnCountryCodeIfConfigured("00721123456", UccPhoneNumberSource.IsUciCallerId));
            converter.HideOwnCountryCode = true;
            Assert.Equal("0033123456789", converter.StripOwnCountryCodeIfConfigured("00033123456789", UccPhoneNumberSource.IsUciCallerId));
        }
    }
}
