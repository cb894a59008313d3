using Microsoft.Win32;

namespace DriveManagerCtrl.Source
{
    /// <summary>
    /// Paths of the drive maker's installed data.
    /// </summary>
    internal static class Constants
    {
        private const string SharedSourceRegistryKey = @"SOFTWARE\Dorrevia Drives\SharedSource";
        private const string SharedSourcePathValue = "Path";

        /// <summary>
        /// The installed shared-source folder (HKLM SharedSource, value "Path"), ending in '\'.
        /// Empty when the setting is missing.
        /// </summary>
        public static string MCT10SharedSourcePath
        {
            get
            {
                string path;
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(SharedSourceRegistryKey, false))
                {
                    path = key?.GetValue(SharedSourcePathValue) as string;
                }

                if (string.IsNullOrEmpty(path))
                    return string.Empty;

                return path.EndsWith("\\") ? path : path + "\\";
            }
        }
    }
}
