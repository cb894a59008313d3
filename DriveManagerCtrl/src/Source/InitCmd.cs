namespace DriveManagerCtrl.Source
{
    /// <summary>
    /// CoE object address of a parameter's start-up command.
    /// </summary>
    public class InitCmd
    {
        public InitCmd(int index, int subIndex)
        {
            Index = index;
            SubIndex = subIndex;
        }

        public int Index { get; }

        public int SubIndex { get; }
    }
}
