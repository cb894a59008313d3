/*
 * Replays snapshot DTOs through IStaticProps and IDynamicProps, so code written against live drive
 * properties can run on the GUI side. SnapshotStaticProps passes DTO fields straight through.
 * SnapshotDynamicProps answers per-index reads from a DynamicBlockDto, with integer overrides from
 * SetCurrentValue layered on top of it. ApplyRefresh swaps in a new block and drops the overrides.
 * After AttachSession, IsValidValue asks the session first and falls back to a local
 * min/max/choice check. The readers here ignore the setup argument.
 */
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
        private readonly StaticPropsDto _dto;

        public SnapshotStaticProps(StaticPropsDto dto) { _dto = dto; }

        public int DataType { get { return _dto.DataType; } }
        public int Number { get { return _dto.Number; } }
        public int IsShownInPcList { get { return _dto.IsShownInPcList; } }
        public int IsStdBusReadOnly { get { return _dto.IsStdBusReadOnly; } }
        public int IsArray { get { return _dto.IsArray; } }
        public int ArrayLength { get { return _dto.ArrayLength; } }
        public int IsEnumerated { get { return _dto.IsEnumerated; } }
        public int DisplayResolution { get { return _dto.DisplayResolution; } }
        public int DisplayFormat { get { return _dto.DisplayFormat; } }
        public double ConversionFactor { get { return _dto.ConversionFactor; } }
        /// <summary>
        /// The value is converted from the ValueDto on every read.
        /// </summary>
        public object DefaultValue { get { return _dto.DefaultValue.ToObject(); } }
        public bool NotWhileRunning { get { return _dto.NotWhileRunning; } }
        public int ComponentCount { get { return _dto.ComponentCount; } }
        /// <summary>
        /// A null separator is returned as an empty string.
        /// </summary>
        public string ComponentSeparator { get { return _dto.ComponentSeparator ?? string.Empty; } }
    }

    /// <summary>
    /// IDynamicProps over a DynamicBlockDto with per-index display substitutions
    /// applied locally. Mutable because GUI-side local relationships may overwrite
    /// a value, and session-backed refresh may install a new retrieved block.
    /// </summary>
    internal sealed class SnapshotDynamicProps : IDynamicProps
    {
        private DynamicBlockDto _block;
        /// <summary>
        /// Overrides are keyed by element index. GetCurrentValue checks them before the block, but
        /// GetStringCurrentValue does not, so the string value stays the snapshot value.
        /// </summary>
        private readonly Dictionary<int, int> _localOverrides = new Dictionary<int, int>();

        public SnapshotDynamicProps(DynamicBlockDto dto) { _block = dto; }

        /// <summary>
        /// Null until AttachSession is called; while it is null, IsValidValue uses only the local
        /// check.
        /// </summary>
        private HelperDriveSession _session;
        private ushort _number;

        public void AttachSession(HelperDriveSession session, ushort number)
        {
            _session = session;
            _number = number;
        }

        /// <summary>
        /// Clearing the overrides lets the values of the new block show through.
        /// </summary>
        public void ApplyRefresh(DynamicBlockDto dto)
        {
            _block = dto;
            _localOverrides.Clear();
        }

        /// <summary>
        /// An index outside the list gives null instead of throwing; for example, index 3 on a
        /// one-entry list returns null.
        /// </summary>
        private static object At(List<ValueDto> list, int index)
        {
            if (index < 0 || index >= list.Count) return null;
            return list[index].ToObject();
        }

        public void GetName(out object name) { name = _block.Name ?? string.Empty; }
        public void GetDisplayUnit(int setup, out object unit) { unit = _block.DisplayUnit ?? string.Empty; }
        public void GetHelpText(out object helpText) { helpText = _block.HelpText ?? string.Empty; }

        public void GetCurrentValue(int setup, int index, out object value)
        {
            if (_localOverrides.TryGetValue(index, out int o)) { value = o; return; }
            value = At(_block.CurrentValueByIndex, index);
        }

        public void GetStringCurrentValue(int setup, int index, out object value)
        {
            value = At(_block.StringCurrentValueByIndex, index);
        }

        /// <summary>
        /// A repeated call for the same index replaces the earlier override, and the result is
        /// always reported as SETUP_OK.
        /// </summary>
        public void SetCurrentValue(int setup, int index, int value, out int retVal)
        {
            // GUI-local only (display substitution); never written to the drive.
            _localOverrides[index] = value;
            retVal = (int)P600Services.eSetupRetVal.SETUP_OK;
        }

        public void GetMin(int setup, int index, out object value) { value = At(_block.MinByIndex, index); }
        public void GetMax(int setup, int index, out object value) { value = At(_block.MaxByIndex, index); }

        /// <summary>
        /// A session answer becomes 1 or 0. If the call throws, a warning is logged and the code
        /// falls through to the local check below.
        /// </summary>
        public void IsValidValue(int setup, int index, int value, out int isValid)
        {
            if (_session != null)
            {
                try
                {
                    isValid = _session.IsValidValue(_number, (ushort)index, value, setup) ? 1 : 0;
                    return;
                }
                catch (System.Exception ex)
                {
                    FileLogger.Log.Warn("[SnapshotDynamicProps] IsValidValue RPC failed, using local check: " + ex.Message);
                }
            }

            // For example, with min 0 and max 100, the value 150 gives 0. With choices 1, 2 and 5,
            // the value 3 is within range but gives 0. A bound that is null is skipped.
            isValid = 1;
            object min = At(_block.MinByIndex, index);
            object max = At(_block.MaxByIndex, index);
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
            // Each choice is formatted as its number, a colon and its text.
            var l = new List<string>();
            foreach (var c in ChoicesAt(index))
                l.Add(c.Number + ":" + c.Text);
            choices = l.GetEnumerator();
        }

        /// <summary>
        /// An out-of-range index falls back to the list for index 0, so a scalar block with one
        /// list answers every index from it. With no lists at all, an empty list is returned.
        /// </summary>
        private List<ChoiceDto> ChoicesAt(int index)
        {
            if (index >= 0 && index < _block.EnumeratedChoicesByIndex.Count)
                return _block.EnumeratedChoicesByIndex[index];
            return _block.EnumeratedChoicesByIndex.Count > 0 ? _block.EnumeratedChoicesByIndex[0] : new List<ChoiceDto>();
        }
    }
}
