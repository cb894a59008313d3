/*
 * Appends timestamped, level-tagged lines through the single shared Logger in Log; Write
 * serializes the appends under a lock and drops a line when the append throws IOException.
 */
using System;
using System.IO;

namespace DriveManagerCtrl.Source
{
    /// <summary>
    /// Plain log file in the temp folder; the helper process is handed the same path.
    /// </summary>
    public static class FileLogger
    {
        public static readonly Logger Log = new Logger(GetTempFilePath("DriveManagerCtrl"));

        /// <summary>
        /// Path.Combine adds a separator only when the temp path lacks one.
        /// </summary>
        public static string GetTempFilePath(string name)
        {
            return Path.Combine(Path.GetTempPath(), name + ".log");
        }

        public sealed class Logger
        {
            private readonly string _path;
            /// <summary>
            /// One lock per Logger instance, so threads of this process never interleave lines; it
            /// does not coordinate with other processes.
            /// </summary>
            private readonly object _gate = new object();

            internal Logger(string path)
            {
                _path = path;
            }

            public void Debug(string message) => Write("DEBUG", message);
            public void Info(string message) => Write("INFO", message);
            public void Warn(string message) => Write("WARN", message);
            public void Error(string message) => Write("ERROR", message);

            private void Write(string level, string message)
            {
                try
                {
                    lock (_gate)
                    {
                        // Each line opens, appends to and closes the file; exceptions other than
                        // IOException still reach the caller.
                        File.AppendAllText(_path, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{level}] {message}{Environment.NewLine}");
                    }
                }
                catch (IOException)
                {
                    // A log line is never worth failing the caller.
                }
            }
        }
    }
}
