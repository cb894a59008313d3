/*
 * Reads drive table XML files forward-only with XmlReader and merges their DriveIndexRecord and
 * OptionIndexRecord elements into one P600DriveTable. ParseDirectory creates the table and calls
 * Parse once per matching file. Each call builds a fresh ParserState, so the option dictionary it
 * fills belongs to that one file. Drive records are filed into nested dictionaries keyed by
 * series, software version, voltage, power and phase, and every version entry a file touches is
 * pointed at that file's option dictionary. Because that dictionary is shared by reference,
 * options that appear after the drive records in the same file are still seen through those
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;

namespace DriveManagerCtrl.Source.P600Xml
{
    /// <summary>
    /// Parses P600 DriveTable*.xml files into strongly typed model records.
    /// </summary>
    internal static class P600DriveTableXmlParser
    {
        /// <summary>
        /// Adds the records of one file to driveTable, so repeated calls with the same table
        /// accumulate; a missing file adds nothing and raises no error.
        /// </summary>
        public static void Parse(string inputFilePath, P600DriveTable driveTable)
        {
            Stopwatch timer = Stopwatch.StartNew();
            var state = new ParserState(inputFilePath, driveTable);
            state.Parse();
            timer.Stop();
        }

        /// <summary>
        /// Returns null when the argument is null, empty or not an existing directory, and an empty
        /// table when no file matches. Files are merged in the order Directory.GetFiles returns
        /// them, so when two files hold the same series, version, voltage, power and phase, the
        /// later file's record wins.
        /// </summary>
        public static P600DriveTable ParseDirectory(string xmlDirectory)
        {
            if (string.IsNullOrEmpty(xmlDirectory) || !Directory.Exists(xmlDirectory))
            {
                return null;
            }

            P600DriveTable driveTable = new P600DriveTable();
            string[] xmlFiles = Directory.GetFiles(xmlDirectory, "DriveTable_*.xml");
            foreach (string xmlFile in xmlFiles)
            {
                Parse(xmlFile, driveTable);
            }

            return driveTable;
        }

        /// <summary>
        /// Holds the parse of one file: the target table and the options found in that file, keyed
        /// by OptionUID.
        /// </summary>
        private sealed class ParserState
        {
            private readonly string _inputFilePath;
            private readonly P600DriveTable _driveTable;
            /// <summary>
            /// The same object is assigned to every version entry this file touches, so it keeps
            /// filling after it has been handed out.
            /// </summary>
            private readonly Dictionary<int, P600OptionIndexRecord> _optionIndexRecordsInOneXmlFile = new Dictionary<int, P600OptionIndexRecord>();

            internal ParserState(string inputFilePath, P600DriveTable driveTable)
            {
                _inputFilePath = inputFilePath;
                _driveTable = driveTable;
            }

            internal void Parse()
            {
                if (!File.Exists(_inputFilePath))
                {
                    return;
                }

                // With whitespace and comments dropped, the child loops below meet only elements,
                // text and end tags between fields.
                XmlReaderSettings settings = new XmlReaderSettings
                {
                    IgnoreWhitespace = true,
                    IgnoreComments = true
                };

                using (XmlReader reader = XmlReader.Create(_inputFilePath, settings))
                {
                    while (reader.Read())
                    {
                        // Elements with other names are read through node by node, so record
                        // elements nested inside them are still found.
                        if (reader.NodeType != XmlNodeType.Element)
                        {
                            continue;
                        }

                        switch (reader.LocalName)
                        {
                            case "DriveIndexRecord":
                                ProcessDriveIndexRecord(reader);
                                break;
                            case "OptionIndexRecord":
                                ProcessOptionIndexRecord(reader);
                                break;
                        }
                    }
                }
            }

            private void ProcessDriveIndexRecord(XmlReader reader)
            {
                P600DriveIndexRecord record = new P600DriveIndexRecord();
                // A self-closing record adds nothing; the reader stays on it and the outer loop's
                // next Read moves on.
                if (reader.IsEmptyElement)
                {
                    return;
                }

                // Steps onto the first child. ReadElementContentAsString and Skip each leave the
                // reader after the child they consumed, so the loop stops on the record's own end
                // tag, which the outer Read then steps past.
                reader.Read();
                while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
                {
                    if (reader.NodeType != XmlNodeType.Element)
                    {
                        reader.Read();
                        continue;
                    }

                    switch (reader.LocalName)
                    {
                        case "DriveSeries":
                            record.DriveSeries = reader.ReadElementContentAsString();
                            break;
                        case "DriveType":
                            record.DriveType = reader.ReadElementContentAsString();
                            break;
                        case "SWVersion":
                            string swVersion = reader.ReadElementContentAsString();
                            // Pads a four-character version with a leading zero so it keys like
                            // five-character ones, e.g. "1234" becomes "01234"; other lengths are
                            // kept as read.
                            if (swVersion.Length == 4)
                            {
                                swVersion = "0" + swVersion;
                            }
                            record.SWVersion = swVersion;
                            break;
                        case "Voltage":
                            record.Voltage = reader.ReadElementContentAsString();
                            break;
                        case "DisplayVoltage":
                            record.DisplayVoltage = reader.ReadElementContentAsString();
                            break;
                        case "Power":
                            record.Power = reader.ReadElementContentAsString();
                            break;
                        case "Phase":
                            record.Phase = reader.ReadElementContentAsString();
                            break;
                        case "ParameterDescriptionFileName":
                            record.ParameterDescriptionFileName = reader.ReadElementContentAsString();
                            break;
                        // Unknown child elements are skipped together with their whole subtree.
                        default:
                            reader.Skip();
                            break;
                    }
                }

                // A record without DriveSeries, SWVersion, Voltage or Power leaves that key null,
                // and the lookup throws ArgumentNullException.
                if (!_driveTable.DriveIndexRecords.TryGetValue(record.DriveSeries, out Dictionary<string, P600SWVersionWithOptions> swVersionDictionary))
                {
                    // Keys at every level compare ordinally, so they are case-sensitive and
                    // independent of culture.
                    swVersionDictionary = new Dictionary<string, P600SWVersionWithOptions>(StringComparer.Ordinal);
                    _driveTable.DriveIndexRecords[record.DriveSeries] = swVersionDictionary;
                }

                if (!swVersionDictionary.TryGetValue(record.SWVersion, out P600SWVersionWithOptions swVersionWithOptions))
                {
                    // A new version entry holds this file's option dictionary from the start.
                    swVersionWithOptions = new P600SWVersionWithOptions
                    {
                        OptionIndexRecords = _optionIndexRecordsInOneXmlFile
                    };
                    swVersionDictionary[record.SWVersion] = swVersionWithOptions;
                }

                if (!swVersionWithOptions.VoltageRecords.TryGetValue(record.Voltage, out Dictionary<string, Dictionary<string, P600DriveIndexRecord>> voltageDictionary))
                {
                    voltageDictionary = new Dictionary<string, Dictionary<string, P600DriveIndexRecord>>(StringComparer.Ordinal);
                    swVersionWithOptions.VoltageRecords[record.Voltage] = voltageDictionary;
                }

                if (!voltageDictionary.TryGetValue(record.Power, out Dictionary<string, P600DriveIndexRecord> powerDictionary))
                {
                    powerDictionary = new Dictionary<string, P600DriveIndexRecord>(StringComparer.Ordinal);
                    voltageDictionary[record.Power] = powerDictionary;
                }

                // The table is nested by series, then version, voltage, power and phase; a duplicate
                // key overwrites the earlier record.
                powerDictionary[record.Phase] = record;
                // This also runs for existing entries, so a version first created by an earlier
                // file is repointed at this file's options and loses the ones it had.
                swVersionWithOptions.OptionIndexRecords = _optionIndexRecordsInOneXmlFile;
            }

            private void ProcessOptionIndexRecord(XmlReader reader)
            {
                P600OptionIndexRecord record = new P600OptionIndexRecord();
                if (reader.IsEmptyElement)
                {
                    return;
                }

                reader.Read();
                while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
                {
                    if (reader.NodeType != XmlNodeType.Element)
                    {
                        reader.Read();
                        continue;
                    }

                    switch (reader.LocalName)
                    {
                        case "OptionUID":
                            // A UID that does not parse as an int sets nothing; the reader has
                            // already moved past the element either way.
                            if (!int.TryParse(reader.ReadElementContentAsString(), out int optionUid))
                            {
                                break;
                            }

                            record.OptionUID = optionUid;
                            break;
                        case "OptionName":
                            record.OptionName = reader.ReadElementContentAsString();
                            break;
                        case "OptionVersion":
                            record.OptionVersion = reader.ReadElementContentAsString();
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }

                // Records whose UID still equals XmlNone.Value are dropped; a repeated UID
                // replaces the earlier record in this file's dictionary.
                if (record.OptionUID != XmlNone.Value)
                {
                    _optionIndexRecordsInOneXmlFile[record.OptionUID] = record;
                }
            }
        }
    }
}
