using System.Collections;
using System.Collections.Generic;
using DriveManager.Ipc.Contract;
using DriveManagerCtrl.Source.P600Xml;

namespace DriveManagerCtrl.Source.Snapshot
{
    /// <summary>
    /// Read-only IStaticProps over a StaticPropsDto (GUI side).
    /// </summary>
    internal sealed class SnapshotStaticProps : IStaticProps
    {
        private readonly StaticPropsDto _s;

        public SnapshotStaticProps(StaticPropsDto dto) { _s = dto; }

        public int DataType { get { return _s.DataType; } }
        public int Number { get { return _s.Number; } }
        public int IsShownInPcList { get { return _s.IsShownInPcList; } }
        public int IsStdBusReadOnly { get { return _s.IsStdBusReadOnly; } }
        public int IsArray { get { return _s.IsArray; } }
        public int ArrayLength { get { return _s.ArrayLength; } }
        public int IsEnumerated { get { return _s.IsEnumerated; } }
        public int DisplayResolution { get { return _s.DisplayResolution; } }
        public int DisplayFormat { get { return _s.DisplayFormat; } }
        public double ConversionFactor { get { return _s.ConversionFactor; } }
        public object DefaultValue { get { return _s.DefaultValue.ToObject(); } }
        public bool NotWhileRunning { get { return _s.NotWhileRunning; } }
        public int ComponentCount { get { return _s.ComponentCount; } }
        public string ComponentSeparator { get { return _s.ComponentSeparator ?? string.Empty; } }
    }

    /// <summary>
    /// IDynamicProps over a DynamicBlockDto with per-index display substitutions
    /// applied locally. Mutable because GUI-side local relationships may overwrite
    /// a value, and session-backed refresh may install a new retrieved block.
    /// </summary>
    internal sealed class SnapshotDynamicProps : IDynamicProps
    {
        private DynamicBlockDto _d;
        private readonly Dictionary<int, int> _localOverrides = new Dictionary<int, int>();

        public SnapshotDynamicProps(DynamicBlockDto dto) { _d = dto; }

        private HelperDriveSession _session;
        private ushort _number;

        public void AttachSession(HelperDriveSession session, ushort number)
        {
            _session = session;
            _number = number;
        }

        public void ApplyRefresh(DynamicBlockDto dto)
        {
            _d = dto;
            // Overrides are dropped because they were made against the previous block.
            _localOverrides.Clear();
        }

        private static object At(List<ValueDto> list, int index)
        {
            // Out-of-range indexes return null rather than throwing.
            if (index < 0 || index >= list.Count) return null;
            return list[index].ToObject();
        }

        public void GetName(out object name) { name = _d.Name ?? string.Empty; }
        public void GetDisplayUnit(int setup, out object unit) { unit = _d.DisplayUnit ?? string.Empty; }
        public void GetHelpText(out object helpText) { helpText = _d.HelpText ?? string.Empty; }

        public void GetCurrentValue(int setup, int index, out object value)
        {
            // A local override takes precedence over the snapshot value until ApplyRefresh clears
            // it.
            if (_localOverrides.TryGetValue(index, out int o)) { value = o; return; }
            value = At(_d.CurrentValueByIndex, index);
        }

        public void GetStringCurrentValue(int setup, int index, out object value)
        {
            // String values ignore local overrides, so after SetCurrentValue the numeric and
            // string forms can disagree.
            value = At(_d.StringCurrentValueByIndex, index);
        }

        public void SetCurrentValue(int setup, int index, int value, out int retVal)
        {
            // GUI-local only (display substitution); never written to the drive.
            _localOverrides[index] = value;
            retVal = (int)P600Services.eSetupRetVal.SETUP_OK;
        }

        public void GetMin(int setup, int index, out object value) { value = At(_d.MinByIndex, index); }
        public void GetMax(int setup, int index, out object value) { value = At(_d.MaxByIndex, index); }

        public void IsValidValue(int setup, int index, int value, out int isValid)
        {
            if (_session != null)
            {
                try
                {
                    // The session check is authoritative when attached; it falls back to local
                    // limits only when the call throws.
                    isValid = _session.IsValidValue(_number, (ushort)index, value, setup) ? 1 : 0;
                    return;
                }
                catch (System.Exception ex)
                {
                    FileLogger.Log.Warn("[SnapshotDynamicProps] IsValidValue RPC failed, using local check: " + ex.Message);
                }
            }

            // Local check: the value must lie within min..max when known, and if choices exist it
            // must also match one of them by number. For min 0, max 10 and choices {1, 3}, the
            // value 2 is rejected.
            isValid = 1;
            object min = At(_d.MinByIndex, index);
            object max = At(_d.MaxByIndex, index);
            if (min != null && value < System.Convert.ToInt64(min)) { isValid = 0; return; }
            if (max != null && value > System.Convert.ToInt64(max)) { isValid = 0; return; }
            var list = ChoicesAt(index);
            if (list.Count > 0)
            {
                isValid = 0;
                foreach (var c in list)
                    if (c.Number == value) { isValid = 1; break; }
            }
        }

        public void GetEnumeratedValuesList(int setup, int index, out IEnumerator choices)
        {
            var l = new List<string>();
            foreach (var c in ChoicesAt(index))
                l.Add(c.Number + ":" + c.Text);
            choices = l.GetEnumerator();
        }

        private List<ChoiceDto> ChoicesAt(int index)
        {
            if (index >= 0 && index < _d.EnumeratedChoicesByIndex.Count)
                return _d.EnumeratedChoicesByIndex[index];
            // An index without its own list reuses index 0's choices, matching how a single slot
            // is built for non-array parameters.
            return _d.EnumeratedChoicesByIndex.Count > 0 ? _d.EnumeratedChoicesByIndex[0] : new List<ChoiceDto>();
        }
    }
}
