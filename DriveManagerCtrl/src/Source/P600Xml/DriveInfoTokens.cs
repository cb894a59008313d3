/*
 * Keys of the semicolon-separated key=value drive-info string that
 * P600DriveIndexRecord.ToDriveInfoString writes and P600XmlUtils.ParseDriveInfo reads. Keys are
 * matched ordinally, so case matters.
 */
namespace DriveManagerCtrl.Source.P600Xml
{
    internal static class DriveInfoTokens
    {
        public const string DriveType = "D";
        public const string SwVersion = "R";
        public const string Power = "W";
        public const string Voltage = "V";
        public const string Phase = "P";
        /// <summary>
        /// ToDriveInfoString does not write FormatVersion, Language or the four option keys, and
        /// ParseDriveInfo keeps them like any other key.
        /// </summary>
        public const string FormatVersion = "F";
        public const string BaseDrive = "B";
        public const string Language = "L";
        public const string Option1 = "O1";
        public const string Option2 = "O2";
        public const string Option3 = "O3";
        public const string Option4 = "O4";
        public const string DisplayVoltage = "DV";
    }
}
