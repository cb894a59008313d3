using System;
using System.Windows.Forms;
using System.Text;
using DriveManagerCtrl.Source;
using static DriveManagerCtrl.Source.FileLogger;

namespace DriveManagerCtrl
{
    /// <summary>Sets the wait cursor on construction and restores the prior cursor on dispose.</summary>
    internal sealed class WaitCursorScope : IDisposable
    {
        /// <summary>
        /// Captured at construction so Dispose can put back whatever cursor was showing, even if it
        /// wasn't the default.
        /// </summary>
        private readonly Cursor _previous;

        public WaitCursorScope()
        {
            _previous = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose() => Cursor.Current = _previous;
    }

    /// <summary>
    /// Reads a fixed-length ASCII string from the ADS device as a raw byte buffer,
    /// strips all NULs and trailing whitespace, and logs a warning when a NUL
    /// appears inside the resulting text.
    /// </summary>
    internal static class AdsStringExtensions
    {
        public static string ReadDriveString(
            this TwinCAT.Ads.AdsClient client,
            uint indexGroup,
            uint indexOffset,
            int length)
        {
            var buf = new byte[length];
            client.Read(indexGroup, indexOffset, new Memory<byte>(buf));
            var raw = Encoding.ASCII.GetString(buf);
            // First NUL as byte offset (char offset may shift once we strip NULs).
            var firstNulIdx = Array.IndexOf(buf, (byte)0);
            var stripped = raw.Replace("\0", "").TrimEnd();
            // Only NULs that sat before the end of the stripped text count as embedded; trailing
            // NUL padding, which a fixed-length buffer normally ends with, logs nothing.
            if (firstNulIdx >= 0 && firstNulIdx < stripped.Length)
            {
                Log.Warn($"ReadDriveString: embedded NUL at offset {firstNulIdx} in '{stripped}'");
            }
            return stripped;
        }
    }
}
