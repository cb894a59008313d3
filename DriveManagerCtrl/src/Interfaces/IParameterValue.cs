/*
 * Value contract behind IParameter. It holds the current, default, polled, min and max values as
 * strings, converts text to raw values, and takes start-up list values with a validation error
 * flag and message. It also carries byte-string properties. SetStartUpListValue and SetPolledValue
 * return a bool, so callers can tell whether the value was accepted.
 */
using DriveManagerCtrl.Source;

namespace DriveManagerCtrl.Interfaces
{
    public interface IParameterValue
    {
        bool IsPolled { get; }

        bool HasDefaultValue { get; }

        string Value { get; set; }

        string GetValueWithPrecision(int value);

        string PolledValue { get; }

        string DefaultValue { get; }

        string MinValue { get; }

        string MaxValue { get; }

        int MaxValueAsInt { get; }

        int DisplayResolution { get; }

        ByteStringProperties ByteStringProperties { get; set; }

        int GetRawIntValue(string value);

        object GetRawValue(string value);

        bool SetStartUpListValue(string value);

        bool HasHexFormat();

        bool SetPolledValue(object value);
        
        string Data { get; }

        bool HasStartupValueValidationError { get; }

        string StartupValueValidationErrorMessage { get; }
    }
}
