using static DriveManagerCtrl.Source.DriveParameter;

namespace DriveManagerCtrl.Source.Snapshot
{
    /// <summary>
    /// GUI-side storage that reads values from the snapshot and writes them to
    /// the drive, so the shared Parameter* classes keep working unchanged.
    /// </summary>
    internal sealed class SnapshotParamStorage : IParamDLLValuesStorage
    {
        private const int SETUP = 1;

        private readonly P400Drive _drive;
        private readonly ushort _number;
        private readonly SnapshotDynamicProps _dyn;

        internal SnapshotParamStorage(P400Drive drive, ushort number, SnapshotDynamicProps dyn)
        {
            _drive = drive;
            _number = number;
            _dyn = dyn;
        }

        object IParamDLLValuesStorage.getCurrentValue(int index)
        {
            // Reads come from the snapshot, including any GUI-local override set on _dyn.
            _dyn.GetCurrentValue(SETUP, index, out object o);
            return o;
        }

        object IParamDLLValuesStorage.getStringCurrentValue(int index)
        {
            _dyn.GetStringCurrentValue(SETUP, index, out object o);
            return o;
        }

        bool IParamDLLValuesStorage.setCurrentValue(int index, object value)
        {
            // Writes skip the snapshot and go straight to the drive, so the snapshot value stays
            // stale until it is refreshed.
            return _drive.WriteValue(_number, index, value);
        }
    }
}
