using System.Collections.Generic;

namespace DriveManager.Ipc.Contract
{
    // ----- Identifiers ---------------------------------------------------

    // Replaces the &laActPara string ("0.123") the plugin returns
    // — a typed class that is identical on both sides.
    public sealed class ParamIdDto
    {
        public ushort Number { get; set; }
        /// <summary>
        /// Both parts are 16-bit, so each id field ranges from 0 to 65535.
        /// </summary>
        public ushort Index  { get; set; }
    }

    // ----- Value transport ------------------------------------------

    public enum ValueKind
    {
        /// <summary>
        /// Null must stay 0: a ValueDto whose Kind is absent from the JSON deserializes to the
        /// default enum value and so reads as Null.
        /// </summary>
        Null = 0,
        Int32,
        UInt32,
        Int64,
        UInt64,
        Double,
        Bool,
        String,
        Bytes   // base64 in JSON
    }

    public sealed class ValueDto
    {
        public ValueKind Kind   { get; set; }
        /// <summary>
        /// Every integer kind, including UInt64 and Bool, shares this one signed 64-bit slot; Kind
        /// says how to reinterpret it.
        /// </summary>
        public long      I64    { get; set; }   // populated for Int32/UInt32/Int64/UInt64/Bool
        public double    R8     { get; set; }   // populated only for Double (lossless)
        public string?   Str    { get; set; }   // populated only for String
        public byte[]?   Bytes  { get; set; }   // populated only for Bytes (BinaryParams)

        /// <summary>
        /// A single shared instance reused as a default by many DTOs; mutating it would change
        /// every default that points at it.
        /// </summary>
        public static readonly ValueDto Null = new ValueDto { Kind = ValueKind.Null };

        public static ValueDto FromInt32(int v)   => new ValueDto { Kind = ValueKind.Int32,  I64 = v };
        public static ValueDto FromUInt32(uint v) => new ValueDto { Kind = ValueKind.UInt32, I64 = v };
        public static ValueDto FromInt64(long v)  => new ValueDto { Kind = ValueKind.Int64,  I64 = v };
        /// <summary>
        /// Stored as a bit reinterpretation: ulong.MaxValue travels as -1 and ToObject turns it
        /// back into ulong.MaxValue.
        /// </summary>
        public static ValueDto FromUInt64(ulong v)=> new ValueDto { Kind = ValueKind.UInt64, I64 = unchecked((long)v) };
        public static ValueDto FromDouble(double v)=> new ValueDto { Kind = ValueKind.Double, R8 = v };
        /// <summary>
        /// true is stored as 1 and false as 0; ToObject treats any nonzero value as true.
        /// </summary>
        public static ValueDto FromBool(bool v)   => new ValueDto { Kind = ValueKind.Bool,   I64 = v ? 1 : 0 };
        /// <summary>
        /// A null string becomes Kind = Null, so null and an empty string stay distinct on the
        /// wire.
        /// </summary>
        public static ValueDto FromString(string? v) => v is null ? Null : new ValueDto { Kind = ValueKind.String, Str = v };
        public static ValueDto FromBytes(byte[]? v)  => v is null ? Null : new ValueDto { Kind = ValueKind.Bytes,  Bytes = v };

        /// <summary>
        /// Maps a boxed value to a kind; narrower integers widen to Int32 or UInt32, and float
        /// widens to Double.
        /// </summary>
        public static ValueDto FromObject(object? value)
        {
            switch (value)
            {
                case null:             return Null;
                case int i:            return FromInt32(i);
                case uint u:           return FromUInt32(u);
                case long l:           return FromInt64(l);
                case ulong ul:         return FromUInt64(ul);
                // short, byte and sbyte come back from ToObject as int, not as their original
                // type.
                case short s:          return FromInt32(s);
                case ushort us:        return FromUInt32(us);
                case byte b:           return FromInt32(b);
                case sbyte sb:         return FromInt32(sb);
                case bool bo:          return FromBool(bo);
                case double d:         return FromDouble(d);
                case float f:          return FromDouble(f);
                case string s:         return FromString(s);
                case byte[] bytes:     return FromBytes(bytes);
                // Any other type, for example a decimal or an enum, is sent as its
                // invariant-culture string and returns as a String, not as its original type.
                default:               return FromString(System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Int32 and UInt32 are cast back from the 64-bit slot without a check, so an out-of-range
        /// I64 is silently truncated.
        /// </summary>
        public object? ToObject() => Kind switch
        {
            ValueKind.Null   => null,
            ValueKind.Int32  => (int)I64,
            ValueKind.UInt32 => (uint)I64,
            ValueKind.Int64  => I64,
            ValueKind.UInt64 => unchecked((ulong)I64),
            ValueKind.Double => R8,
            ValueKind.Bool   => I64 != 0,
            ValueKind.String => Str,
            ValueKind.Bytes  => Bytes,
            _                => null
        };
    }

    // ----- Static parameter properties -----------------------------------

    public sealed class StaticPropsDto
    {
        public int      DataType           { get; set; }
        public ValueDto DefaultValue       { get; set; } = ValueDto.Null;
        public int      Number             { get; set; }
        public int      IsShownInPcList    { get; set; }
        public int      IsStdBusReadOnly   { get; set; }
        public int      IsArray            { get; set; }
        public int      ArrayLength        { get; set; }
        public int      IsEnumerated       { get; set; }
        public int      DisplayResolution  { get; set; }
        public int      DisplayFormat      { get; set; }
        public double   ConversionFactor   { get; set; }
        public bool     NotWhileRunning    { get; set; }
        public int      ComponentCount     { get; set; }
        public string   ComponentSeparator { get; set; } = string.Empty;
    }

    // ----- Dynamic per-instance parameter properties ----------

    public sealed class ChoiceDto
    {
        public int    Number { get; set; }
        public string Text   { get; set; } = string.Empty;
    }

    // All arrays are indexed by instance index (0..ArrayLength-1). For
    // non-array (simple) parameters they contain exactly one entry.
    public sealed class DynamicBlockDto
    {
        public string                 Name                  { get; set; } = string.Empty;
        public string                 DisplayUnit           { get; set; } = string.Empty;
        public string                 HelpText              { get; set; } = string.Empty;
        /// <summary>
        /// Holds one entry per instance index; a simple parameter has exactly one entry.
        /// </summary>
        public List<ValueDto>         CurrentValueByIndex   { get; set; } = new();
        public List<ValueDto>         StringCurrentValueByIndex { get; set; } = new();
        public List<ValueDto>         MinByIndex            { get; set; } = new();
        public List<ValueDto>         MaxByIndex            { get; set; } = new();
        // Enumerated choices per instance index. Empty list for non-enumerated.
        public List<List<ChoiceDto>>  EnumeratedChoicesByIndex { get; set; } = new();
    }

    public sealed class ParameterDto
    {
        public ParamIdDto      Id       { get; set; } = new();
        public StaticPropsDto  Static   { get; set; } = new();
        public DynamicBlockDto Dynamic  { get; set; } = new();
        public bool            IsWritable { get; set; }
        // Mirrors IDriveGroup.IsScalar.
        public bool            IsScalar   { get; set; }

        public List<int> PresentIndices { get; set; } = new();
    }

    public sealed class RawGroupNodeDto
    {
        public string Name { get; set; } = string.Empty;
        public List<int> ParameterNumbers { get; set; } = new();
        public List<RawGroupNodeDto> ChildGroups { get; set; } = new();
    }

    // ----- Parameter-tree groups -----------------------------------------
    //
    // The DriveGroups tree is an API-owned projection that mirrors
    // the wire format's HIWORD-keyed tree shape (which the disk cache still
    // stores) but is owned by the property consumer. It exposes group IDs and
    // parameter ids; it deliberately does NOT carry any wire-format-specific
    // helpers.

    public sealed class GroupDto
    {
        /// <summary>
        /// A value of 0 is reserved for the root group; the snapshot's Groups list always contains
        /// that root.
        /// </summary>
        public ushort          GroupId          { get; set; }    // 0 means the root group
        public string          Name             { get; set; } = string.Empty;
        public string          FullName         { get; set; } = string.Empty;

        public List<GroupDto>  ChildGroups      { get; set; } = new();
        public List<ParamIdDto> MemberParamIds  { get; set; } = new();
    }

    // ----- Drive descriptor + config -------------------------------------
    public sealed class DriveDescriptorDto
    {
        // Mirrors taFamilies: 1=ModularDrive, 2=MicroDrive, 3=TorqueModuleDrive,
        // 6=AFE (the four PUD numbers the catalogue file supports).
        public int    Family             { get; set; }

        public string DriveSeries        { get; set; } = string.Empty;   // taDriveSeries_T
        public string SoftwareVersion    { get; set; } = string.Empty;     // taSoftwareVersion_T
        public string ProgID             { get; set; } = string.Empty;     // "D1-RST3021-M1-F1-CC-M1-M2-V1-G0-10.4-5.2.3"
        public string BaseDrive          { get; set; } = string.Empty;   // "ND-RST2000-F5"
        public string DatabaseVersion    { get; set; } = string.Empty;   // taDatabaseVersion_s
        public string LanguageFilesSeries{ get; set; } = string.Empty;   // taLanguageFilesSeries_T
        public string PudFile            { get; set; } = string.Empty;   // File name only (no path), as in taPUDFileName_T

        public string OptionA            { get; set; } = string.Empty;
        public string OptionB            { get; set; } = string.Empty;
        public string OptionC0           { get; set; } = string.Empty;
        public string OptionC1           { get; set; } = string.Empty;

        // Populated only when PrePUDcheck_t(true) was run.
        // "Hardware = ..., Software = ..., MainDrive = ...".
        public string DriveInfoString    { get; set; } = string.Empty;
    }

    // ----- Drive snapshot ------------------------------------------------
    //
    // The payload returned from CreateDrive. Every property is downloaded
    // once and packaged up as serializable data. The wrapper just deserializes
    // this. Shaped for consumer convenience rather than mirroring the wire
    // format one-to-one.
    public sealed class DriveSnapshot
    {
        public string                    ProtocolVersion { get; set; } = ProtocolInfo.Version;
        public string                    DriveHandle  { get; set; } = string.Empty;
        public int                       LanguageId   { get; set; }
        public int                       DriveType    { get; set; }

        public DriveDescriptorDto        Descriptor   { get; set; } = new();

        public List<ParameterDto>        Parameters   { get; set; } = new();

        // Groups keyed by node id, ordered so that consumers can walk the tree
        // deterministically. The Root node always carries GroupId == 0.
        public List<GroupDto>            Groups       { get; set; } = new();

        // The Drives.Parameters[] array (lpDrives). Preserves the file order so consumers
        // can reproduce the original tree structure if they ever want to ignore
        // the WORD-keyed lpGroupTree and walk raw parameter order.
        public List<ParamIdDto>          DownloadOrder{ get; set; } = new();

        // Original raw group tree from Drives.Groups. Preserves the
        // wire-format shape (including duplicate HIWORD keys for parameters
        // that appear with multiple indices) for backward-compatible
        // consumers that still drive their own CollectParameterIndices walk.
        public List<RawGroupNodeDto>     RawGroups    { get; set; } = new();

        // Original raw download sequence from Drives.SeqDown.
        // A single `HIWORD<<16 | LOWORD` int array; needed by consumers that
        // rebuild a byte-equal wire-format tree from this snapshot.
        public List<int>                 DownloadSequence { get; set; } = new();
    }
}
