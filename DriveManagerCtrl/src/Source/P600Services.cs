namespace DriveManagerCtrl.Source
{
    internal static class P600Services
    {
        /// <summary>
        /// Result of a set-up write; the storages treat any non-zero value as success.
        /// </summary>
        internal enum eSetupRetVal
        {
            SETUP_OK = 1
        }
    }
}
