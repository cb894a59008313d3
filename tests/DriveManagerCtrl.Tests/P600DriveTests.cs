/*
 * Builds P600 drives for series PX60AB from the installed XML database. It checks their
 * parameters, groups and download order, and which parameters depend on the option B card. It also
 * checks the P600DriveManager lookups the new-drive dialog relies on: versions, power sizes,
 * voltage texts, the drive info string, description file names and option slots. Every test works
 * inside a using InstalledData block. The last test wraps one parameter's property source in
 * DriftingName so that SnapshotSelfCheck.Verify sees a difference.
 */
using System.Collections;
using System.Linq;
using DriveManagerCtrl.Source;
using DriveManagerCtrl.Source.P600Xml;
using DriveManagerCtrl.Source.Snapshot;
using Xunit;

namespace DriveManagerCtrl.Tests
{
    /// <summary>
    /// P600 drives over the stand-in XML database in stubs/P600Data (series PX60AB).
    /// </summary>
    [Collection("InstalledData")]
    public class P600DriveTests
    {
        private const string Series = "PX60AB";

        /// <summary>
        /// The info string comes from the drive table and the descriptor always puts EtherCAT in
        /// option A; CreateDrive returns null when no variant or description file matches, as the
        /// null test shows.
        /// </summary>
        private static Drive Create(string softwareVersion, string power, string voltageText, string optionB)
        {
            string info = P600DriveManager.GetDriveInfoString(Series, softwareVersion, power, voltageText);
            var descriptor = new DriveDescriptor(Series, softwareVersion, info, P600DriveManager.EtherCATOptionName, optionB);
            return Drive.CreateDrive(descriptor, DriveType.Startup);
        }

        [Fact]
        public void CreateDrive_BuildsParametersGroupsAndDownloadOrderFromTheXml()
        {
            using (new InstalledData())
            {
                Drive drive = Create("01.20", "1.5", "3x380-480V", "Relay Card");

                Assert.IsType<P600Drive>(drive);
                // English names, although the German table comes first in the file.
                Assert.Equal("Language", drive.GetParameter(new ParameterID(1)).Name);
                // Parameter 156 has three indexes with the values 100, 230 and 400.
                Assert.Equal(new[] { "100", "230", "400" }, drive.GetParameterIDs(156).Select(id => drive.GetParameter(id).Value));
                Assert.True(drive.GetParameter(new ParameterID(1603)).IsReadOnly);
                // Unlike the P400 drive there is no 4-** group here.
                Assert.Equal(new[] { "0-** Operation / Display", "1-** Load and Motor", "3-** Reference / Ramps", "5-** Digital In/Out", "16-** Data Readouts" },
                             drive.AllParametersGroup.SubGroups.Select(g => g.FullName));
                Assert.Equal(new[] { "1-2* Motor Data", "1-5* Load Indep. Setting" },
                             drive.AllParametersGroup.SubGroups[1].SubGroups.Select(g => g.FullName));
                // The update sequence first (156 as c,b,a,b,c), then the rest by number.
                Assert.Equal(new[] { "001", "120", "122", "156.2", "156.1", "156.0", "156.1", "156.2", "341", "342", "003", "004", "005", "007", "008", "510", "511", "540", "1600", "1603" },
                             drive.DownloadOrder.Select(id => id.ToString()));
            }
        }

        [Fact]
        public void CreateDrive_OptionBDecidesTheOptionScopedParameters()
        {
            using (new InstalledData())
            {
                Drive relay = Create("01.20", "1.5", "3x380-480V", "Relay Card");
                Drive plain = Create("01.20", "1.5", "3x380-480V", DriveDescriptor.NoOption);
                Drive io = Create("01.20", "1.5", "3x380-480V", "General Purpose I/O");

                // SubGroups[3] is 5-**; the Relay Card adds 5-4* Relays, and without an option
                // both 540 and that group are gone, while 511 stays.
                Assert.Equal(new[] { "5-1* Digital Inputs", "5-4* Relays" }, relay.AllParametersGroup.SubGroups[3].SubGroups.Select(g => g.FullName));
                Assert.Null(plain.GetParameter(new ParameterID(540)));
                Assert.Equal(new[] { "5-1* Digital Inputs" }, plain.AllParametersGroup.SubGroups[3].SubGroups.Select(g => g.FullName));
                Assert.NotNull(plain.GetParameter(new ParameterID(511)));
                // 511 is blacklisted for the General Purpose I/O card.
                Assert.Null(io.GetParameter(new ParameterID(511)));
            }
        }

        [Fact]
        public void CreateDrive_GivesNullWithoutVariantOrDescriptionFile()
        {
            using (new InstalledData())
            {
                // The table lists a 1-phase drive, the description file has no such variant.
                Assert.Null(Create("01.20", "1.5", "1x200-240V", DriveDescriptor.NoOption));
                // Version 01.00 names a description file that is not installed.
                Assert.Null(Create("01.00", "1.5", "3x380-480V", DriveDescriptor.NoOption));
            }
        }

        [Fact]
        public void DriveManager_ListsWhatTheDriveTableHolds()
        {
            using (new InstalledData())
            {
                // The manager lists versions ascending, and 01.00 has only one power size.
                Assert.Equal(new[] { "01.00", "01.10", "01.20" }, P600DriveManager.GetSoftwareVersions(Series));
                Assert.Equal(new[] { "1.5", "3.0" }, P600DriveManager.GetPowerSizes(Series, "01.20"));
                Assert.Equal(new[] { "1.5" }, P600DriveManager.GetPowerSizes(Series, "01.00"));
                // Voltage texts keep the table's order, with the three-phase text first.
                Assert.Equal(new[] { "3x380-480V", "1x200-240V" }, P600DriveManager.GetDisplayVoltagePhaseTexts(Series, "01.20", "1.5"));
                string info = P600DriveManager.GetDriveInfoString(Series, "01.20", "3.0", "3x380-480V");
                // The power 3.0 comes back as W=3.0kW, and the text 3x380-480V appears split into
                // V=380-480V and P=3, and whole as DV.
                Assert.Equal("D=PX60AB1A;R=01.20;W=3.0kW;V=380-480V;P=3;B=PX60AB;DV=3x380-480V", info);
                Assert.Equal("PX60AB_Params.xml", P600DriveManager.GetParameterDescriptionFileName(info));
            }
        }

        [Fact]
        public void DriveManager_OptionsAreFilteredBySlot()
        {
            using (new InstalledData())
            {
                // Slot 2 is option B; the order GetOptions returns is not asserted, hence the
                // OrderBy.
                Assert.Equal(new[] { "General Purpose I/O", "Relay Card" },
                             P600DriveManager.GetOptions(Series, "01.20", 2).Values.Select(o => o.OptionName).OrderBy(n => n));
                Assert.Equal(1200, P600DriveManager.GetOptionUid(Series, "01.20", 1, P600DriveManager.EtherCATOptionName));
                // The EtherCAT option does not fit slot B, so it gives no option token.
                Assert.Equal(0, P600DriveManager.GetOptionUid(Series, "01.20", 2, P600DriveManager.EtherCATOptionName));
            }
        }

        [Fact]
        public void DriveManager_UnknownSeriesOrVersionGivesEmptyResults()
        {
            using (new InstalledData())
            {
                // An unknown series or version gives empty collections, an empty info string and a
                // null file name rather than exceptions.
                Assert.Empty(P600DriveManager.GetSoftwareVersions("PD12NA"));
                Assert.Empty(P600DriveManager.GetPowerSizes(Series, "09.90"));
                Assert.Empty(P600DriveManager.GetOptions(Series, "09.90", 2));
                Assert.Equal(string.Empty, P600DriveManager.GetDriveInfoString(Series, "09.90", "1.5", "3x380-480V"));
                Assert.Null(P600DriveManager.GetParameterDescriptionFileName("B=PX60AB;R=09.90;W=1.5kW;V=380-480V;P=3"));
            }
        }

        [Fact]
        public void SnapshotSelfCheck_PassesForAP600DriveAndReportsAMadeDifference()
        {
            using (new InstalledData())
            {
                Drive drive = Create("01.20", "3.0", "3x380-480V", "Relay Card");
                // An unchanged drive must pass the check.
                SnapshotSelfCheck.Report report = SnapshotSelfCheck.Verify(drive);
                Assert.True(report.Passed, report.ToString());

                var statusWord = (DriveParameter)drive.GetParameter(new ParameterID(1603));
                // Every read of 1603's name now differs, so Verify's compared reads disagree and
                // it reports a #1603.0 Name mismatch.
                statusWord._dynProp = new DriftingName(statusWord._dynProp);
                report = SnapshotSelfCheck.Verify(drive);

                Assert.False(report.Passed);
                Assert.Contains(report.Mismatches, m => m.StartsWith("#1603.0 Name"));
            }
        }

        /// <summary>
        /// Gives a new name on every read, as props that change under the check would.
        /// </summary>
        private sealed class DriftingName : IDynamicProps
        {
            /// <summary>
            /// The wrapped props; every member except GetName forwards to it.
            /// </summary>
            private readonly IDynamicProps _inner;
            /// <summary>
            /// Post-incremented, so the first name read is "Status Word 0" and the second "Status
            /// Word 1".
            /// </summary>
            private int _reads;

            public DriftingName(IDynamicProps inner) { _inner = inner; }

            public void GetName(out object name) { name = "Status Word " + _reads++; }
            public void GetDisplayUnit(int setup, out object unit) => _inner.GetDisplayUnit(setup, out unit);
            public void GetCurrentValue(int setup, int index, out object value) => _inner.GetCurrentValue(setup, index, out value);
            public void GetStringCurrentValue(int setup, int index, out object value) => _inner.GetStringCurrentValue(setup, index, out value);
            public void SetCurrentValue(int setup, int index, int value, out int retVal) => _inner.SetCurrentValue(setup, index, value, out retVal);
            public void GetHelpText(out object helpText) => _inner.GetHelpText(out helpText);
            public void GetEnumeratedValuesList(int setup, int index, out IEnumerator choices) => _inner.GetEnumeratedValuesList(setup, index, out choices);
            public void IsValidValue(int setup, int index, int value, out int isValid) => _inner.IsValidValue(setup, index, value, out isValid);
            public void GetMin(int setup, int index, out object value) => _inner.GetMin(setup, index, out value);
            public void GetMax(int setup, int index, out object value) => _inner.GetMax(setup, index, out value);
        }
    }
}
