// Stand-in for the native helper process (DriveMgrHelper.exe) that hosts the drive maker's parameter library:
// serves the IPC contract over the pipe with drive data from its embedded Data files.
// Test switches: DRIVEMGR_STUB_EXIT=1 exits before connecting; DRIVEMGR_STUB_DELAY_MS=n sleeps n ms before each answer.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Text.Json;
using System.Threading;
using DriveManager.Ipc.Contract;

namespace DriveMgrHelper
{
    internal static class Program
    {
        private static string _logPath;
        private static readonly Dictionary<string, DriveState> Drives = new Dictionary<string, DriveState>();
        private static int _nextHandle;

        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: DriveMgrHelper <pipeName> [logPath]");
                return 2;
            }
            _logPath = args.Length > 1 ? args[1] : null;

            if (Environment.GetEnvironmentVariable("DRIVEMGR_STUB_EXIT") == "1")
            {
                Log("exit requested before connecting");
                return 3;
            }
            int.TryParse(Environment.GetEnvironmentVariable("DRIVEMGR_STUB_DELAY_MS"), out int delayMs);

            try
            {
                using (var pipe = new NamedPipeClientStream(".", args[0], PipeDirection.InOut))
                {
                    pipe.Connect(15000);
                    Log("connected to " + args[0]);
                    while (true)
                    {
                        IpcRequest request;
                        try { request = Wire.Read<IpcRequest>(pipe); }
                        catch (EndOfStreamException) { break; }
                        catch (IOException) { break; }

                        IpcResponse response;
                        try { response = Handle(request); }
                        catch (Exception ex) { response = IpcResponse.Fail(ex.Message); }
                        if (!response.Ok) Log(request.Op + " failed: " + response.Error);

                        if (delayMs > 0 && request.Op != IpcOp.Dispose) Thread.Sleep(delayMs);
                        try { Wire.Write(pipe, response); pipe.Flush(); }
                        catch (IOException) { break; }
                        if (request.Op == IpcOp.Dispose) break;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("DriveMgrHelper: " + ex.Message);
                Log("error: " + ex.Message);
                return 1;
            }
            Log("exit");
            return 0;
        }

        private static IpcResponse Handle(IpcRequest r)
        {
            switch (r.Op)
            {
                case IpcOp.Ping:
                    return new IpcResponse { Ok = true };
                case IpcOp.CreateDrive:
                    return CreateDrive(r.CreateDrive);
                case IpcOp.SetValue:
                    {
                        var q = r.SetValue;
                        var drive = Find(q?.DriveHandle);
                        var result = new SetValueResult();
                        result.RetVal = drive.Write(q.Id, q.Value, result.Affected) ? 1 : 0;
                        return new IpcResponse { Ok = true, SetValue = result };
                    }
                case IpcOp.SetValues:
                    {
                        var q = r.SetValues;
                        var drive = Find(q?.DriveHandle);
                        var result = new SetValueResult { RetVal = 1 };
                        foreach (var item in q.Items)
                            if (!drive.Write(item.Id, item.Value, result.Affected)) result.RetVal = 0;
                        return new IpcResponse { Ok = true, SetValue = result };
                    }
                case IpcOp.IsValidValue:
                    {
                        var q = r.IsValidValue;
                        var drive = Find(q?.DriveHandle);
                        var p = drive.Get(q.Id);
                        return new IpcResponse { Ok = true, IsValid = p.Data.DataType != StringType && p.IsValid(q.Id.Index, q.Value) };
                    }
                case IpcOp.RefreshDynamic:
                    {
                        var q = r.RefreshDynamic;
                        var drive = Find(q?.DriveHandle);
                        var result = new RefreshDynamicResult();
                        var ids = q.Ids.Count > 0 ? q.Ids : drive.Params.Values.Select(p => new ParamIdDto { Number = (ushort)p.Data.Number }).ToList();
                        foreach (var id in ids)
                            DriveState.AddAffected(result.Refreshed, drive.Get(id), id.Index);
                        return new IpcResponse { Ok = true, RefreshDynamic = result };
                    }
                case IpcOp.GetValidCombinations:
                    {
                        var text = Combinations(r.GetValidCombinations?.ProgId ?? string.Empty);
                        return text == null
                            ? IpcResponse.Fail("Unknown ProgID '" + r.GetValidCombinations?.ProgId + "'.")
                            : new IpcResponse { Ok = true, ValidCombinations = text };
                    }
                case IpcOp.Dispose:
                    if (r.Dispose != null) Drives.Remove(r.Dispose.DriveHandle);
                    return new IpcResponse { Ok = true };
                default:
                    return IpcResponse.Fail("Unknown op " + r.Op + ".");
            }
        }

        private static IpcResponse CreateDrive(CreateDriveRequest q)
        {
            var d = q?.Descriptor ?? new DriveDescriptorDto();
            var data = Load<DriveData>("P400Drive.json");
            if (!data.Series.Contains(d.DriveSeries))
                return IpcResponse.Fail("Unknown drive series '" + d.DriveSeries + "'.");

            var handle = "drive-" + (++_nextHandle);
            var drive = new DriveState(data);
            Drives[handle] = drive;

            var snap = new DriveSnapshot
            {
                DriveHandle = handle,
                LanguageId = q.LanguageId,
                DriveType = q.DriveType,
                Descriptor = d,
                DownloadSequence = new List<int>(data.DownloadSequence),
                DownloadOrder = data.DownloadSequence.Select(n => new ParamIdDto { Number = (ushort)n }).ToList(),
                RawGroups = data.Groups.Select(ToRaw).ToList(),
                Groups = { new GroupDto { GroupId = 0, Name = data.Groups[0].Name, FullName = data.Groups[0].Name } },
            };
            foreach (var p in drive.Params.Values)
            {
                var pd = p.Data;
                snap.Parameters.Add(new ParameterDto
                {
                    Id = new ParamIdDto { Number = (ushort)pd.Number },
                    Static = new StaticPropsDto
                    {
                        DataType = pd.DataType,
                        DefaultValue = pd.DataType == StringType ? ValueDto.FromString(pd.Text ?? string.Empty) : ValueDto.FromInt32(pd.Default),
                        Number = pd.Number,
                        IsShownInPcList = 1,
                        IsStdBusReadOnly = pd.ReadOnly ? 1 : 0,
                        IsArray = pd.ArrayLength > 0 ? 1 : 0,
                        ArrayLength = pd.ArrayLength,
                        IsEnumerated = pd.Choices.Count > 0 ? 1 : 0,
                        DisplayResolution = pd.DisplayResolution,
                        DisplayFormat = pd.DisplayFormat,
                        ConversionFactor = 1.0,
                        NotWhileRunning = pd.NotWhileRunning,
                    },
                    Dynamic = drive.Block(p),
                    IsWritable = !pd.ReadOnly,
                    IsScalar = pd.ArrayLength == 0,
                    PresentIndices = Enumerable.Range(0, pd.ArrayLength).ToList(),
                });
            }
            Log("created " + handle + " for " + d.DriveSeries + " " + d.SoftwareVersion);
            return new IpcResponse { Ok = true, Snapshot = snap };
        }

        private static RawGroupNodeDto ToRaw(GroupData g)
        {
            return new RawGroupNodeDto
            {
                Name = g.Name,
                ParameterNumbers = new List<int>(g.Parameters),
                ChildGroups = g.Children.Select(ToRaw).ToList(),
            };
        }

        /// <summary>The option-combination lines of the "[ProgID]" section, '\n'-separated; null when absent.</summary>
        private static string Combinations(string progId)
        {
            string text;
            using (var reader = new StreamReader(Resource("OptionCombinations.txt")))
                text = reader.ReadToEnd();
            List<string> lines = null;
            foreach (var raw in text.Split('\n'))
            {
                var line = raw.TrimEnd('\r');
                if (line.StartsWith("[", StringComparison.Ordinal))
                {
                    if (lines != null) break;
                    if (string.Equals(line.Trim('[', ']'), progId, StringComparison.OrdinalIgnoreCase))
                        lines = new List<string>();
                }
                else if (lines != null && line.Length > 0)
                    lines.Add(line);
            }
            return lines == null ? null : string.Join("\n", lines);
        }

        private static DriveState Find(string handle)
        {
            if (handle == null || !Drives.TryGetValue(handle, out var d))
                throw new InvalidOperationException("Unknown drive handle '" + handle + "'.");
            return d;
        }

        private static Stream Resource(string name)
        {
            return typeof(Program).Assembly.GetManifestResourceStream(name)
                   ?? throw new FileNotFoundException("Embedded data file missing: " + name);
        }

        private static T Load<T>(string name)
        {
            using (var s = Resource(name))
            using (var reader = new StreamReader(s))
                return JsonSerializer.Deserialize<T>(reader.ReadToEnd());
        }

        internal static void Log(string line)
        {
            if (string.IsNullOrEmpty(_logPath)) return;
            try
            {
                File.AppendAllText(_logPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") +
                    " [DriveMgrHelper " + Process.GetCurrentProcess().Id + "] " + line + Environment.NewLine);
            }
            catch
            {
                // The log is best effort.
            }
        }

        internal const int StringType = 0x09; // VISIBLE_STRING
    }

    /// <summary>One created drive: the current value of every parameter index.</summary>
    internal sealed class DriveState
    {
        public readonly SortedDictionary<int, ParamState> Params = new SortedDictionary<int, ParamState>();

        public DriveState(DriveData data)
        {
            foreach (var pd in data.Parameters)
                Params[pd.Number] = new ParamState(this, pd);
        }

        public ParamState Get(ParamIdDto id)
        {
            if (id == null || !Params.TryGetValue(id.Number, out var p))
                throw new InvalidOperationException("Unknown parameter " + id?.Number + ".");
            if (id.Index >= p.Count)
                throw new InvalidOperationException("Parameter " + id.Number + " has no index " + id.Index + ".");
            return p;
        }

        /// <summary>Checks and keeps a value; the written parameter and those whose limits follow it are added to affected.</summary>
        public bool Write(ParamIdDto id, ValueDto value, List<AffectedParamDto> affected)
        {
            var p = Get(id);
            bool ok = !p.Data.ReadOnly && p.TrySet(id.Index, value);
            AddAffected(affected, p, id.Index);
            foreach (var other in Params.Values)
                if (other.Data.MinFrom == p.Data.Number || other.Data.MaxFrom == p.Data.Number)
                    AddAffected(affected, other, 0);
            return ok;
        }

        /// <summary>Adds the current block of p, replacing an earlier one of the same number.</summary>
        public static void AddAffected(List<AffectedParamDto> list, ParamState p, int index)
        {
            list.RemoveAll(a => a.Id.Number == p.Data.Number);
            list.Add(new AffectedParamDto { Id = new ParamIdDto { Number = (ushort)p.Data.Number, Index = (ushort)index }, Dynamic = p.Drive.Block(p) });
        }

        public int MinAt(ParamState p) => p.Data.MinFrom is int n ? Params[n].Values[0] : p.Data.Min;
        public int MaxAt(ParamState p) => p.Data.MaxFrom is int n ? Params[n].Values[0] : p.Data.Max;

        public DynamicBlockDto Block(ParamState p)
        {
            var b = new DynamicBlockDto { Name = p.Data.Name, DisplayUnit = p.Data.Unit ?? string.Empty, HelpText = p.Data.Help ?? string.Empty };
            for (int i = 0; i < p.Count; i++)
            {
                bool isString = p.Data.DataType == Program.StringType;
                b.CurrentValueByIndex.Add(isString ? ValueDto.Null : ValueDto.FromInt32(p.Values[i]));
                b.StringCurrentValueByIndex.Add(ValueDto.FromString(isString ? p.Texts[i] : p.Values[i].ToString()));
                b.MinByIndex.Add(ValueDto.FromInt32(MinAt(p)));
                b.MaxByIndex.Add(ValueDto.FromInt32(MaxAt(p)));
                b.EnumeratedChoicesByIndex.Add(p.Data.Choices.Select(c => new ChoiceDto { Number = c.Number, Text = c.Text }).ToList());
            }
            return b;
        }
    }

    internal sealed class ParamState
    {
        public readonly DriveState Drive;
        public readonly ParamData Data;
        public readonly int[] Values;
        public readonly string[] Texts;
        public int Count => Values.Length;

        public ParamState(DriveState drive, ParamData data)
        {
            Drive = drive;
            Data = data;
            int count = Math.Max(1, data.ArrayLength);
            Values = new int[count];
            Texts = new string[count];
            for (int i = 0; i < count; i++)
            {
                Values[i] = data.Values != null && i < data.Values.Count ? data.Values[i] : data.Default;
                Texts[i] = data.Text ?? string.Empty;
            }
        }

        public bool IsValid(int index, long value)
        {
            if (value < Drive.MinAt(this) || value > Drive.MaxAt(this)) return false;
            return Data.Choices.Count == 0 || Data.Choices.Any(c => c.Number == value);
        }

        public bool TrySet(int index, ValueDto value)
        {
            if (Data.DataType == Program.StringType)
            {
                if (value?.Kind != ValueKind.String || value.Str.Length < Drive.MinAt(this) || value.Str.Length > Drive.MaxAt(this))
                    return false;
                Texts[index] = value.Str;
                return true;
            }
            long v;
            switch (value?.Kind)
            {
                case ValueKind.Int32:
                case ValueKind.UInt32:
                case ValueKind.Int64:
                case ValueKind.UInt64:
                case ValueKind.Bool:
                    v = value.I64;
                    break;
                case ValueKind.Double when Math.Floor(value.R8) == value.R8:
                    v = (long)value.R8;
                    break;
                default:
                    return false;
            }
            if (!IsValid(index, v)) return false;
            Values[index] = (int)v;
            return true;
        }
    }

    // ----- Data file shapes (Data/P400Drive.json) -----

    internal sealed class DriveData
    {
        public List<string> Series { get; set; } = new List<string>();
        public List<ParamData> Parameters { get; set; } = new List<ParamData>();
        public List<GroupData> Groups { get; set; } = new List<GroupData>();
        public List<int> DownloadSequence { get; set; } = new List<int>();
    }

    internal sealed class ParamData
    {
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Unit { get; set; } = string.Empty;
        public string Help { get; set; } = string.Empty;
        public int DataType { get; set; }
        public bool ReadOnly { get; set; }
        public bool NotWhileRunning { get; set; }
        public int DisplayResolution { get; set; }
        public int DisplayFormat { get; set; }
        /// <summary>0 for a scalar.</summary>
        public int ArrayLength { get; set; }
        public int Min { get; set; }
        public int Max { get; set; }
        /// <summary>The minimum (maximum) is the current value of this parameter.</summary>
        public int? MinFrom { get; set; }
        public int? MaxFrom { get; set; }
        public int Default { get; set; }
        /// <summary>Current values per index; Default where absent.</summary>
        public List<int> Values { get; set; }
        /// <summary>Default and current text of a VISIBLE_STRING parameter (Min/Max bound its length).</summary>
        public string Text { get; set; }
        public List<ChoiceDto> Choices { get; set; } = new List<ChoiceDto>();
    }

    internal sealed class GroupData
    {
        public string Name { get; set; } = string.Empty;
        public List<int> Parameters { get; set; } = new List<int>();
        public List<GroupData> Children { get; set; } = new List<GroupData>();
    }
}
