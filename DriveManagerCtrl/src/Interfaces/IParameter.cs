/*
 * Describes one drive parameter: its identity, name, help text, unit and data type, its value with
 * default and polled forms, and flags for writability, run state and start-up list support. The
 * IParameterValue behind it holds the value details. FormatValue takes its text by ref, so an
 * implementation may rewrite the caller's string and report success as a bool.
 */
using System.Collections.Generic;

using NumericValidation;

using DriveManagerCtrl.Source;

namespace DriveManagerCtrl.Interfaces
{
    public interface IParameter
    {
        bool IsReadOnly { get; }

        bool HasDefaultValue { get; }

        bool IsWritable { get; }

        string DefaultValue { get; }

        IParameterID ParameterID { get; }

        string Value { get; set; }

        string Name { get; }

        bool IsPolled { get; }

        string PolledValue { get; }

        string HelpText { get; }

        DataType DataType { get; }

        string Unit { get; }

        string DataTypeAsString { get; }

        InitCmd InitCmd { get; }

        bool IsEnumerated { get; }

        IParameterValue ParamValue { get; set; }

        bool IsNotWhileRunning { get; }

        bool IsP400CommandParam { get; }

        bool IsSupportedByStartUpList { get; }

        List<string> GetChoices();

        bool IsNumericDllParam();

        bool FormatValue(ref string text);
    }
}
