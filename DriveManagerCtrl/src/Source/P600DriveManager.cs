using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using DriveManagerCtrl.Source.P600Xml;

namespace DriveManagerCtrl.Source
{
    /// <summary>
    /// Answers the P600 dialog and drive from the installed XML database: the drive tables
    /// (DriveTable_*.xml) and the option slot file (OptionUIDs.xml) in the folder named by the
    /// registry under KeyCode. The files are read afresh on every call; an unknown series or
    /// version gives empty results.
    /// </summary>
    internal static class P600DriveManager
    {
        /// <summary>
        /// Registry key (HKLM) whose "DriveTablePath" value names the XML folder.
        /// </summary>
        public const string KeyCode = @"SOFTWARE\Dorrevia Drives\XMLDB";

        /// <summary>
        /// Option A of every P600 drive: the EtherCAT option as named in the drive table.
        /// </summary>
        public const string EtherCATOptionName = "EtherCAT Option";

        private const string OptionUIDsFileName = "OptionUIDs.xml";

        /// <summary>
        /// Name of the parameter description file for the drive the info string describes, or
        /// null when the folder or the drive is not found.
        /// </summary>
        public static string? GetParameterDescriptionFileName(string driveInfoString)
        {
            P600DriveTable? driveTable = LoadDriveTable();
            if (driveTable == null)
                return null;

            return P600XmlUtils.FindDriveIndexRecord(driveTable, driveInfoString)?.ParameterDescriptionFileName;
        }

        /// <summary>
        /// UID of the named option in the slot (1 = option A, 2 = option B, 3 and 4 = options C0 and
        /// C1); 0 when the option does not fit that slot, which adds no option token.
        /// </summary>
        public static int GetOptionUid(string series, string softwareVersion, int slot, string optionName)
        {
            foreach (P600OptionIndexRecord option in GetOptions(series, softwareVersion, slot).Values)
            {
                if (option.OptionName == optionName)
                    return option.OptionUID;
            }
            return 0;
        }

        /// <summary>
        /// Software versions of the series in ascending order; empty for a series not in the
        /// database, so a non-empty result means the series is a P600 series.
        /// </summary>
        public static IReadOnlyList<string> GetSoftwareVersions(string series)
        {
            P600DriveTable? driveTable = LoadDriveTable();
            if (driveTable == null || !driveTable.DriveIndexRecords.TryGetValue(series, out Dictionary<string, P600SWVersionWithOptions>? versions))
                return new List<string>();

            return versions.Keys.OrderBy(v => v, StringComparer.Ordinal).ToList();
        }

        /// <summary>
        /// Power sizes of the version as the table writes them (kW without unit), smallest first.
        /// </summary>
        public static IReadOnlyList<string> GetPowerSizes(string series, string softwareVersion)
        {
            return GetDriveIndexRecords(series, softwareVersion)
                .Select(r => r.Power)
                .Distinct()
                .OrderBy(p => double.TryParse(p, NumberStyles.Float, CultureInfo.InvariantCulture, out double kW) ? kW : double.MaxValue)
                .ToList();
        }

        /// <summary>
        /// The DisplayVoltage texts (voltage and phase) offered for the power size.
        /// </summary>
        public static IReadOnlyList<string> GetDisplayVoltagePhaseTexts(string series, string softwareVersion, string power)
        {
            return GetDriveIndexRecords(series, softwareVersion)
                .Where(r => r.Power == power)
                .Select(r => r.DisplayVoltage)
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// Drive info string of the record with this power size and DisplayVoltage text; empty
        /// when there is none.
        /// </summary>
        public static string GetDriveInfoString(string series, string softwareVersion, string power, string voltageText)
        {
            P600DriveIndexRecord? record = GetDriveIndexRecords(series, softwareVersion)
                .FirstOrDefault(r => r.Power == power && r.DisplayVoltage == voltageText);
            return record?.ToDriveInfoString() ?? string.Empty;
        }

        /// <summary>
        /// Options of the version that fit the slot (1 to 4, see GetOptionUid), keyed by UID.
        /// </summary>
        public static Dictionary<int, P600OptionIndexRecord> GetOptions(string series, string softwareVersion, int slot)
        {
            var options = new Dictionary<int, P600OptionIndexRecord>();

            string? xmlFilesPath = P600XmlUtils.GetXmlFilesPath(KeyCode);
            P600DriveTable? driveTable = P600DriveTableXmlParser.ParseDirectory(xmlFilesPath);
            P600SWVersionWithOptions? swRecord = driveTable == null ? null : P600XmlUtils.FindSWVersionWithOptions(driveTable, series, softwareVersion);
            if (swRecord?.OptionIndexRecords == null)
                return options;

            var optionUIDs = new P600OptionsUIDs();
            P600ParamXmlOptionsParser.ParseOptionUIDs(Path.Combine(xmlFilesPath, OptionUIDsFileName), optionUIDs);
            HashSet<int>? slotUIDs = slot switch
            {
                1 => optionUIDs.Option1UIDs,
                2 => optionUIDs.Option2UIDs,
                3 => optionUIDs.Option3UIDs,
                4 => optionUIDs.Option4UIDs,
                _ => null
            };
            if (slotUIDs == null)
                return options;

            foreach (KeyValuePair<int, P600OptionIndexRecord> option in swRecord.OptionIndexRecords)
            {
                if (slotUIDs.Contains(option.Key))
                    options[option.Key] = option.Value;
            }
            return options;
        }

        private static P600DriveTable? LoadDriveTable()
        {
            return P600DriveTableXmlParser.ParseDirectory(P600XmlUtils.GetXmlFilesPath(KeyCode));
        }

        private static IEnumerable<P600DriveIndexRecord> GetDriveIndexRecords(string series, string softwareVersion)
        {
            P600DriveTable? driveTable = LoadDriveTable();
            P600SWVersionWithOptions? swRecord = driveTable == null ? null : P600XmlUtils.FindSWVersionWithOptions(driveTable, series, softwareVersion);
            if (swRecord == null)
                return Enumerable.Empty<P600DriveIndexRecord>();

            return swRecord.VoltageRecords.Values
                .SelectMany(byPower => byPower.Values)
                .SelectMany(byPhase => byPhase.Values);
        }
    }
}
