/*
 * Plain mutable records for the flat XML model: parameter, name, default, choice, group, option
 * and drive-index data, plus the tables that tie them together. Unset int fields start at
 * XmlNone.Value (-2), unset nullable fields are null, and unset strings are empty. A
 * P600ParameterRecord can carry a P600ParameterVariantRecord, and GetMin, GetMax and
 * GetDefaultValue let the variant's values override the record's own. P600DriveTable and
 * P600SWVersionWithOptions nest dictionaries from series to software version, voltage, power and
 * phase, and P600XmlUtils.FindDriveIndexRecord walks them in that order.
 */
using System;
using System.Collections.Generic;

namespace DriveManagerCtrl.Source.P600Xml
{
    // Flat XML model

    internal sealed class P600ParameterNameRecord
    {
        public int Index = XmlNone.Value;
        public string ParamName = string.Empty;
        public string ParamDescription = string.Empty;
    }

    /// <summary>
    /// One default value, either for a whole parameter or for one array element. GetDefaultValue
    /// finds element entries by the dictionary key they are stored under, not by the ArrayIndex
    /// field.
    /// </summary>
    internal sealed class P600ParamDefaultRecord
    {
        public int Index = XmlNone.Value;
        public int ArrayIndex = XmlNone.Value;
        public string DefaultValue = string.Empty;
    }

    /// <summary>
    /// Overrides for one parameter. A null min, max or default-table field means no override. An
    /// empty ParamDefaultValue makes GetDefaultValue ignore the variant completely, including its
    /// array defaults.
    /// </summary>
    internal sealed class P600ParameterVariantRecord
    {
        public int ParamIndex = XmlNone.Value;
        public int ParamNumber = XmlNone.Value;
        public int? ParamMinValue = null;
        public int? ParamMaxValue = null;
        public string ParamDefaultValue = string.Empty;
        public int? ParamDefaultTableIndex = null;
        public int? ParamDefaultCount = null;
        public readonly Dictionary<int, P600ParamDefaultRecord> ArrayParamDefaultValues =
            new Dictionary<int, P600ParamDefaultRecord>();
    }

    internal sealed class P600ParameterRecord
    {
        public int ParamIndex = XmlNone.Value;
        public int ParamNumber = XmlNone.Value;
        public int ParamType = XmlNone.Value;
        public int ArrayLen = XmlNone.Value;
        public bool ReadOnly;
        public bool ShowInPC;
        public string UnitOfMeasure = string.Empty;
        public int DisplayFormat = XmlNone.Value;
        public int DisplayResolution = XmlNone.Value;
        /// <summary>
        /// ConversionFactor is a double but still starts at the -2 sentinel, so a test for "unset"
        /// has to compare it against XmlNone.Value.
        /// </summary>
        public double ConversionFactor = XmlNone.Value;
        /// <summary>
        /// The base default, min and max are read through GetDefaultValue, GetMin and GetMax, which
        /// let a variant take precedence.
        /// </summary>
        internal string _paramDefaultValue = string.Empty;
        internal int _paramMinValue = XmlNone.Value;
        internal int _paramMaxValue = XmlNone.Value;
        public int NameTableIndex = XmlNone.Value;
        public int GroupTableIndex = XmlNone.Value;
        public int ChoiceTableIndex = XmlNone.Value;
        public int ChoiceCount = XmlNone.Value;
        public int? ParamDefaultTableIndex = null;
        public int? ParamDefaultCount = null;
        public bool CommonSetup;
        public bool MotorPowerDependent;
        public bool NotWhileRunning;
        public string ComponentSeparator = string.Empty;
        public int ComponentCount = XmlNone.Value;
        /// <summary>
        /// Keys are the choice values as XmlDynamicProps treats them: it filters these keys against
        /// GetMin and GetMax and validates a value by key membership.
        /// </summary>
        public readonly Dictionary<int, string> Choices = new Dictionary<int, string>();
        /// <summary>
        /// Null means the set was never assigned, which is not the same as an empty set.
        /// </summary>
        public HashSet<int>? OptionUIDs;
        public HashSet<int>? OptionUIDsBlacklist;
        public P600ParameterVariantRecord? VariantRecord;
        public readonly Dictionary<int, P600ParamDefaultRecord> ArrayParamDefaultValues =
            new Dictionary<int, P600ParamDefaultRecord>();
        public P600ParameterNameRecord? NameRecord;

        /// <summary>
        /// The variant's value wins only when the variant exists and its field is non-null. For
        /// example, a variant min of null with a base min of 5 gives 5, while a variant min of 0
        /// gives 0. The result can still be XmlNone.Value.
        /// </summary>
        public int GetMin() => VariantRecord?.ParamMinValue ?? _paramMinValue;
        public int GetMax() => VariantRecord?.ParamMaxValue ?? _paramMaxValue;

        /// <summary>
        /// The lookup goes in this order. If the variant has a non-empty default, it returns the
        /// variant's array entry for arrayIndex, or else the variant's scalar default. Otherwise it
        /// returns the base array entry, or else the base scalar default. For example, with a
        /// variant default of "" and a base entry 3 of "7", index 3 returns "7" even if the variant
        /// lists index 3. With no arrayIndex, array entries are never consulted.
        /// </summary>
        public string GetDefaultValue(int? arrayIndex = null)
        {
            if (VariantRecord != null && !string.IsNullOrEmpty(VariantRecord.ParamDefaultValue))
            {
                if (arrayIndex != null && VariantRecord.ArrayParamDefaultValues.TryGetValue(arrayIndex.Value, out P600ParamDefaultRecord? arrVariant))
                    return arrVariant.DefaultValue;

                return VariantRecord.ParamDefaultValue;
            }
            else if (arrayIndex != null && ArrayParamDefaultValues.TryGetValue(arrayIndex.Value, out P600ParamDefaultRecord? arr))
            {
                return arr.DefaultValue;
            }
            return _paramDefaultValue;
        }
    }

    internal sealed class P600ChoiceRecord
    {
        public int Index = XmlNone.Value;
        public string ChoiceDescription = string.Empty;
        public int ChoiceValue = XmlNone.Value;
    }

    /// <summary>
    /// Parent and SubGroups are object links that sit alongside the raw ParentIndex. Nothing here
    /// keeps them in step, so the code that builds the tree must do it. ParameterNumbers drops
    /// duplicate numbers.
    /// </summary>
    internal sealed class P600GroupRecord
    {
        public int Index = XmlNone.Value;
        public string GroupName = string.Empty;
        public int HierarchyLevel = XmlNone.Value;
        public int ParentIndex = XmlNone.Value;
        public P600GroupRecord? Parent;
        public Dictionary<int, P600GroupRecord> SubGroups = new Dictionary<int, P600GroupRecord>();
        public HashSet<int> ParameterNumbers = new HashSet<int>();
    }

    /// <summary>
    /// Holds everything loaded for one drive. ParameterUpdateSequenceParamNumbers is a list, so its
    /// order is kept and duplicates are allowed. ApplicationVariableRecords uses the default
    /// case-sensitive string comparer.
    /// </summary>
    internal sealed class P600DriveData
    {
        public readonly Dictionary<int, P600ParameterRecord> ValidRecordsByParamIndex =
            new Dictionary<int, P600ParameterRecord>();
        public readonly Dictionary<int, P600ChoiceRecord> ChoiceRecordsByIndex =
            new Dictionary<int, P600ChoiceRecord>();
        public readonly List<int> ParameterUpdateSequenceParamNumbers = new List<int>();
        public readonly Dictionary<int, P600GroupRecord> GroupRecordsByIndex =
            new Dictionary<int, P600GroupRecord>();
        public P600GroupRecord? RootGroup;
        public readonly Dictionary<string, string> ApplicationVariableRecords =
            new Dictionary<string, string>();
    }

    internal sealed class P600DriveIndexRecord
    {
        public string DriveSeries = string.Empty;
        public string DriveType = string.Empty;
        public string SWVersion = string.Empty;
        public string Voltage = string.Empty;
        public string DisplayVoltage = string.Empty;
        public string Power = string.Empty;
        public string Phase = string.Empty;
        public string ParameterDescriptionFileName = string.Empty;

        /// <summary>
        /// Writes DriveType under D and DriveSeries under B, adds kW and V suffixes that
        /// ParseDriveInfo strips again, and ends without a trailing semicolon. For example,
        /// DriveType X, version 1.23, power 0.75, voltage 400, phase 3, series S and display
        /// voltage 400 give "D=X;R=1.23;W=0.75kW;V=400V;P=3;B=S;DV=400", which parses back with
        /// R=1.20.
        /// </summary>
        public string ToDriveInfoString()
        {
            return $"{DriveInfoTokens.DriveType}={this.DriveType};" +
                   $"{DriveInfoTokens.SwVersion}={SWVersion};" +
                   $"{DriveInfoTokens.Power}={Power}kW;" +
                   $"{DriveInfoTokens.Voltage}={Voltage}V;" +
                   $"{DriveInfoTokens.Phase}={Phase};" +
                   $"{DriveInfoTokens.BaseDrive}={DriveSeries};" +
                   $"{DriveInfoTokens.DisplayVoltage}={DisplayVoltage}";
        }
    }

    internal sealed class P600OptionIndexRecord
    {
        public int Index = XmlNone.Value;
        public int OptionUID = XmlNone.Value;
        public string OptionName = string.Empty;
        public string OptionVersion = string.Empty;
    }

    /// <summary>
    /// Keys run from voltage to power to phase, and they match the bare numbers that ParseDriveInfo
    /// leaves after stripping V and kW. Only the outer dictionary is given an ordinal comparer
    /// here, and OptionIndexRecords stays null until it is assigned.
    /// </summary>
    internal sealed class P600SWVersionWithOptions
    {
        public readonly Dictionary<string, Dictionary<string, Dictionary<string, P600DriveIndexRecord>>> VoltageRecords =
            new Dictionary<string, Dictionary<string, Dictionary<string, P600DriveIndexRecord>>>(StringComparer.Ordinal);
        public Dictionary<int, P600OptionIndexRecord>? OptionIndexRecords;
    }

    /// <summary>
    /// Keyed by series, then by software version. FindSWVersionWithOptions looks up both with exact
    /// keys.
    /// </summary>
    internal sealed class P600DriveTable
    {
        public readonly Dictionary<string, Dictionary<string, P600SWVersionWithOptions>> DriveIndexRecords =
            new Dictionary<string, Dictionary<string, P600SWVersionWithOptions>>(StringComparer.Ordinal);
    }

    /// <summary>
    /// One UID set per option slot, and each set drops duplicate UIDs.
    /// </summary>
    internal sealed class P600OptionsUIDs
    {
        public readonly HashSet<int> Option1UIDs = new HashSet<int>();
        public readonly HashSet<int> Option2UIDs = new HashSet<int>();
        public readonly HashSet<int> Option3UIDs = new HashSet<int>();
        public readonly HashSet<int> Option4UIDs = new HashSet<int>();
    }
}
