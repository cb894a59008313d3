using System.Collections.Generic;

namespace DriveManager.Ipc.Contract
{
    // ----- Transport envelope ---------------------------------------------
    //
    // The bitness wrappers exchange these over a named pipe. Keep them as plain
    // POCOs so System.Text.Json can serialize them.
    //
    // Every frame carries `ProtocolVersion`.

    public sealed class IpcRequest
    {
        /// <summary>
        /// Defaults to the current protocol version, so a sender that never sets it still stamps
        /// every request with its own version.
        /// </summary>
        public string ProtocolVersion { get; set; } = ProtocolInfo.Version;
        public IpcOp Op { get; set; }

        // Exactly one of the following is populated, depending on Op.
        public CreateDriveRequest?    CreateDrive   { get; set; }
        public SetValueRequest?       SetValue      { get; set; }
        public SetValuesRequest?      SetValues     { get; set; }
        public IsValidValueRequest?   IsValidValue  { get; set; }
        public RefreshDynamicRequest? RefreshDynamic{ get; set; }
        public DisposeRequest?        Dispose       { get; set; }
        /// <summary>
        /// Ping has no payload property, so a Ping request carries none of the fields above.
        /// </summary>
        public GetValidCombinationsRequest? GetValidCombinations { get; set; }
    }

    public sealed class IpcResponse
    {
        public string ProtocolVersion { get; set; } = ProtocolInfo.Version;
        public bool   Ok              { get; set; }
        public string? Error          { get; set; }    // populated when Ok == false

        // Exactly one of the following is populated when Ok == true, depending
        // on the matching request op.
        public DriveSnapshot?        Snapshot       { get; set; }
        public SetValueResult?       SetValue       { get; set; }
        /// <summary>
        /// A plain bool, not nullable, so it is always written even for ops that are not
        /// IsValidValue; read it only when the request op was IsValidValue.
        /// </summary>
        public bool                  IsValid        { get; set; }
        public RefreshDynamicResult? RefreshDynamic { get; set; }
        public string?               ValidCombinations { get; set; }

        /// <summary>
        /// Builds a failed response with no payload; the version property keeps its default.
        /// </summary>
        public static IpcResponse Fail(string error) => new IpcResponse { Ok = false, Error = error };
    }

    public sealed class GetValidCombinationsRequest
    {
        // Same wire format as the dlgvalidcombi "ID/descriptor" string element
        // (begins with '/').  Empty string (or a lone "/") means "no constraint".
        public string ProgId { get; set; } = string.Empty;
    }

    // ----- Operation payloads --------------------------------------------

    public sealed class CreateDriveRequest
    {
        public int    DriveType  { get; set; }   // DT_StandardDrives / DT_NetworkDrives / DT_DummyDrives
        public DriveDescriptorDto Descriptor { get; set; } = new();
        public int    LanguageId { get; set; }
    }

    public sealed class SetValueRequest
    {
        public string    DriveHandle { get; set; } = string.Empty;
        public ParamIdDto Id         { get; set; } = new();
        /// <summary>
        /// Defaults to 1, so a request that omits Setup on the wire deserializes with Setup = 1.
        /// </summary>
        public int       Setup       { get; set; } = 1; // SU_Edit
        /// <summary>
        /// Defaults to the shared Null instance; a sender that never sets Value transmits Kind =
        /// Null.
        /// </summary>
        public ValueDto  Value       { get; set; } = ValueDto.Null;
    }

    // One affected-parameter record returned by SetValue. Mirrors the per-
    // affected-param information BuildSetValueResponse used to serialize into
    // a single comma-delimited string -- this is still bitwise data (numbers),
    // just packaged for JSON.
    public sealed class AffectedParamDto
    {
        public ParamIdDto      Id      { get; set; } = new();
        public DynamicBlockDto Dynamic { get; set; } = new();
    }

    // One (parameter, value) pair as supplied by the host's parameter-initializer
    // orchestration. Same shape as SetValueRequest minus the drive handle (which
    // is shared across all items in the batch -- see SetValuesRequest).
    public sealed class SetValueItem
    {
        public ParamIdDto Id    { get; set; } = new();
        /// <summary>
        /// Same defaults as SetValueRequest: Setup 1 and a Null value when omitted.
        /// </summary>
        public int        Setup { get; set; } = 1;
        public ValueDto   Value { get; set; } = ValueDto.Null;
    }

    public sealed class SetValuesRequest
    {
        public string                  DriveHandle { get; set; } = string.Empty;
        /// <summary>
        /// All items apply to the single DriveHandle above; an empty list is a valid, empty batch.
        /// </summary>
        public List<SetValueItem>      Items       { get; set; } = new();
    }

    public sealed class SetValueResult
    {
        public int                          RetVal   { get; set; }   // FalBool
        public List<AffectedParamDto>       Affected { get; set; } = new();
    }

    public sealed class IsValidValueRequest
    {
        public string   DriveHandle { get; set; } = string.Empty;
        public ParamIdDto Id         { get; set; } = new();
        /// <summary>
        /// A raw int rather than a ValueDto, so only integer-valued candidates can be checked
        /// through this request.
        /// </summary>
        public int      Value       { get; set; }
        public int      Setup       { get; set; } = 1;
    }

    public sealed class RefreshDynamicRequest
    {
        public string         DriveHandle { get; set; } = string.Empty;
        /// <summary>
        /// Lists the parameter ids whose dynamic blocks should come back in
        /// RefreshDynamicResult.Refreshed.
        /// </summary>
        public List<ParamIdDto> Ids       { get; set; } = new();
    }

    public sealed class RefreshDynamicResult
    {
        public List<AffectedParamDto> Refreshed { get; set; } = new();
    }

    public sealed class DisposeRequest
    {
        public string DriveHandle { get; set; } = string.Empty;
    }
}
