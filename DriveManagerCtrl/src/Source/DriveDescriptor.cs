using System.Linq;
using DriveManagerCtrl.Source.P600Xml;

namespace DriveManagerCtrl.Source
{
    /// <summary>
    /// What a new-drive dialog chose: enough to create the drive of either family and to reselect
    /// the same choices when the dialog is opened again.
    /// </summary>
    public class DriveDescriptor
    {
        public const string NoOption = "No option";
        public const string NoOptionValueInDrive = "No Option";

        /// <summary>
        /// P400: the parameters come from the helper process; power size and voltage are the
        /// display texts of the PUD file, the base drive comes from the drive database.
        /// </summary>
        public DriveDescriptor(string driveSeries, string softwareVersion, string databaseVersion, string pudFile,
                               string optionB, string optionC0, string optionC1)
        {
            Family = DriveFamily.P400;
            DriveSeries = driveSeries;
            SoftwareVersion = softwareVersion;
            DatabaseVersion = databaseVersion;
            PudFile = pudFile;
            OptionA = string.Empty;
            OptionB = optionB;
            OptionC0 = optionC0;
            OptionC1 = optionC1;
            DriveInfoString = string.Empty;
            LanguageFilesSeries = driveSeries;

            if (P400DriveDatabase.GetDriveDbRecords().TryGetValue(driveSeries, out var records))
            {
                BaseDrive = records.FirstOrDefault(r => r.DatabaseVersion == databaseVersion)?.BaseDrive ?? string.Empty;
            }
            PudFileManager.TryGetPowerSizeAndVoltage(pudFile, out string powerSize, out string voltage);
            PowerSize = powerSize;
            Voltage = voltage;
        }

        /// <summary>
        /// P600: the parameters come from the parameter XML variant that the drive info string
        /// names; power size and voltage are read back from it.
        /// </summary>
        public DriveDescriptor(string driveSeries, string softwareVersion, string driveInfoString, string optionA, string optionB)
        {
            Family = DriveFamily.P600;
            DriveSeries = driveSeries;
            SoftwareVersion = softwareVersion;
            DriveInfoString = driveInfoString;
            OptionA = optionA;
            OptionB = optionB;
            OptionC0 = NoOption;
            OptionC1 = NoOption;
            DatabaseVersion = string.Empty;
            PudFile = string.Empty;
            BaseDrive = driveSeries;
            LanguageFilesSeries = driveSeries;

            var info = P600XmlUtils.ParseDriveInfo(driveInfoString);
            info.TryGetValue(DriveInfoTokens.Power, out string powerSize);
            info.TryGetValue(DriveInfoTokens.DisplayVoltage, out string voltage);
            PowerSize = powerSize ?? string.Empty;
            Voltage = voltage ?? string.Empty;
        }

        public DriveFamily Family { get; }
        public string DriveSeries { get; }
        public string SoftwareVersion { get; }
        public string DatabaseVersion { get; }
        public string PudFile { get; }
        public string PowerSize { get; }
        public string Voltage { get; }
        public string OptionA { get; }
        public string OptionB { get; }
        public string OptionC0 { get; }
        public string OptionC1 { get; }
        public string DriveInfoString { get; }
        public string BaseDrive { get; } = string.Empty;
        public string LanguageFilesSeries { get; }

        /// <summary>
        /// The parameter library's name, built as HelperDriveService.GetValidCombinations builds
        /// it: "ParameterDLL." + base drive without '-' + "." + database version without '.'.
        /// </summary>
        public string ProgID => "ParameterDLL." + BaseDrive.Replace("-", "") + "." + (DatabaseVersion ?? string.Empty).Replace(".", "");
    }
}
