/*
 * Three polling sources; FromGrid is zero and therefore the default.
 */
namespace DriveManagerCtrl.Source
{
    public enum PollingType
    {
        FromGrid,
        FromStartupDrive,
        FromStatusPlugin
    }
}
