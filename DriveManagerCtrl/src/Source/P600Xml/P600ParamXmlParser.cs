/*
 * Streams a parameter XML file in one forward pass, collecting parameter, name, choice, group,
 * default-value, update-sequence and variant records, then links and filters them into a
 * P600DriveData. Parse splits the drive-info string into power, phase, voltage and four option
 * values and hands them to a fresh ParserState, whose dictionaries hold all the shared state.
 * Section order in the file matters: names, variant records and the update sequence attach only to
 * parameter records already read. After reading, choices and defaults are mapped, records are
 * filtered by fitted options, and the group tree is built and pruned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;

namespace DriveManagerCtrl.Source.P600Xml
{
    /// <summary>
    /// Streaming XML parser for P600 Params.xml.
    /// Produces P600DriveData with populated P600ParameterRecord objects.
    /// Ignores ShowParam; display filtering is the caller's responsibility.
    /// </summary>
    internal static class P600ParamXmlParser
    {
        /// <summary>
        /// Missing drive-info tokens become empty strings, so an absent phase matches only a
        /// VariantTable whose Phase attribute is absent or empty, and empty or non-numeric option
        /// values are dropped later by TryAddOption. The result is null when the file is missing or
        /// no VariantTable matched.
        /// </summary>
        public static P600DriveData Parse(string inputFilePath, string language, string driveInfo)
        {
            var driveInfoMap = P600XmlUtils.ParseDriveInfo(driveInfo);
            driveInfoMap.TryGetValue(DriveInfoTokens.Power, out string? powerSize);
            driveInfoMap.TryGetValue(DriveInfoTokens.Phase, out string? phase);
            driveInfoMap.TryGetValue(DriveInfoTokens.Voltage, out string? voltage);

            driveInfoMap.TryGetValue(DriveInfoTokens.Option1, out string? option1);
            driveInfoMap.TryGetValue(DriveInfoTokens.Option2, out string? option2);
            driveInfoMap.TryGetValue(DriveInfoTokens.Option3, out string? option3);
            driveInfoMap.TryGetValue(DriveInfoTokens.Option4, out string? option4);

            var stopWatch = Stopwatch.StartNew();
            ParserState parser = new ParserState(inputFilePath, language, powerSize ?? string.Empty, phase ?? string.Empty, voltage ?? string.Empty, option1 ?? string.Empty, option2 ?? string.Empty, option3 ?? string.Empty, option4 ?? string.Empty);

            P600DriveData result = parser.Parse();
            stopWatch.Stop();

            return result;
        }

        // ── Internal state ────────────────────────────────────────────────────

        private sealed class ParserState
        {
            private readonly string  _inputFilePath;
            private readonly string  _language;
            /// <summary>
            /// Power, phase and voltage are compared ordinally against each VariantTable's
            /// attributes, with only the equivalences in DoesPowerMatch and DoesVoltageMatch; the
            /// four option strings feed FilterOutOptionsAndBlacklist.
            /// </summary>
            private readonly string  _powerSize;
            private readonly string  _phase;
            private readonly string  _voltage;
            private readonly string  _option1;
            private readonly string  _option2;
            private readonly string  _option3;
            private readonly string  _option4;

            // Temporary store — all records parsed from XML, before options/blacklist filtering.
            private readonly Dictionary<int, P600ParameterRecord> _allRecordsByParamIndex  = [];

            // Result.
            private readonly P600DriveData              _driveData          = new();
            /// <summary>
            /// Keyed by each default record's Index so that parameters and variants can look up the
            /// contiguous index ranges they reference; these records reach the result only through
            /// ArrayParamDefaultValues.
            /// </summary>
            private readonly Dictionary<int, P600ParamDefaultRecord> _paramDefaultRecords = [];

            internal ParserState(
                string inputFilePath,
                string language,
                string powerSize,
                string phase,
                string voltage,
                string option1,
                string option2,
                string option3,
                string option4
                )
            {
                _inputFilePath = inputFilePath;
                _language      = language;
                _powerSize     = powerSize;
                _phase         = phase;
                _voltage       = voltage;
                _option1       = option1;
                _option2       = option2;
                _option3       = option3;
                _option4       = option4;
            }

            /// <summary>
            /// Each section handler consumes its element's subtree, and disposing a subtree reader
            /// leaves the outer reader on that element's end tag, so the outer Read moves on to the
            /// next sibling without visiting the section's records a second time.
            /// </summary>
            internal P600DriveData? Parse()
            {
                if (!File.Exists(_inputFilePath))
                    return null;

                var settings = new XmlReaderSettings { IgnoreWhitespace = true, IgnoreComments = true };
                // Becomes true at the first VariantTable whose attributes match, so that table
                // alone supplies variant records.
                bool variantMatched = false;

                using var reader = XmlReader.Create(_inputFilePath, settings);

                while (reader.Read())
                {
                    if (reader.NodeType != XmlNodeType.Element) continue;

                    switch (reader.LocalName)
                    {
                        case "ApplicationVariableTable":
                            ProcessApplicationVariableTable(reader);
                            break;

                        case "LanguageTable":
                            ProcessLanguageTable(reader);
                            break;

                        case "ParameterTable":
                            ProcessParameterTable(reader);
                            break;

                        case "ParamDefaultTable":
                            ProcessParamDefaultTable(reader);
                            break;

                        case "ParameterUpdateSequence":
                            ProcessParameterUpdateSequence(reader);
                            break;

                        case "VariantTable":
                            // Disposing the subtree reader moves the outer reader to the table's
                            // end tag, so the else branch steps over a later table's records
                            // without reading them.
                            if (!variantMatched)
                            {
                                variantMatched = ProcessVariantTable(reader);
                            }
                            else
                            {
                                // Already matched — skip remaining VariantTable elements.
                                using var skip = reader.ReadSubtree();
                                skip.Read(); // advance past the root element of the subtree
                            }
                            break;
                    }
                }

                // Map choices to parameters.
                MapChoicesToParameters();

                // Map paramdefaults to parameters.
                MapParamDefaultRecordsToParameters();

                // Filter by options + blacklist.
                FilterOutOptionsAndBlacklist();

                // Arrange groups: populate ParameterNumbers and SubGroups.
                ArrangeGroupsData();

                // The post-parse steps run even when no variant matched, but their result is then
                // discarded. Their order is needed: the mapping steps read the unfiltered store,
                // filtering fills the valid records and empties that store, and grouping reads
                // only the valid records.
                return variantMatched ? _driveData : null;
            }

            // ── Section processors ────────────────────────────────────────────

            private void ProcessApplicationVariableTable(XmlReader reader)
            {
                // Table scanners follow one pattern: the first Read lands on the table element
                // itself, and each later Read visits descendants; a record handler consumes its
                // record through its own subtree, so elements inside a record are not seen here.
                using var subtree = reader.ReadSubtree();
                subtree.Read(); // advance to the root element of subtree

                while (subtree.Read())
                {
                    if (subtree.NodeType == XmlNodeType.Element &&
                        subtree.LocalName == "ApplicationVariableRecord")
                    {
                        ProcessApplicationVariableRecord(subtree);
                    }
                }
            }
            /// <summary>
            /// Stores a name/value pair in ApplicationVariableRecords only when both VarName and
            /// VarValue are present and non-empty; a later record with the same name overwrites the
            /// earlier value.
            /// </summary>
            private void ProcessApplicationVariableRecord(XmlReader reader)
            {
                string? varName = null;
                string? varValue = null;

                using var subtree = reader.ReadSubtree();

                subtree.Read(); // advance to the root element of subtree = ApplicationVariableRecord
                if (!subtree.IsEmptyElement)
                {
                    subtree.Read();

                    // Child loop shared by every record reader: ReadElementContentAsString and
                    // Skip both move past the current child, so Read is called only for
                    // non-element nodes; the loop ends at the record's end tag, or at None when
                    // the subtree is exhausted.
                    while (subtree.NodeType != XmlNodeType.EndElement && subtree.NodeType != XmlNodeType.None)
                    {
                        if (subtree.NodeType != XmlNodeType.Element)
                        {
                            subtree.Read();
                            continue;
                        }

                        switch (subtree.LocalName)
                        {
                            case "VarName":
                                varName = subtree.ReadElementContentAsString();
                                break;
                            case "VarValue":
                                varValue = subtree.ReadElementContentAsString();
                                break;
                            default:
                                subtree.Skip();
                                break;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(varName) && !string.IsNullOrEmpty(varValue))
                {
                    _driveData.ApplicationVariableRecords[varName] = varValue;
                }
            }

            /// <summary>
            /// matched is recomputed at each LanguageName, so the name, choice and group tables
            /// that follow a LanguageName belong to that language. Tables of other languages are
            /// not consumed; the loop walks through their elements, none of which match a case.
            /// </summary>
            private void ProcessLanguageTable(XmlReader reader)
            {
                bool matched = false;

                using var subtree = reader.ReadSubtree();
                subtree.Read(); // advance to the root element of subtree

                while (subtree.Read())
                {
                    if (subtree.NodeType != XmlNodeType.Element) continue;

                    switch (subtree.LocalName)
                    {
                        case "LanguageName":
                            // ReadString stops on the end tag, so the loop's Read reaches the
                            // table that follows directly.
                            matched = string.Equals(subtree.ReadString(), _language, StringComparison.Ordinal);
                            break;

                        case "ParameterNameTable":
                            if (matched) ProcessParameterNameTable(subtree);
                            break;

                        case "ChoiceTable":
                            if (matched) ProcessChoiceTable(subtree);
                            break;

                        case "GroupTable":
                            if (matched) ProcessGroupTable(subtree);
                            break;
                    }
                }
            }

            /// <summary>
            /// Names are read only for the selected language; each ParameterNameRecord is attached
            /// to a parameter by its Index.
            /// </summary>
            private void ProcessParameterNameTable(XmlReader reader)
            {
                using var subtree = reader.ReadSubtree();
                subtree.Read(); // advance to the root element of subtree

                while (subtree.Read())
                {
                    if (subtree.NodeType == XmlNodeType.Element &&
                        subtree.LocalName == "ParameterNameRecord")
                        ProcessParameterNameRecord(subtree);
                }
            }

            /// <summary>
            /// Index is read with ReadElementContentAsInt, which throws on non-integer text and so
            /// ends the whole parse, unlike the TryParse fields of parameter records.
            /// </summary>
            private void ProcessParameterNameRecord(XmlReader reader)
            {
                var nameRec = new P600ParameterNameRecord();

                using (var subtree = reader.ReadSubtree())
                {
                    subtree.Read(); // advance to the root element of subtree
                    if (!subtree.IsEmptyElement)
                    {
                        subtree.Read();
                        while (subtree.NodeType != XmlNodeType.EndElement && subtree.NodeType != XmlNodeType.None)
                        {
                            if (subtree.NodeType != XmlNodeType.Element)
                            {
                                subtree.Read();
                                continue;
                            }

                            switch (subtree.LocalName)
                            {
                                case "Index":
                                    nameRec.Index = subtree.ReadElementContentAsInt();
                                    break;
                                case "ParamName":
                                    nameRec.ParamName = subtree.ReadElementContentAsString();
                                    break;
                                case "ParamDescription":
                                    nameRec.ParamDescription = subtree.ReadElementContentAsString();
                                    break;
                                default:
                                    subtree.Skip();
                                    break;
                            }
                        }
                    }
                }

                // The name attaches only when a parameter with that index was already read, which
                // needs the ParameterTable to come before the LanguageTable; names for unknown
                // indexes are discarded.
                if (_allRecordsByParamIndex.TryGetValue(nameRec.Index, out var rec))
                    rec.NameRecord = nameRec;
            }

            private void ProcessChoiceTable(XmlReader reader)
            {
                using var subtree = reader.ReadSubtree();
                subtree.Read(); // advance to the root element of subtree

                while (subtree.Read())
                {
                    if (subtree.NodeType == XmlNodeType.Element &&
                        subtree.LocalName == "ChoiceRecord")
                        ProcessChoiceRecord(subtree);
                }
            }

            /// <summary>
            /// Choice records are kept for the selected language only and linked to parameters
            /// later by MapChoicesToParameters through their Index.
            /// </summary>
            private void ProcessChoiceRecord(XmlReader reader)
            {
                var choiceRec = new P600ChoiceRecord();

                using (var subtree = reader.ReadSubtree())
                {
                    subtree.Read(); // advance to the root element of subtree
                    if (!subtree.IsEmptyElement)
                    {
                        subtree.Read();
                        while (subtree.NodeType != XmlNodeType.EndElement && subtree.NodeType != XmlNodeType.None)
                        {
                            if (subtree.NodeType != XmlNodeType.Element)
                            {
                                subtree.Read();
                                continue;
                            }

                            switch (subtree.LocalName)
                            {
                                case "Index":
                                    choiceRec.Index = subtree.ReadElementContentAsInt();
                                    break;
                                case "ChoiceDescription":
                                    choiceRec.ChoiceDescription = subtree.ReadElementContentAsString();
                                    break;
                                case "ChoiceValue":
                                    choiceRec.ChoiceValue = subtree.ReadElementContentAsInt();
                                    break;
                                default:
                                    subtree.Skip();
                                    break;
                            }
                        }
                    }
                }

                // Keyed by Index; a later record with the same Index replaces the earlier one.
                _driveData.ChoiceRecordsByIndex[choiceRec.Index] = choiceRec;
            }

            private void ProcessGroupTable(XmlReader reader)
            {
                using var subtree = reader.ReadSubtree();
                subtree.Read(); // advance to the root element of subtree

                while (subtree.Read())
                {
                    if (subtree.NodeType == XmlNodeType.Element &&
                        subtree.LocalName == "GroupRecord")
                        ProcessGroupRecord(subtree);
                }
            }

            /// <summary>
            /// HierarchyLevel and ParentIndex read here drive the tree building and pruning in
            /// ArrangeGroupsData.
            /// </summary>
            private void ProcessGroupRecord(XmlReader reader)
            {
                var groupRec = new P600GroupRecord();

                using (var subtree = reader.ReadSubtree())
                {
                    subtree.Read(); // advance to the root element of subtree
                    if (!subtree.IsEmptyElement)
                    {
                        subtree.Read();
                        while (subtree.NodeType != XmlNodeType.EndElement && subtree.NodeType != XmlNodeType.None)
                        {
                            if (subtree.NodeType != XmlNodeType.Element)
                            {
                                subtree.Read();
                                continue;
                            }

                            switch (subtree.LocalName)
                            {
                                case "Index":
                                    groupRec.Index = subtree.ReadElementContentAsInt();
                                    break;
                                case "GroupName":
                                    groupRec.GroupName = subtree.ReadElementContentAsString();
                                    break;
                                case "HierarchyLevel":
                                    groupRec.HierarchyLevel = subtree.ReadElementContentAsInt();
                                    break;
                                case "ParentIndex":
                                    groupRec.ParentIndex = subtree.ReadElementContentAsInt();
                                    break;
                                default:
                                    subtree.Skip();
                                    break;
                            }
                        }
                    }
                }

                // Keyed by Index, which ArrangeGroupsData also uses as the SubGroups key, so a
                // duplicate Index replaces the earlier group.
                _driveData.GroupRecordsByIndex[groupRec.Index] = groupRec;
            }

            private void ProcessParameterTable(XmlReader reader)
            {
                using var subtree = reader.ReadSubtree();
                subtree.Read(); // advance to the root element of subtree

                while (subtree.Read())
                {
                    if (subtree.NodeType == XmlNodeType.Element &&
                        subtree.LocalName == "ParameterRecord")
                        ProcessParameterRecord(subtree);
                }
            }

            /// <summary>
            /// Builds one parameter from its child elements. Fields read with TryParse keep their
            /// prior value on bad text, while those read with ReadElementContentAsInt or
            /// ReadElementContentAsString throw on unconvertible text and end the whole parse.
            /// </summary>
            private void ProcessParameterRecord(XmlReader reader)
            {
                var paramRec = new P600ParameterRecord();

                using (var subtree = reader.ReadSubtree())
                {
                    subtree.Read(); // advance to the root element of subtree
                    if (!subtree.IsEmptyElement)
                    {
                        subtree.Read();
                        while (subtree.NodeType != XmlNodeType.EndElement && subtree.NodeType != XmlNodeType.None)
                        {
                            if (subtree.NodeType != XmlNodeType.Element)
                            {
                                subtree.Read();
                                continue;
                            }

                            switch (subtree.LocalName)
                            {
                                case "ParamIndex":
                                    {
                                        string val = subtree.ReadElementContentAsString();
                                        if (int.TryParse(val, out int paramIndex))
                                            paramRec.ParamIndex = paramIndex;
                                    }
                                    break;
                                case "ParamNumber":
                                    {
                                        int paramNumber = subtree.ReadElementContentAsInt();
                                        // continue resumes the child loop; the element was already
                                        // consumed, so a zero number leaves ParamNumber unchanged
                                        // and the record is still stored.
                                        if (paramNumber == 0)
                                            continue; // error param records, skip
                                        paramRec.ParamNumber = paramNumber;
                                    }
                                    break;

                                case "ParamType":
                                    paramRec.ParamType = subtree.ReadElementContentAsInt();
                                    break;

                                case "ArrayLen":
                                    paramRec.ArrayLen = subtree.ReadElementContentAsInt();
                                    break;

                                case "ReadOnly":
                                    // Only the exact text "true" sets the flag; "True" or "1" give
                                    // false.
                                    paramRec.ReadOnly = subtree.ReadElementContentAsString() == "true";
                                    break;

                                case "ShowInPC":
                                    paramRec.ShowInPC = subtree.ReadElementContentAsString() == "true";
                                    break;

                                case "UnitOfMeasure":
                                    paramRec.UnitOfMeasure = subtree.ReadElementContentAsString();
                                    break;

                                case "DisplayFormat":
                                    paramRec.DisplayFormat = subtree.ReadElementContentAsInt();
                                    break;

                                case "DisplayResolution":
                                    paramRec.DisplayResolution = subtree.ReadElementContentAsInt();
                                    break;

                                case "ConversionFactor":
                                    // NumberStyles.Any with the invariant culture accepts "1.5"
                                    // with a dot on any machine culture; unparseable text leaves
                                    // ConversionFactor as it was.
                                    if (double.TryParse(
                                            subtree.ReadElementContentAsString(),
                                            System.Globalization.NumberStyles.Any,
                                            System.Globalization.CultureInfo.InvariantCulture,
                                            out double convFactor))
                                        paramRec.ConversionFactor = convFactor;
                                    break;

                                case "ParamDefaultTableIndex":
                                    {
                                        var val = subtree.ReadElementContentAsString();
                                        if (int.TryParse(val, out var idx))
                                            paramRec.ParamDefaultTableIndex = idx;
                                    }
                                    break;

                                case "ParamDefaultCount":
                                    {
                                        var val = subtree.ReadElementContentAsString();
                                        if (int.TryParse(val, out var count))
                                            paramRec.ParamDefaultCount = count;
                                    }
                                    break;


                                case "ParamMinValue":
                                    {
                                        string paramMinValue = subtree.ReadElementContentAsString();
                                        // An empty minimum leaves _paramMinValue unchanged, while
                                        // an empty maximum below is set to 255.
                                        if (string.IsNullOrEmpty(paramMinValue))
                                            continue;

                                        // min value could be a -ve number, or large unsigned number
                                        // we only require 32bit
                                        if (int.TryParse(paramMinValue, out int minInt))
                                        {
                                            paramRec._paramMinValue = minInt;
                                        }
                                        else if (uint.TryParse(paramMinValue, out uint minUInt))
                                        {
                                            paramRec._paramMinValue = (int)minUInt;
                                        }
                                    }
                                    break;
                                case "ParamMaxValue":
                                    {
                                        string paramMaxValue = subtree.ReadElementContentAsString();
                                        if (string.IsNullOrEmpty(paramMaxValue))
                                        {
                                            paramRec._paramMaxValue = 255;
                                            continue;
                                        }

                                        // max value could be a -ve number, or large unsigned number
                                        // we only require 32bit
                                        if (int.TryParse(paramMaxValue, out int maxInt))
                                        {
                                            paramRec._paramMaxValue = maxInt;
                                        }
                                        else if (uint.TryParse(paramMaxValue, out uint maxUInt))
                                        {
                                            paramRec._paramMaxValue = (int)maxUInt;
                                        }
                                    }
                                    break;

                                case "ParamDefaultValue":
                                    paramRec._paramDefaultValue = subtree.ReadElementContentAsString();
                                    break;

                                case "NameTableIndex":
                                    paramRec.NameTableIndex = subtree.ReadElementContentAsInt();
                                    break;

                                case "GroupTableIndex":
                                    paramRec.GroupTableIndex = subtree.ReadElementContentAsInt();
                                    break;

                                case "ChoiceTableIndex":
                                    paramRec.ChoiceTableIndex = subtree.ReadElementContentAsInt();
                                    break;

                                case "ChoiceCount":
                                    paramRec.ChoiceCount = subtree.ReadElementContentAsInt();
                                    break;

                                case "CommonSetup":
                                    paramRec.CommonSetup = subtree.ReadElementContentAsString() == "true";
                                    break;

                                case "MotorPowerDependent":
                                    paramRec.MotorPowerDependent = subtree.ReadElementContentAsString() == "true";
                                    break;

                                case "NotWhileRunning":
                                    paramRec.NotWhileRunning = subtree.ReadElementContentAsString() == "true";
                                    break;

                                case "ComponentSeparator":
                                    paramRec.ComponentSeparator = subtree.ReadElementContentAsString();
                                    break;

                                case "ComponentCount":
                                    paramRec.ComponentCount = subtree.ReadElementContentAsInt();
                                    break;

                                case "OptionUIDs":
                                    // A present OptionUIDs element always yields a non-null set,
                                    // even when it is empty, and FilterOutOptionsAndBlacklist then
                                    // drops the parameter because no fitted option can overlap an
                                    // empty set.
                                    paramRec.OptionUIDs = ReadOptionUIDSet(subtree);
                                    break;

                                case "OptionUIDsBlacklist":
                                    paramRec.OptionUIDsBlacklist = ReadOptionUIDSet(subtree);
                                    break;

                                default:
                                    subtree.Skip();
                                    break;
                            }
                        }
                    }
                }

                // Keyed by ParamIndex; a record without a parsable ParamIndex keeps the property's
                // initial value as its key, and a later record with the same key replaces the
                // earlier one.
                _allRecordsByParamIndex[paramRec.ParamIndex] = paramRec;
            }

            /// <summary>
            /// The caller's reader sits on the OptionUIDs or OptionUIDsBlacklist element. An empty
            /// element yields an empty set; otherwise every integer OptionUID child is collected
            /// and other children are skipped.
            /// </summary>
            private static HashSet<int> ReadOptionUIDSet(XmlReader reader)
            {
                var result = new HashSet<int>();

                if (!reader.IsEmptyElement)
                {
                    using var subtree = reader.ReadSubtree();
                    subtree.Read(); // advance to the root element of subtree = OptionUIDsContainer
                    subtree.Read();
                    while (subtree.NodeType != XmlNodeType.EndElement && subtree.NodeType != XmlNodeType.None)
                    {
                        if (subtree.NodeType != XmlNodeType.Element)
                        {
                            subtree.Read();
                            continue;
                        }

                        if (subtree.LocalName == "OptionUID")
                        {
                            string val = subtree.ReadElementContentAsString();
                            if (int.TryParse(val, out int uid))
                                result.Add(uid);
                            continue;
                        }

                        subtree.Skip();
                    }
                }
                // After the subtree is disposed the reader sits on the container's end tag, or on
                // the empty element itself; this Read moves past it, so the record's child loop
                // sees the next sibling, as it would after ReadElementContentAsString.
                reader.Read();
                return result;
            }

            /// <summary>
            /// Converts each listed ParamIndex into its parameter number in file order. Indexes
            /// that do not parse or that name no parameter read so far are dropped, so the
            /// ParameterTable must come first.
            /// </summary>
            private void ProcessParameterUpdateSequence(XmlReader reader)
            {
                using var subtree = reader.ReadSubtree();
                subtree.Read(); // advance to the root element of subtree

                if (subtree.IsEmptyElement)
                    return;

                subtree.Read();
                while (subtree.NodeType != XmlNodeType.EndElement && subtree.NodeType != XmlNodeType.None)
                {
                    if (subtree.NodeType != XmlNodeType.Element)
                    {
                        subtree.Read();
                        continue;
                    }

                    if (subtree.LocalName == "ParamIndex")
                    {
                        string val = subtree.ReadElementContentAsString();
                        if (int.TryParse(val, out int paramIndex) &&
                            _allRecordsByParamIndex.TryGetValue(paramIndex, out var rec))
                        {
                            _driveData.ParameterUpdateSequenceParamNumbers.Add(rec.ParamNumber);
                        }
                        continue;
                    }

                    subtree.Skip();
                }
            }

            /// <summary>
            /// A table matches when its Power attribute, trimmed, passes DoesPowerMatch, its Phase
            /// equals the drive phase exactly, and its Voltage passes DoesVoltageMatch. Only a
            /// matching table's ParameterVariantRecord elements are read.
            /// </summary>
            private bool ProcessVariantTable(XmlReader reader)
            {
                // Always read Power/Phase/Voltage attributes (must read from XmlReader stream).
                string powerInVariantTable = reader.GetAttribute("Power")?.Trim() ?? string.Empty;
                string phaseInVariantTable = reader.GetAttribute("Phase") ?? string.Empty;
                string voltageInVariantTable = reader.GetAttribute("Voltage") ?? string.Empty;

                bool variantMatched = DoesPowerMatch(powerInVariantTable) &&
                                       string.Equals(phaseInVariantTable, _phase, StringComparison.Ordinal) &&
                                       DoesVoltageMatch(voltageInVariantTable);

                // The subtree is opened even for a non-matching table so that disposing it skips
                // the whole table's contents for the outer reader.
                using var subtree = reader.ReadSubtree();
                subtree.Read(); // advance to the root element of subtree

                if (!variantMatched)
                    return false;

                while (subtree.Read())
                {
                    if (subtree.NodeType == XmlNodeType.Element &&
                        subtree.LocalName == "ParameterVariantRecord")
                    {
                        ProcessParameterVariantRecord(subtree);
                    }
                }

                return true;
            }

            /// <summary>
            /// Ordinal match, plus "18.50" and "18.00" accepted as the same power in either
            /// direction.
            /// </summary>
            private bool DoesPowerMatch(string powerInVariantTable)
            {
                if (string.Equals(_powerSize, powerInVariantTable, StringComparison.Ordinal))
                    return true;

                if (_powerSize == "18.50" && powerInVariantTable == "18.00")
                    return true;

                if (_powerSize == "18.00" && powerInVariantTable == "18.50")
                    return true;

                return false;
            }

            /// <summary>
            /// Ordinal match, plus two one-way equivalences: a drive at "380-500" matches a table
            /// at "380-480", and a drive at "550-600" matches a table at "525-600", but not the
            /// reverse.
            /// </summary>
            private bool DoesVoltageMatch(string voltageInVariantTable)
            {
                if (string.Equals(_voltage, voltageInVariantTable, StringComparison.Ordinal))
                    return true;

                if (_voltage == "380-500" && voltageInVariantTable == "380-480")
                    return true;

                if (_voltage == "550-600" && voltageInVariantTable == "525-600")
                    return true;

                return false;
            }

            /// <summary>
            /// Reads one variant override and attaches it to the base parameter only when one with
            /// the same ParamIndex was already read and its ParamNumber is equal too; otherwise the
            /// variant is discarded. A zero ParamNumber is skipped as in ProcessParameterRecord.
            /// </summary>
            private void ProcessParameterVariantRecord(XmlReader reader)
            {         
                var variantRec = new P600ParameterVariantRecord();

                using (var subtree = reader.ReadSubtree())
                {
                    subtree.Read(); // advance to the root element of subtree
                    if (!subtree.IsEmptyElement)
                    {
                        subtree.Read();
                        while (subtree.NodeType != XmlNodeType.EndElement && subtree.NodeType != XmlNodeType.None)
                        {
                            if (subtree.NodeType != XmlNodeType.Element)
                            {
                                subtree.Read();
                                continue;
                            }

                            switch (subtree.LocalName)
                            {
                                case "ParamIndex":
                                    {
                                        string val = subtree.ReadElementContentAsString();
                                        if (int.TryParse(val, out int paramIndex))
                                            variantRec.ParamIndex = paramIndex;
                                    }
                                    break;
                                case "ParamNumber":
                                    {
                                        int paramNumber = subtree.ReadElementContentAsInt();
                                        if (paramNumber == 0)
                                            continue; // error param records, skip
                                        variantRec.ParamNumber = paramNumber;
                                    }
                                    break;

                                case "ParamMinValue":
                                    {
                                        var val = subtree.ReadElementContentAsString();
                                        if (int.TryParse(val, out var parsed))
                                            variantRec.ParamMinValue = parsed;
                                    }
                                    break;

                                case "ParamMaxValue":
                                    {
                                        var val = subtree.ReadElementContentAsString();
                                        if (int.TryParse(val, out var parsed))
                                            variantRec.ParamMaxValue = parsed;
                                    }
                                    break;

                                case "ParamDefaultTableIndex":
                                    {
                                        var val = subtree.ReadElementContentAsString();
                                        if (int.TryParse(val, out var idx))
                                            variantRec.ParamDefaultTableIndex = idx;
                                    }
                                    break;

                                case "ParamDefaultCount":
                                    {
                                        var val = subtree.ReadElementContentAsString();
                                        if (int.TryParse(val, out var count))
                                            variantRec.ParamDefaultCount = count;
                                    }
                                    break;

                                case "ParamDefaultValue":
                                    variantRec.ParamDefaultValue = subtree.ReadElementContentAsString();
                                    break;

                                default:
                                    subtree.Skip();
                                    break;
                            }
                        }
                    }
                }

                // Attach to the matching base record.
                if (_allRecordsByParamIndex.TryGetValue(variantRec.ParamIndex, out var rec) &&
                    rec.ParamNumber == variantRec.ParamNumber)
                    rec.VariantRecord = variantRec;
            }

            /// <summary>
            /// Default records are collected for all parameters and variants;
            /// MapParamDefaultRecordsToParameters later links them by index range.
            /// </summary>
            private void ProcessParamDefaultTable(XmlReader reader)
            {
                using var subtree = reader.ReadSubtree();
                subtree.Read(); // advance to the root element of subtree

                while (subtree.Read())
                {
                    if (subtree.NodeType == XmlNodeType.Element &&
                        subtree.LocalName == "ParamDefaultRecord")
                        ProcessParamDefaultRecord(subtree);
                }
            }

            private void ProcessParamDefaultRecord(XmlReader reader)
            {
                var paramDefaultRecord = new P600ParamDefaultRecord();

                using (var subtree = reader.ReadSubtree())
                {
                    subtree.Read(); // advance to the root element of subtree

                    if (!subtree.IsEmptyElement)
                    {
                        subtree.Read();

                        while (subtree.NodeType != XmlNodeType.EndElement && subtree.NodeType != XmlNodeType.None)
                        {
                            if (subtree.NodeType != XmlNodeType.Element)
                            {
                                subtree.Read();
                                continue;
                            }

                            switch (subtree.LocalName)
                            {
                                case "Index":
                                    paramDefaultRecord.Index = subtree.ReadElementContentAsInt();
                                    break;
                                case "ArrayIndex":
                                    paramDefaultRecord.ArrayIndex = subtree.ReadElementContentAsInt();
                                    break;
                                case "DefaultValue":
                                    paramDefaultRecord.DefaultValue = subtree.ReadElementContentAsString();
                                    break;
                                default:
                                    subtree.Skip();
                                    break;
                            }
                        }
                    }
                }

                // Keyed by Index, so a later record with the same Index replaces the earlier one.
                _paramDefaultRecords[paramDefaultRecord.Index] = paramDefaultRecord;
            }

            // ── Post-parse steps ──────────────────────────────────────────────

            private void MapChoicesToParameters()
            {
                // Parameters whose ChoiceTableIndex or ChoiceCount equals XmlNone.Value get no
                // choices.
                foreach ((int _, P600ParameterRecord rec) in _allRecordsByParamIndex)
                {

                    if (rec.ChoiceTableIndex == XmlNone.Value ||
                        rec.ChoiceCount == XmlNone.Value)
                        continue;

                    // Walks ChoiceCount consecutive choice indexes starting at ChoiceTableIndex
                    // and stops early at the first missing one: with index 10 and count 3 it reads
                    // choices 10, 11 and 12, keyed by ChoiceValue so that two choices with the
                    // same value keep the later description.
                    for (int i = 0, idx = rec.ChoiceTableIndex;
                         i < rec.ChoiceCount && _driveData.ChoiceRecordsByIndex.TryGetValue(idx, out var choiceRec);
                         idx++, i++)
                    {
                        rec.Choices[choiceRec.ChoiceValue] = choiceRec.ChoiceDescription;
                    }
                }
            }

            /// <summary>
            /// For both the base record and its variant, reads ParamDefaultCount consecutive
            /// default records from ParamDefaultTableIndex, e.g. start 40 and count 3 read 40, 41
            /// and 42, each keyed by its ArrayIndex. Unlike choices, a missing index is skipped
            /// without ending the run.
            /// </summary>
            private void MapParamDefaultRecordsToParameters()
            {
                foreach ((_, P600ParameterRecord paramRecord) in _allRecordsByParamIndex)
                {
                    if (paramRecord.ParamDefaultTableIndex.HasValue &&
                        paramRecord.ParamDefaultCount.HasValue)
                    {
                        int startIdx = paramRecord.ParamDefaultTableIndex.Value;
                        int count    = paramRecord.ParamDefaultCount.Value;

                        for (int i = 0; i < count; i++)
                        {
                            if (_paramDefaultRecords.TryGetValue(startIdx + i, out var defRec))
                                paramRecord.ArrayParamDefaultValues[defRec.ArrayIndex] = defRec;
                        }
                    }

                    var variant = paramRecord.VariantRecord;
                    if (variant != null &&
                        variant.ParamDefaultTableIndex.HasValue &&
                        variant.ParamDefaultCount.HasValue)
                    {
                        int startIdx = variant.ParamDefaultTableIndex.Value;
                        int count    = variant.ParamDefaultCount.Value;

                        for (int i = 0; i < count; i++)
                        {
                            if (_paramDefaultRecords.TryGetValue(startIdx + i, out var defRec))
                                variant.ArrayParamDefaultValues[defRec.ArrayIndex] = defRec;
                        }
                    }
                }
            }

            /// <summary>
            /// Builds the set of fitted drive options and copies into ValidRecordsByParamIndex each
            /// parameter that passes both option checks.
            /// </summary>
            private void FilterOutOptionsAndBlacklist()
            {
                var driveOptions = new HashSet<int>();
                TryAddOption(_option1, driveOptions);
                TryAddOption(_option2, driveOptions);
                TryAddOption(_option3, driveOptions);
                TryAddOption(_option4, driveOptions);
                // remove EFOID and EMUID. These two are options with no need/reason to be processed.
                driveOptions.Remove(0);
                driveOptions.Remove(1);

                foreach (var kvp in _allRecordsByParamIndex)
                {
                    var rec = kvp.Value;

                    bool hasOptions = rec.OptionUIDs != null;
                    // A parameter with an OptionUIDs set is kept only when a fitted option appears
                    // in it, so with no fitted options every such parameter is dropped; a
                    // parameter with a null set passes this check.
                    if (hasOptions && !Overlaps(driveOptions, rec.OptionUIDs!))
                        continue;

                    bool hasBlacklist = rec.OptionUIDsBlacklist != null;
                    // A parameter is dropped when any fitted option appears in its blacklist; a
                    // null blacklist never drops it.
                    if (hasBlacklist && Overlaps(driveOptions, rec.OptionUIDsBlacklist!))
                        continue;

                    _driveData.ValidRecordsByParamIndex[kvp.Key] = rec;
                }

                // Intentionally don't preserve rest of the records. Help to catch array look up bugs quickly.
                _allRecordsByParamIndex.Clear();
            }

            /// <summary>
            /// Non-numeric or empty option strings add nothing, so missing drive-info options
            /// simply shrink the fitted set.
            /// </summary>
            private static void TryAddOption(string optionStr, HashSet<int> set)
            {
                if (int.TryParse(optionStr, out var option))
                {
                    set.Add(option);
                }
            }

            /// <summary>
            /// Returns true on the first fitted option found in optionUIDs, so the cost grows with
            /// the number of fitted options.
            /// </summary>
            private static bool Overlaps(HashSet<int> fittedOptions, HashSet<int> optionUIDs)
            {
                foreach (var item in fittedOptions)
                {
                    if (optionUIDs.Contains(item))
                        return true;
                }
                return false;
            }

            /// <summary>
            /// Fills each group's ParameterNumbers from the valid parameters, links every group to
            /// its parent through SubGroups and Parent, then prunes empty groups. A parameter whose
            /// GroupTableIndex names no group is left out of the tree.
            /// </summary>
            private void ArrangeGroupsData()
            {
                // Add each valid parameter number to its group.
                foreach ((_, P600ParameterRecord rec) in _driveData.ValidRecordsByParamIndex)
                {
                    if (_driveData.GroupRecordsByIndex.TryGetValue(rec.GroupTableIndex, out var group))
                        group.ParameterNumbers.Add(rec.ParamNumber);
                }

                foreach ((_, P600GroupRecord groupRec) in _driveData.GroupRecordsByIndex)
                {
                    // Each group whose ParentIndex equals XmlNone.Value is assigned to RootGroup,
                    // so if several exist the last one enumerated is kept.
                    if (groupRec.ParentIndex == XmlNone.Value)
                    {
                        _driveData.RootGroup = groupRec;
                        continue;
                    }

                    // A group whose parent index names no group stays in GroupRecordsByIndex but
                    // is linked into no tree.
                    if (_driveData.GroupRecordsByIndex.TryGetValue(groupRec.ParentIndex, out var parent))
                    {
                        // Store the child directly in SubGroups
                        parent.SubGroups[groupRec.Index] = groupRec;
                        groupRec.Parent = parent;
                    }
                }

                // Level 2 is pruned before level 1 so that a level-1 group whose only children
                // were empty level-2 groups is itself empty on the second pass and removed; groups
                // at other levels are never pruned.
                RemoveEmptyGroupsFromTree(2);
                RemoveEmptyGroupsFromTree(1);
            }

            /// <summary>
            /// Removes groups at the given level that have neither parameters nor subgroups, both
            /// from GroupRecordsByIndex and from their parent's SubGroups.
            /// </summary>
            private void RemoveEmptyGroupsFromTree(int hierarchyLevel)
            {
                // Keys are collected first because removing entries from the dictionary while
                // enumerating it would throw.
                var toRemove = new List<int>();
                foreach (var kvp in _driveData.GroupRecordsByIndex)
                {
                    var group = kvp.Value;
                    if (group.HierarchyLevel == hierarchyLevel && group.ParameterNumbers.Count == 0 && group.SubGroups.Count == 0)
                    {
                        toRemove.Add(kvp.Key);
                    }
                }

                foreach (var idx in toRemove)
                {
                    var group = _driveData.GroupRecordsByIndex[idx];
                    group.Parent?.SubGroups.Remove(idx);
                    _driveData.GroupRecordsByIndex.Remove(idx);
                }
            }
        }
    }
}
