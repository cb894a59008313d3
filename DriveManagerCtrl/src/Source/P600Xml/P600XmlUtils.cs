/*
 * Parses drive-info strings, finds drive entries in a loaded P600DriveTable, and locates the
 * folder that holds the XML files. ParseDriveInfo normalises the software version, power and
 * voltage, and FindDriveIndexRecord then uses them as keys. It goes through
 * FindSWVersionWithOptions and then the voltage, power and phase dictionaries, and returns null at
 * the first miss. GetXmlFilesPath tries a registry value under HKLM in both registry views, then
 * falls back to a fixed folder under Common Program Files (x86). It returns null when neither
 * directory exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace DriveManagerCtrl.Source.P600Xml
{
    internal static class P600XmlUtils
    {
        /// <summary>
        /// Default subkey read when GetXmlFilesPath gets no keyCode; its DriveTablePath value names
        /// the XML folder.
        /// </summary>
        private const string McT10RegistryKey = @"SOFTWARE\Dorrevia Drives\VLT Motion Control Tool\MCT 10 Set-up Software\Settings";
        private const string DriveTablePathValue = "DriveTablePath";
        /// <summary>
        /// This folder is relative to Common Program Files (x86), and GetXmlFilesPath returns it
        /// only if the directory exists.
        /// </summary>
        private const string DefaultXmlFolder = @"Dorrevia Drives\XMLDB\FC-51";

        /// <summary>
        /// Splits the tokens on ';' and splits each one at its first '='. Tokens with no '=', an
        /// empty key or an empty value are skipped, and a repeated key keeps its last value. For
        /// example, "B=S;X;R=1.23;W=0.75kW;V=400v;P=" yields B=S, R=1.20, W=0.75 and V=400. Null or
        /// empty input returns an empty dictionary.
        /// </summary>
        public static Dictionary<string, string> ParseDriveInfo(string driveInfo)
        {
            var result = new Dictionary<string, string>(StringComparer.Ordinal);
            if (string.IsNullOrEmpty(driveInfo))
                return result;

            foreach (string token in driveInfo.Split(';', StringSplitOptions.None))
            {
                int eq = token.IndexOf('=');
                if (eq > 0 && eq < token.Length - 1)
                    result[token.Substring(0, eq)] = token.Substring(eq + 1);
            }

            // Software version is normalised so that its last digit is "0"
            if (result.TryGetValue(DriveInfoTokens.SwVersion, out string? sw) && !string.IsNullOrEmpty(sw) && !sw.EndsWith("0", StringComparison.Ordinal))
                result[DriveInfoTokens.SwVersion] = sw.Substring(0, sw.Length - 1) + "0";

            // Removes every "kW" or "KW" anywhere in the value but leaves "kw", so "0.75kW"
            // becomes "0.75".
            if (result.TryGetValue(DriveInfoTokens.Power, out string? power))
                result[DriveInfoTokens.Power] = power.Replace("kW", string.Empty).Replace("KW", string.Empty);

            // Only one trailing V or v is removed, so "400VV" becomes "400V".
            if (result.TryGetValue(DriveInfoTokens.Voltage, out string? voltage) && voltage.EndsWith("V", StringComparison.OrdinalIgnoreCase))
                result[DriveInfoTokens.Voltage] = voltage.Substring(0, voltage.Length - 1);

            return result;
        }

        /// <summary>
        /// Returns null if either the series or the version is absent. The outer series lookup is
        /// ordinal, so a version has to be normalised the way ParseDriveInfo does it.
        /// </summary>
        public static P600SWVersionWithOptions? FindSWVersionWithOptions(P600DriveTable driveTable, string driveSeries, string swVersion)
        {
            if (driveTable.DriveIndexRecords.TryGetValue(driveSeries, out Dictionary<string, P600SWVersionWithOptions>? versions) &&
                versions.TryGetValue(swVersion, out P600SWVersionWithOptions? swRecord))
                return swRecord;

            return null;
        }

        /// <summary>
        /// Missing tokens become empty-string keys, so a string that lacks B, R, V, W or P can only
        /// match entries stored under "". D and DV play no part in the lookup. Because the
        /// version's last digit is rewritten to 0, R=1.23 is looked up as 1.20.
        /// </summary>
        public static P600DriveIndexRecord? FindDriveIndexRecord(P600DriveTable driveTable, string driveInfoString)
        {
            Dictionary<string, string> info = ParseDriveInfo(driveInfoString);
            info.TryGetValue(DriveInfoTokens.BaseDrive, out string? driveSeries);
            info.TryGetValue(DriveInfoTokens.SwVersion, out string? swVersion);
            info.TryGetValue(DriveInfoTokens.Voltage, out string? voltage);
            info.TryGetValue(DriveInfoTokens.Power, out string? power);
            info.TryGetValue(DriveInfoTokens.Phase, out string? phase);

            // The table is keyed by series, which ToDriveInfoString writes under B.
            P600SWVersionWithOptions? swRecord = FindSWVersionWithOptions(driveTable, driveSeries ?? string.Empty, swVersion ?? string.Empty);
            if (swRecord == null)
                return null;

            if (!swRecord.VoltageRecords.TryGetValue(voltage ?? string.Empty, out Dictionary<string, Dictionary<string, P600DriveIndexRecord>>? powerRecords))
                return null;

            if (!powerRecords.TryGetValue(power ?? string.Empty, out Dictionary<string, P600DriveIndexRecord>? phaseRecords))
                return null;

            // On a miss TryGetValue leaves record null, so null is the not-found result.
            phaseRecords.TryGetValue(phase ?? string.Empty, out P600DriveIndexRecord? record);
            return record;
        }

        /// <summary>
        /// A null or empty keyCode selects the default subkey; otherwise keyCode is used as the
        /// subkey path and is still read for DriveTablePath. The registry path is returned only if
        /// that directory exists; otherwise the fallback folder is returned, or null if it is
        /// missing too.
        /// </summary>
        public static string? GetXmlFilesPath(string? keyCode = null)
        {
            string? path = string.IsNullOrEmpty(keyCode) ? TryGetPathFromRegistry(McT10RegistryKey) : TryGetPathFromRegistry(keyCode);
            if (!string.IsNullOrEmpty(path) && Directory.Exists(path))
                return path;

            string fallback = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFilesX86), DefaultXmlFolder);
            if (!Directory.Exists(fallback))
                return null;

            return fallback;
        }

        /// <summary>
        /// Opens HKLM read-only in the 64-bit view and then the 32-bit view, and returns the first
        /// non-empty string value. Values that are not strings count as missing. Any exception,
        /// such as denied access, is swallowed and gives null.
        /// </summary>
        private static string? TryGetPathFromRegistry(string regKey)
        {
            try
            {
                foreach (RegistryView view in new[] { RegistryView.Registry64, RegistryView.Registry32 })
                {
                    // Both keys are disposed at the end of each iteration, including when the
                    // method returns from inside the loop.
                    using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
                    using (RegistryKey? key = baseKey.OpenSubKey(regKey, false))
                    {
                        if (key != null)
                        {
                            string? value = key.GetValue(DriveTablePathValue) as string;
                            if (!string.IsNullOrEmpty(value))
                                return value;
                        }
                    }
                }
            }
            catch
            {
            }
            return null;
        }
    }
}
