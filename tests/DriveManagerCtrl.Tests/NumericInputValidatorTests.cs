/*
 * Checks NumericInputValidator.Validate against the range 0 to 1999 in en-US and de-DE number
 * formats, with one row per status, and checks that Normalize drops group separators while keeping
 * the culture's decimal separator.
 */
using System.Globalization;
using NumericValidation;
using Xunit;

namespace DriveManagerCtrl.Tests
{
    public class NumericInputValidatorTests
    {
        private static readonly CultureInfo EnUs = CultureInfo.GetCultureInfo("en-US");
        private static readonly CultureInfo DeDe = CultureInfo.GetCultureInfo("de-DE");

        /// <summary>
        /// Worked rows: "1,5" in de-DE is one and a half, so it is NotANumber when decimals are not
        /// allowed; "2.000" in de-DE is two thousand, above 1999; null and whitespace both count as
        /// Empty.
        /// </summary>
        [Theory]
        [InlineData("1,234.5", true, "en-US", NumericInputStatus.Ok)]
        [InlineData("1.234,5", true, "de-DE", NumericInputStatus.Ok)]
        [InlineData("  ", false, "en-US", NumericInputStatus.Empty)]
        [InlineData(null, true, "de-DE", NumericInputStatus.Empty)]
        [InlineData("12a", false, "en-US", NumericInputStatus.NotANumber)]
        [InlineData("1,5", false, "de-DE", NumericInputStatus.NotANumber)]
        [InlineData("2.000", false, "de-DE", NumericInputStatus.OutOfRange)]
        [InlineData("-0.5", true, "en-US", NumericInputStatus.OutOfRange)]
        public void ValidateGivesEachStatus(string text, bool isDecimal, string culture, NumericInputStatus expected)
        {
            Assert.Equal(expected, NumericInputValidator.Validate(text, isDecimal, 0, 1999, CultureInfo.GetCultureInfo(culture)));
        }

        [Fact]
        public void NormalizeStripsGroupSeparatorsButKeepsTheDecimalSeparator()
        {
            Assert.Equal("1234.5", NumericInputValidator.Normalize("1,234.5", EnUs));
            Assert.Equal("1234,5", NumericInputValidator.Normalize("1.234,5", DeDe));
            // Under en-US the space and the apostrophe are removed as well, not just the comma.
            Assert.Equal("1234567", NumericInputValidator.Normalize("1 234'567", EnUs));
        }
    }
}
