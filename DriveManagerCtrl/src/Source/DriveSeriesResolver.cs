using System;

namespace DriveManagerCtrl.Source
{
    /// <summary>
    /// Single source of truth for mapping a raw ESI SubType name to its canonical
    /// Pelvavel drive-series code. Instead of writing
    /// <c>Name.Substring(0, 6) == "FC280F"</c> in every file, call
    /// <see cref="ToCanonicalSeries"/>: it returns the finished series code.
    /// </summary>
    public static class DriveSeriesResolver
    {
        /// <summary>
        /// Convert any ESI-style SubType name (<c>FC280F</c>, <c>FC280F1B</c>,
        /// <c>fc280F3A</c>, etc.) to a canonical series code:
        /// <list type="bullet">
        /// <item><c>FC-280</c> for any FC280F* variant (including revision suffix)</item>
        /// <item>Raw first 6 characters for any other model (PD12NA → <c>PD12NA</c>)</item>
        /// <item>Empty string for null input, whitespace input returned unchanged (caller treats as "no series")</item>
        /// </list>
        /// </summary>
        public static string ToCanonicalSeries(string esiSubTypeName)
        {
            // Null returns an empty string, but whitespace input is returned as-is, untrimmed.
            if (string.IsNullOrWhiteSpace(esiSubTypeName))
                return esiSubTypeName ?? string.Empty;
            // Trimming first lets padded names still match the prefix and truncate cleanly.
            string trimmed = esiSubTypeName.Trim();
            // Any FC280F revision (FC280F, FC280F1B, FC280F3A, …) is the same canonical series.
            if (trimmed.StartsWith("FC280F", StringComparison.OrdinalIgnoreCase))
                return "FC-280";
            // Default: ESI revision-suffix truncation. PD12NA1A → PD12NA, FC280F1B → handled above.
            return trimmed.Length >= 6 ? trimmed.Substring(0, 6) : trimmed;
        }
    }
}
