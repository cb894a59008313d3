using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DriveManagerCtrl.Source
{
    /// <summary>
    /// Lists the PUD files of one P400 series in the shared-source folder
    /// (Constants.MCT10SharedSourcePath + series). A PUD file is named
    /// "&lt;series&gt;_&lt;power size key&gt;_&lt;voltage key&gt;[_&lt;variant&gt;].pud"; the keys are those of
    /// DriveMapping. Files whose keys DriveMapping does not know are not listed.
    /// </summary>
    internal class PudFileManager
    {
        private readonly List<PudFile> _pudFiles = new List<PudFile>();

        public PudFileManager(string driveSeries)
        {
            string folder = Constants.MCT10SharedSourcePath + driveSeries;

            foreach (string file in Directory.GetFiles(folder, "*.pud").OrderBy(f => f, StringComparer.Ordinal))
            {
                if (TryGetKeys(file, out string powerKey, out string voltageKey))
                {
                    _pudFiles.Add(new PudFile { Path = file, PowerKey = powerKey, VoltageKey = voltageKey });
                }
            }
        }

        /// <summary>
        /// Display texts of the power sizes that have PUD files, in DriveMapping order.
        /// </summary>
        public List<string> GetPowerSizes()
        {
            return DriveMapping.Instance().PowerSizes
                .Where(x => _pudFiles.Any(p => p.PowerKey == x.Key))
                .Select(x => x.Value)
                .ToList();
        }

        /// <summary>
        /// Display texts of the voltages that have PUD files for the power size key, in
        /// DriveMapping order.
        /// </summary>
        public List<string> GetVoltages(string powerSizeKey)
        {
            return DriveMapping.Instance().Voltages
                .Where(x => _pudFiles.Any(p => p.PowerKey == powerSizeKey && p.VoltageKey == x.Key))
                .Select(x => x.Value)
                .ToList();
        }

        public List<string> GetPudFilesByPowerSize(string powerSizeKey)
        {
            return _pudFiles.Where(p => p.PowerKey == powerSizeKey).Select(p => p.Path).ToList();
        }

        public List<string> GetPudFilesByPowerSizeAndVoltage(string powerSizeKey, string voltageKey)
        {
            return _pudFiles.Where(p => p.PowerKey == powerSizeKey && p.VoltageKey == voltageKey)
                .Select(p => p.Path).ToList();
        }

        /// <summary>
        /// The power size and voltage display texts of a PUD file, read from its name. The path
        /// may use '\' or '/' (the dialogs build it with '\').
        /// </summary>
        public static bool TryGetPowerSizeAndVoltage(string pudFilePath, out string powerSize, out string voltage)
        {
            powerSize = null;
            voltage = null;

            return TryGetKeys(pudFilePath, out string powerKey, out string voltageKey)
                && DriveMapping.Instance().PowerSizes.TryGetValue(powerKey, out powerSize)
                && DriveMapping.Instance().Voltages.TryGetValue(voltageKey, out voltage);
        }

        private static bool TryGetKeys(string pudFilePath, out string powerKey, out string voltageKey)
        {
            powerKey = null;
            voltageKey = null;
            if (string.IsNullOrEmpty(pudFilePath))
                return false;

            string fileName = pudFilePath.Substring(pudFilePath.LastIndexOfAny(new[] { '\\', '/' }) + 1);
            string[] fields = Path.GetFileNameWithoutExtension(fileName).Split('_');
            if (fields.Length < 3)
                return false;

            powerKey = fields[1];
            voltageKey = fields[2];
            return DriveMapping.Instance().PowerSizes.ContainsKey(powerKey)
                && DriveMapping.Instance().Voltages.ContainsKey(voltageKey);
        }

        private class PudFile
        {
            public string Path { get; set; }
            public string PowerKey { get; set; }
            public string VoltageKey { get; set; }
        }
    }
}
