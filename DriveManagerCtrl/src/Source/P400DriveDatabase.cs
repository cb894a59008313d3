using System;
using System.Collections.Generic;
using System.IO;

namespace DriveManagerCtrl.Source
{
    /// <summary>
    /// The P400 drive database: the file DriveDatabase.txt in the shared-source folder. Each line
    /// is "series;software version;database version;base drive"; empty lines and lines starting
    /// with '#' are skipped.
    /// </summary>
    internal static class P400DriveDatabase
    {
        public const string FileName = "DriveDatabase.txt";

        /// <summary>
        /// Drive series -> its records, read from the file on each call.
        /// </summary>
        public static Dictionary<string, SortedSet<DriveRecord>> GetDriveDbRecords()
        {
            var records = new Dictionary<string, SortedSet<DriveRecord>>();

            foreach (string line in File.ReadAllLines(Constants.MCT10SharedSourcePath + FileName))
            {
                if (line.Trim().Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
                    continue;

                string[] fields = line.Split(';');

                string series = fields[0].Trim();
                if (!records.TryGetValue(series, out SortedSet<DriveRecord> set))
                {
                    set = new SortedSet<DriveRecord>();
                    records[series] = set;
                }

                set.Add(new DriveRecord(fields[1].Trim(), fields[2].Trim(), fields[3].Trim()));
            }

            return records;
        }
    }

    /// <summary>
    /// One drive database record. Records sort by software version, then database version, then
    /// base drive (ordinal).
    /// </summary>
    internal class DriveRecord : IComparable<DriveRecord>
    {
        public DriveRecord(string aocVersion, string databaseVersion, string baseDrive)
        {
            AocVersion = aocVersion;
            DatabaseVersion = databaseVersion;
            BaseDrive = baseDrive;
        }

        /// <summary>The drive's software version.</summary>
        public string AocVersion { get; }

        public string DatabaseVersion { get; }

        public string BaseDrive { get; }

        public int CompareTo(DriveRecord other)
        {
            int result = string.CompareOrdinal(AocVersion, other.AocVersion);
            if (result == 0)
                result = string.CompareOrdinal(DatabaseVersion, other.DatabaseVersion);
            if (result == 0)
                result = string.CompareOrdinal(BaseDrive, other.BaseDrive);
            return result;
        }
    }
}
