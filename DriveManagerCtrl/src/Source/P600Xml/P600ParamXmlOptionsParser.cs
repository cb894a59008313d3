/*
 * Reads an XML file of option definitions and adds the integer OptionUID values under each
 * OptionO1 to OptionO4 element into the matching set of the supplied P600OptionsUIDs.
 * ParseOptionUIDs streams the file and hands each option element to ProcessOptionRecord, which
 * scans only that element's subtree. A missing file leaves the sets unchanged.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace DriveManagerCtrl.Source.P600Xml
{
    internal static class P600ParamXmlOptionsParser
    {
        public static void ParseOptionUIDs(string inputFilePath, P600OptionsUIDs optionUIDs)
        {
            if (!File.Exists(inputFilePath))
                return;

            var settings = new XmlReaderSettings { IgnoreWhitespace = true, IgnoreComments = true };

            using var reader = XmlReader.Create(inputFilePath, settings);
                
            while (reader.Read())
            {
                if (reader.NodeType != XmlNodeType.Element) continue;

                switch (reader.LocalName)
                {
                    case "OptionO1":
                        ProcessOptionRecord(reader, optionUIDs.Option1UIDs);
                        break;
                    case "OptionO2":
                        ProcessOptionRecord(reader, optionUIDs.Option2UIDs);
                        break;
                    case "OptionO3":
                        ProcessOptionRecord(reader, optionUIDs.Option3UIDs);
                        break;
                    case "OptionO4":
                        ProcessOptionRecord(reader, optionUIDs.Option4UIDs);
                        break;
                }
            }
        }

        /// <summary>
        /// Repeated option elements add into the same set, duplicates collapse and non-integer
        /// values are dropped. ReadElementContentAsString already moves past the OptionUID element,
        /// so Read is called only for other nodes; disposing the subtree returns the outer reader
        /// to the option element's end tag.
        /// </summary>
        private static void ProcessOptionRecord(XmlReader reader, HashSet<int> set)
        {
            using var subtree = reader.ReadSubtree();

            subtree.Read(); // advance to the root element of subtree

            while (!subtree.EOF)
            {
                if (subtree.NodeType == XmlNodeType.Element &&
                    subtree.LocalName == "OptionUID")
                {
                    string val = subtree.ReadElementContentAsString();
                    if (int.TryParse(val, out int uid))
                    {
                        set.Add(uid);
                    }
                }
                else
                {
                    subtree.Read();
                }
            }
        }
    }
}
