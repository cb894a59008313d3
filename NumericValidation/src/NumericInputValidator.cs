using System.Globalization;

namespace NumericValidation;

/// <summary>
/// Outcome of validating what the user has typed into a numeric field,
/// against a requested culture and an inclusive [min..max] range.
/// </summary>
public enum NumericInputStatus
{
    /// <summary>Input parses cleanly and falls within the supplied range.</summary>
    Ok,

    /// <summary>Nothing to validate: null, empty, or whitespace-only input.</summary>
    Empty,

    /// <summary>Input cannot be parsed as the requested numeric type.</summary>
    NotANumber,

    /// <summary>Input parses but falls outside the inclusive [Min..Max] range.</summary>
    OutOfRange
}

/// <summary>
/// Stateless validator: given typed text, a decimal (Integer vs Float) flag, an
/// inclusive range, and a culture, decides whether the text is a usable value.
///
/// Whitespace and thousands-separator characters (' ', '.', ',', '\'') are
/// stripped from the text before parsing, unless that character is the culture's
/// decimal separator. Parsing uses <see cref="NumberStyles.Integer"/> for the
/// integer path and <see cref="NumberStyles.Float"/> for the decimal path, both
/// with the caller's culture.
/// </summary>
public static class NumericInputValidator
{
    /// <summary>
    /// Validates <paramref name="text"/> as an integer (when <paramref name="isDecimal"/>
    /// is false) or a floating-point number (when true) within the inclusive range
    /// [<paramref name="min"/>..<paramref name="max"/>], parsed in
    /// <paramref name="culture"/>.
    /// </summary>
    public static NumericInputStatus Validate(
        string? text,
        bool isDecimal,
        double min,
        double max,
        CultureInfo culture)
    {
        // A null culture falls back to the current culture, matching what Normalize does.
        culture ??= CultureInfo.CurrentCulture;

        // Whitespace-only text must be caught here. Normalizing it would leave an empty string,
        // which would then be reported as NotANumber instead of Empty.
        if (string.IsNullOrWhiteSpace(text))
            return NumericInputStatus.Empty;

        string normalized = Normalize(text!, culture);

        if (isDecimal)
        {
            if (!double.TryParse(normalized, NumberStyles.Float, culture, out double value))
                return NumericInputStatus.NotANumber;
            // A parsed NaN fails both comparisons, so it is reported as OutOfRange.
            return InRange(value, min, max);
        }
        else
        {
            // Integer style rejects any decimal mark that survives normalization, so de-DE "1,5"
            // gives NotANumber. Text beyond the long range also fails to parse and gives
            // NotANumber.
            if (!long.TryParse(normalized, NumberStyles.Integer, culture, out long value))
                return NumericInputStatus.NotANumber;
            // The long is widened to double before the range comparison.
            return InRange(value, min, max);
        }
    }

    /// <summary>
    /// Removes thousands-separator noise from <paramref name="text"/> — any
    /// whitespace and the ' , . \' characters — except the character that is the
    /// culture's decimal separator, which is preserved.
    /// </summary>
    public static string Normalize(string text, CultureInfo culture)
    {
        if (string.IsNullOrEmpty(text)) return text ?? string.Empty;
        culture ??= CultureInfo.CurrentCulture;

        string decimalSeparator = culture.NumberFormat.NumberDecimalSeparator;

        var sb = new System.Text.StringBuilder(text.Length);
        foreach (char ch in text)
        {
            // A candidate character is kept only when it is part of the culture's decimal
            // separator. In de-DE, "1.234,5" becomes "1234,5". In en-US, "1,234.5" becomes
            // "1234.5".
            if (IsGroupSeparatorCandidate(ch) && decimalSeparator.IndexOf(ch) < 0)
                continue;
            sb.Append(ch);
        }
        return sb.ToString();
    }

    private static bool IsGroupSeparatorCandidate(char ch) =>
        char.IsWhiteSpace(ch) || ch == ' ' || ch == '.' || ch == ',' || ch == '\'';

    /// <summary>
    /// Both bounds are inclusive. When min is greater than max, every value is OutOfRange.
    /// </summary>
    private static NumericInputStatus InRange(double value, double min, double max) =>
        (value >= min && value <= max) ? NumericInputStatus.Ok : NumericInputStatus.OutOfRange;
}
