/*
 * Checks the drive model through IDrive on a P600 drive built from the PX60AB sample data: how
 * values are shown and parsed, how raw polled and start-up list values are rendered, change
 * events, resets, the start-up list, and its round trip through a slave's EtherCAT CoE InitCmds.
 * Each test builds a new drive with CreateDrive. The InitCmd tests go through StartUpListManager
 * and an XmlTreeItem loaded from an inline XML string.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Xml;
using DriveManagerCtrl.Interfaces;
using DriveManagerCtrl.Source;
using DriveManagerCtrl.Source.P600Xml;
using TCatSysManagerLib;
using Xunit;

namespace DriveManagerCtrl.Tests
{
    /// <summary>
    /// Values and the start-up list through IDrive, on a P600 drive made from the stand-in XML.
    /// </summary>
    public class DriveModelTests
    {
        /// <summary>
        /// Builds a PX60AB drive, firmware 01.20, with the EtherCAT option and a relay card, in the
        /// start-up role. Every test calls it, so each test works on a new drive.
        /// </summary>
        private static Drive CreateDrive()
        {
            // Invariant culture makes the point the decimal separator, which expected strings such
            // as "3.00" and inputs such as "12.5" rely on; under a culture with a decimal comma
            // they would format and parse differently.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            // Both the info string and the drive are made while the InstalledData scope is open;
            // the drive is returned after the scope is disposed.
            using (new InstalledData())
            {
                string info = P600DriveManager.GetDriveInfoString("PX60AB", "01.20", "1.5", "3x380-480V");
                return Drive.CreateDrive(new DriveDescriptor("PX60AB", "01.20", info, P600DriveManager.EtherCATOptionName, "Relay Card"), DriveType.Startup);
            }
        }

        /// <summary>
        /// Looks a parameter up by number, passing 0xffff as the index unless one is given.
        /// </summary>
        private static IParameter P(IDrive drive, ushort number, ushort index = 0xffff) => drive.GetParameter(new ParameterID(number, index));

        [Fact]
        public void ValuesAreShownAndParsedByTheParametersRules()
        {
            IDrive drive = CreateDrive();

            // Each type has its own display form: enumerations as "[value] text", decimals with
            // two places, hex and binary with a suffix, a braced list, a time of day, a duration
            // and plain text.
            Assert.Equal("[8] Start", P(drive, 510).Value);
            Assert.Equal(new[] { "[0] No operation", "[8] Start", "[10] Reversing" }, P(drive, 510).GetChoices());
            Assert.Equal("3.00", P(drive, 341).Value);
            Assert.Equal("0000hex", P(drive, 1600).Value);
            // GetRawIntValue accepts spaced hex text with the "hex" suffix; "00 FF hex" gives 255.
            Assert.Equal(255, P(drive, 1600).ParamValue.GetRawIntValue("00 FF hex"));
            Assert.Equal("00000101bin", P(drive, 7).Value);
            Assert.Equal("{0,2}", P(drive, 8).Value);
            Assert.Equal("12:30:00", P(drive, 3).Value);
            Assert.Equal("001:30:00:500", P(drive, 4).Value);
            Assert.Equal("PX drive", P(drive, 5).Value);
            Assert.Equal("[0] English", P(drive, 1).Value);

            // Inputs are given in the same form the parameter shows them, for example an
            // enumeration by its full "[10] Reversing" text.
            drive.SetParameterValue(new ParameterID(510), "[10] Reversing");
            drive.SetParameterValue(new ParameterID(341), "12.5");
            drive.SetParameterValue(new ParameterID(3), "01:02:03");
            drive.SetParameterValue(new ParameterID(4), "000:00:01:250");
            drive.SetParameterValue(new ParameterID(5), "Pump");
            drive.SetParameterValue(new ParameterID(1), "[1] German");

            Assert.Equal("[10] Reversing", P(drive, 510).Value);
            Assert.Equal("12.50", P(drive, 341).Value);
            Assert.Equal("E2040000", P(drive, 341).ParamValue.Data);
            Assert.Equal("01:02:03", P(drive, 3).Value);
            Assert.Equal("000:00:01:250", P(drive, 4).Value);
            Assert.Equal("50756D70", P(drive, 5).ParamValue.Data);
            Assert.Equal("[1] German", P(drive, 1).Value);
            Assert.Equal("01", P(drive, 1).ParamValue.Data);
            // An array index keeps its own value.
            drive.SetParameterValue(new ParameterID(156, 1), "231");
            // The cast to Drive reaches GetParameterIDs, which lists the array's indices in order.
            // Only index 1 changes to 231, while 100 and 400 stay as they were.
            Assert.Equal(new[] { "100", "231", "400" }, ((Drive)drive).GetParameterIDs(156).Select(id => drive.GetParameter(id).Value));
        }

        /// <summary>A parameter of a type the sample data has none of, made as P600Drive makes its own.</summary>
        private static IParameter Made(Drive drive, P600ParameterRecord record) =>
            ParameterFactory.CreateP600XmlParameters(drive, record, DriveType.Startup).Values.Single();

        /// <summary>
        /// Made builds parameters of types the sample data lacks straight from a
        /// P600ParameterRecord. Raw values are then fed in as a poll or a start-up list entry would
        /// deliver them.
        /// </summary>
        [Fact]
        public void PolledAndStartUpListValuesAreShownFromWhatWasKept()
        {
            Drive drive = CreateDrive();

            IParameter withDate = Made(drive, new P600ParameterRecord { ParamNumber = 901, ParamType = (int)DataType.TIME_DIFFERENCE_WITH_DATE_INDICATION });
            // The raw 32-bit value packs 1000 into the upper 16 bits and 3 into the lower; the
            // expected text shows them as 3 days and 1 second (1000 ms).
            Assert.True(withDate.ParamValue.SetPolledValue((1000 << 16) | 3));
            Assert.Equal("00003 d 00:00:01:000", withDate.Value);

            IParameter readOnlyNorm = Made(drive, new P600ParameterRecord { ParamNumber = 902, ParamType = (int)DataType.NORM_VALUE_N2, ReadOnly = true, ConversionFactor = 0.1, DisplayResolution = 2 });
            // Raw 50 times conversion factor 0.1 is expected as 5.00, with two places from
            // DisplayResolution 2. ReadOnly does not stop SetPolledValue from taking the value.
            Assert.True(readOnlyNorm.ParamValue.SetPolledValue(50));
            Assert.Equal("5.00", readOnlyNorm.Value);

            IParameter signedByte = Made(drive, new P600ParameterRecord { ParamNumber = 903, ParamType = (int)DataType.INTEGER8 });
            // A start-up list value arrives as hex text. For INTEGER8, "FF" is shown signed as -1,
            // while Data keeps "FF".
            Assert.True(signedByte.ParamValue.SetStartUpListValue("FF"));
            Assert.Equal("-1", signedByte.Value);
            Assert.Equal("FF", signedByte.ParamValue.Data);
        }

        [Fact]
        public void SetParameterValueRaisesParameterChangedUnlessToldNot()
        {
            IDrive drive = CreateDrive();
            var heard = new List<ParamChangedEventArgs>();
            drive.ParameterChanged += (s, e) => heard.Add((ParamChangedEventArgs)e);

            // Passing false as the third argument suppresses ParameterChanged, so only the 156.2
            // call is heard; 342 still takes the value 1.00.
            drive.SetParameterValue(new ParameterID(342), "1", false);
            drive.SetParameterValue(new ParameterID(156, 2), "5");

            // An array index appears in AffectedParameterIDs as "number.index".
            Assert.Equal("156.2", heard.Single().AffectedParameterIDs.Single().ToString());
            Assert.Equal("1.00", P(drive, 342).Value);
        }

        [Fact]
        public void ResetsGiveBackTheDefaults()
        {
            IDrive drive = CreateDrive();
            drive.SetParameterValue(new ParameterID(341), "7");
            drive.SetParameterValue(new ParameterID(342), "8");
            drive.SetParameterValue(new ParameterID(5), "Other");

            // ResetToDefault touches only the given parameter: 341 returns to 3.00 while 342 keeps
            // 8.00.
            drive.ResetToDefault(new ParameterID(341));
            Assert.Equal("3.00", P(drive, 341).Value);
            Assert.Equal("8.00", P(drive, 342).Value);

            drive.AddToStartUpList(new ParameterID(510));
            // ResetAllChangeableParameters restores each value changed above. It also empties the
            // start-up list, including 510, which was only added and never changed.
            drive.ResetAllChangeableParameters();
            Assert.Equal("3.00", P(drive, 342).Value);
            Assert.Equal("PX drive", P(drive, 5).Value);
            Assert.Empty(drive.GetStartUpListParametersInDownloadOrder());
        }

        [Fact]
        public void StartUpListHoldsChangedAndAddedParametersInDownloadOrder()
        {
            IDrive drive = CreateDrive();
            // A new drive's start-up list is empty. Setting a value puts a parameter into it;
            // AddToStartUpList puts one in without any change.
            Assert.Empty(drive.GetStartUpListParametersInDownloadOrder());

            drive.SetParameterValue(new ParameterID(341), "12.5");
            drive.SetParameterValue(new ParameterID(156, 1), "231");
            drive.AddToStartUpList(new ParameterID(510));

            Assert.Equal(new[] { "156.1", "156.1", "341", "510" },
                         drive.GetStartUpListParametersInDownloadOrder().Select(p => p.ParameterID.ToString()));
            Assert.True(drive.IsInStartUpList(new ParameterID(510)));

            // Removing a changed parameter from the list also returns its value to the default
            // (341 shows 3.00 again). Removing the added-only 510 just drops it.
            drive.RemoveFromStartUpList(new ParameterID(341));
            drive.RemoveFromStartUpList(new ParameterID(510));
            Assert.Equal("3.00", P(drive, 341).Value);
            Assert.Equal(new[] { "156.1", "156.1" }, drive.GetStartUpListParametersInDownloadOrder().Select(p => p.ParameterID.ToString()));
        }

        /// <summary>
        /// Covers each case the merge has to handle: a Fixed command for 8533, a command with the
        /// foreign index 24672, an existing 8534 with a Comment, and a non-fixed 8533 after it.
        /// Indices are 8192 plus the parameter number, as the expected 8533 (341), 8534 (342) and
        /// 8702 (510) show.
        /// </summary>
        private const string SlaveXml =
            "<TreeItem><ItemName>Drive 1</ItemName><EtherCAT><Slave><Mailbox><CoE><InitCmds>" +
            "<InitCmd Fixed=\"1\"><Transition>PS</Transition><Index>8533</Index><SubIndex>0</SubIndex><Data>01000000</Data></InitCmd>" +
            "<InitCmd><Transition>PS</Transition><Index>24672</Index><SubIndex>0</SubIndex><Data>08</Data></InitCmd>" +
            "<InitCmd><Transition>PS</Transition><Comment>old</Comment><Index>8534</Index><SubIndex>0</SubIndex><Data>2C010000</Data></InitCmd>" +
            "<InitCmd><Transition>PS</Transition><Index>8533</Index><SubIndex>0</SubIndex><Data>2C010000</Data></InitCmd>" +
            "</InitCmds></CoE></Mailbox></Slave></EtherCAT></TreeItem>";

        [Fact]
        public void StartUpListGoesIntoTheProjectsInitCmdsAndComesBack()
        {
            Drive drive = CreateDrive();
            drive.SetParameterValue(new ParameterID(341), "12.5");
            drive.SetParameterValue(new ParameterID(342), "4");
            drive.AddToStartUpList(new ParameterID(510));
            var item = new XmlTreeItem(SlaveXml);

            // Returns true because the item has InitCmds to write into; the false cases are in
            // ProjectWithoutInitCmdsIsLeftAlone.
            Assert.True(StartUpListManager.ApplyParameterValuesToTwinCatProject(item, drive));

            var cmds = item.Document.SelectNodes("//InitCmds/InitCmd").Cast<XmlElement>()
                .Select(n => n["Index"].InnerText + "/" + n["SubIndex"].InnerText + "=" + n["Data"].InnerText).ToArray();
            // The fixed and the foreign command stay first; the drive's follow in download order,
            // existing ones reused, new ones added.
            Assert.Equal(new[] { "8533/0=01000000", "24672/0=08", "8533/0=E2040000", "8534/0=90010000", "8702/0=08" }, cmds);
            // The reused 8534 command is updated in place, so its "old" Comment survives. The
            // newly added 8702 command gets a comment built from the parameter's name and number.
            Assert.Equal("old", item.Document.SelectNodes("//InitCmd")[3]["Comment"].InnerText);
            Assert.Equal("Terminal 18 Digital Input (P510)", item.Document.SelectNodes("//InitCmd")[4]["Comment"].InnerText);

            // 122 is set to 500 before the read to show that a parameter absent from the InitCmds
            // ends at 400 afterwards. The Fixed 8533 command is not read as 341: 341 takes 12.50
            // from the drive's own command and appears once in the list.
            Drive back = CreateDrive();
            back.SetParameterValue(new ParameterID(122), "500");
            Assert.True(StartUpListManager.ApplyParameterValuesFromTwinCatProjectToPlugin(item, back));
            Assert.Equal("12.50", back.GetParameter(new ParameterID(341)).Value);
            Assert.Equal("4.00", back.GetParameter(new ParameterID(342)).Value);
            Assert.Equal("400", back.GetParameter(new ParameterID(122)).Value);
            Assert.Equal(new[] { "341", "342", "510" }, back.GetStartUpListParametersInDownloadOrder().Select(p => p.ParameterID.ToString()));
        }

        [Fact]
        public void ProjectWithoutInitCmdsIsLeftAlone()
        {
            Drive drive = CreateDrive();
            // The item has a Slave but no Mailbox, CoE or InitCmds, so neither direction has
            // anything to work on and both calls return false.
            var item = new XmlTreeItem("<TreeItem><EtherCAT><Slave/></EtherCAT></TreeItem>");
            Assert.False(StartUpListManager.ApplyParameterValuesToTwinCatProject(item, drive));
            Assert.False(StartUpListManager.ApplyParameterValuesFromTwinCatProjectToPlugin(item, drive));
            // A null tree item also yields false rather than an exception.
            Assert.False(StartUpListManager.ApplyParameterValuesToTwinCatProject(null, drive));
        }
    }
}
