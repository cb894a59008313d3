/*
 * Drives the three new-drive dialogs the way a user would: it sets combo box text, clicks buttons
 * found by control name, and then checks the DriveDescriptor each dialog returns. Each descriptor
 * is passed to Drive.CreateDrive and then fed into a fresh form through SetDriveDescriptor and
 * LoadSettings, to show that the choices come back. Each test instance points XDG_CONFIG_HOME at
 * its own temporary folder, so the recently-created file written on OK lands there. Dispose
 * deletes that folder again. The "Helper" collection keeps these tests from running in parallel
 * with the other tests in that collection.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DriveManagerCtrl.Forms;
using DriveManagerCtrl.Source;
using Xunit;
using DriveType = DriveManagerCtrl.Source.DriveType;

namespace DriveManagerCtrl.Tests
{
    /// <summary>
    /// The three new-drive dialogs over the stand-in installed data (stubs/P400Data, stubs/P600Data)
    /// and the stand-in helper's option combinations. Run under Xvfb with MONO_IOMAP=all.
    /// </summary>
    [Collection("Helper")]
    public class NewDriveFormTests : IDisposable
    {
        /// <summary>
        /// Holds the installed data the forms read for the whole test instance; it is disposed last
        /// in Dispose.
        /// </summary>
        private readonly InstalledData _installedData = new InstalledData();
        /// <summary>
        /// The GUID gives each test instance its own config home, so a recently-created file from
        /// one test is never seen by another; the cancel test relies on the file being absent.
        /// </summary>
        private readonly string _configHome = Path.Combine(Path.GetTempPath(), "NewDriveFormTests." + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Kept so it can be disposed in Dispose before the folder it names is deleted.
        /// </summary>
        private readonly Env _configHomeEnv;

        public NewDriveFormTests()
        {
            // RecentlyCreatedDriveManager writes under ApplicationData, which is XDG_CONFIG_HOME on Mono.
            _configHomeEnv = new Env("XDG_CONFIG_HOME", _configHome);
        }

        /// <summary>
        /// Order matters: the variable is released first, then the temporary config tree is removed
        /// (it exists only if a test pressed OK), then the installed data.
        /// </summary>
        public void Dispose()
        {
            _configHomeEnv.Dispose();
            if (Directory.Exists(_configHome))
                Directory.Delete(_configHome, true);
            _installedData.Dispose();
        }

        /// <summary>
        /// Find searches nested containers, and Single throws when the name is missing or appears
        /// twice, so a renamed control fails the test at lookup.
        /// </summary>
        private static T Get<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        private static string[] Items(Form form, string name)
        {
            // Items are turned into strings so the lists can be compared with plain string arrays,
            // whatever item type the form stores.
            return Get<ComboBox>(form, name).Items.Cast<object>().Select(i => i.ToString()).ToArray();
        }

        private static void Click(Form form, string name)
        {
            // PerformClick runs the button's Click handling as a user click would, including the
            // DialogResult the form sets.
            Get<Button>(form, name).PerformClick();
        }

        [Fact]
        public void P400_ListsInstalledDataAndOkGivesASavedDescriptorThatCreatesTheDriveAndIsReselected()
        {
            DriveDescriptor descriptor;
            using (var form = new P400NewDriveForm("PD12NA", "Drive 1"))
            {
                // The form is shown before its lists are read, as a user would see it.
                form.Show();
                Assert.Equal(new[] { "1.5 kW", "2.2 kW", "4.0 kW" }, Items(form, "powerSizeComboBox"));
                Assert.Equal(new[] { "1.10", "1.20" }, Items(form, "softwareVersionComboBox"));
                // 1.10 has a line whose options B, C0 and C1 are NONE or missing: they are not listed.
                Assert.Equal(new[] { DriveDescriptor.NoOption, "General Purpose I/O", "Encoder Input" }, Items(form, "optionBcomboBox"));
                Assert.Equal(new[] { DriveDescriptor.NoOption, "Motion Control" }, Items(form, "optionC0comboBox"));

                // The lists are then expected to be recomputed from the choice: 2.2 kW with 1.20
                // leaves only 380-480 V, two pud files, and option B lines that add Safe Stop
                // Input.
                Get<ComboBox>(form, "powerSizeComboBox").Text = "2.2 kW";
                Get<ComboBox>(form, "softwareVersionComboBox").Text = "1.20";
                Assert.Equal(new[] { "380-480 V" }, Items(form, "voltageComboBox"));
                Assert.Equal(new[] { "PD12NA_2K2_V400.pud", "PD12NA_2K2_V400_B.pud" }, Items(form, "pudSelectionComboBox"));
                // Only the lines whose option A is the EtherCAT one; "No Option" becomes "No option" first.
                Assert.Equal("EtherCAT Interface", Get<TextBox>(form, "optionAtextBox").Text);
                Assert.Equal(new[] { DriveDescriptor.NoOption, "Safe Stop Input", "General Purpose I/O", "Encoder Input" }, Items(form, "optionBcomboBox"));

                // Index 1 picks the _B pud file, which the descriptor path, the recently-created
                // file and the reselection below all expect.
                Get<ComboBox>(form, "pudSelectionComboBox").SelectedIndex = 1;
                Get<ComboBox>(form, "optionBcomboBox").Text = "Safe Stop Input";
                Get<ComboBox>(form, "optionC1comboBox").Text = "Relay Card";
                Click(form, "okButton");

                Assert.Equal(DialogResult.OK, form.DialogResult);
                descriptor = form.GetDriveDescriptor();
            }

            // Software 1.20 maps to database 4.20 and ProgID ParameterDLL.PD12NA.420, and PudFile
            // is built from P400DataPath, the series folder and the chosen file name.
            Assert.Equal(DriveFamily.P400, descriptor.Family);
            Assert.Equal("4.20", descriptor.DatabaseVersion);
            Assert.Equal("ParameterDLL.PD12NA.420", descriptor.ProgID);
            Assert.Equal(InstalledData.P400DataPath + @"\PD12NA\PD12NA_2K2_V400_B.pud", descriptor.PudFile);
            // Pressing OK also wrote the chosen pud file name to the recently-created file under
            // this test's config home.
            Assert.Contains("PD12NA_2K2_V400_B.pud", File.ReadAllText(RecentlyCreatedDriveManager.FilePath));
            Assert.NotNull(Drive.CreateDrive(descriptor, DriveType.Startup));

            using (var form = new P400NewDriveForm("PD12NA", "Drive 1"))
            {
                // SetDriveDescriptor followed by LoadSettings, with no Show, must restore every
                // choice, including C0, which was left at NoOption.
                form.SetDriveDescriptor(descriptor);
                form.LoadSettings();
                Assert.Equal("1.20", Get<ComboBox>(form, "softwareVersionComboBox").Text);
                Assert.Equal("2.2 kW", Get<ComboBox>(form, "powerSizeComboBox").Text);
                Assert.Equal("380-480 V", Get<ComboBox>(form, "voltageComboBox").Text);
                Assert.Equal("PD12NA_2K2_V400_B.pud", Get<ComboBox>(form, "pudSelectionComboBox").Text);
                Assert.Equal("Safe Stop Input", Get<ComboBox>(form, "optionBcomboBox").Text);
                Assert.Equal(DriveDescriptor.NoOption, Get<ComboBox>(form, "optionC0comboBox").Text);
                Assert.Equal("Relay Card", Get<ComboBox>(form, "optionC1comboBox").Text);
            }
        }

        [Fact]
        public void P400_SeriesWithoutEtherCATOptionA_CannotBeCreated()
        {
            // PD15NB has no installed line with the EtherCAT option A, so the form must refuse
            // creation: OK disabled, the not-supported label shown and option A empty.
            using (var form = new P400NewDriveForm("PD15NB", "Drive 1"))
            {
                form.Show();
                Assert.False(Get<Button>(form, "okButton").Enabled);
                Assert.True(Get<Label>(form, "driveNotSupportedLabel").Visible);
                Assert.StartsWith("Drive cannot be created", Get<Label>(form, "driveNotSupportedLabel").Text);
                Assert.Equal("", Get<TextBox>(form, "optionAtextBox").Text);
            }
        }

        [Fact]
        public void P400_ResetRestoresTheFirstChoicesAndCancelGivesNoDescriptor()
        {
            using (var form = new P400NewDriveForm("PD12NA", "Drive 1"))
            {
                form.Show();
                Get<ComboBox>(form, "powerSizeComboBox").Text = "4.0 kW";
                Get<ComboBox>(form, "softwareVersionComboBox").Text = "1.20";
                Get<ComboBox>(form, "optionBcomboBox").Text = "Encoder Input";

                // Reset returns each list to its first entry, 1.5 kW, 1.10 and
                // PD12NA_1K5_V230.pud, and option B to NoOption, undoing all three changes made
                // above.
                Click(form, "resetButton");
                Assert.Equal("1.5 kW", Get<ComboBox>(form, "powerSizeComboBox").Text);
                Assert.Equal("1.10", Get<ComboBox>(form, "softwareVersionComboBox").Text);
                Assert.Equal("PD12NA_1K5_V230.pud", Get<ComboBox>(form, "pudSelectionComboBox").Text);
                Assert.Equal(DriveDescriptor.NoOption, Get<ComboBox>(form, "optionBcomboBox").Text);

                // Cancel leaves no descriptor and writes nothing, so the recently-created file
                // must not exist in this test's fresh config home.
                Click(form, "cancelButton");
                Assert.Equal(DialogResult.Cancel, form.DialogResult);
                Assert.Null(form.GetDriveDescriptor());
                Assert.False(File.Exists(RecentlyCreatedDriveManager.FilePath));
            }
        }

        [Fact]
        public void P600_OkGivesADescriptorThatCreatesTheDriveAndIsReselected()
        {
            DriveDescriptor descriptor;
            using (var form = new P600NewDriveForm("PX60AB", "Drive 1"))
            {
                form.Show();
                // Unlike the P400 form, versions are listed newest first, and the power list
                // depends on the version, so the version is set before the power sizes are read.
                Assert.Equal(new[] { "01.20", "01.10", "01.00" }, Items(form, "softwareVersionComboBox"));
                Get<ComboBox>(form, "softwareVersionComboBox").Text = "01.20";
                Assert.Equal(new[] { "1.5", "3.0" }, Items(form, "powerSizeComboBox"));
                Get<ComboBox>(form, "powerSizeComboBox").Text = "3.0";
                Assert.Equal(new[] { "3x380-480V" }, Items(form, "voltageComboBox"));
                Get<ComboBox>(form, "optionBcomboBox").Text = "Relay Card";
                Click(form, "okButton");
                descriptor = form.GetDriveDescriptor();
            }

            // The option B choice is carried in the descriptor, and CreateDrive turns a P600
            // descriptor into a P600Drive.
            Assert.Equal(DriveFamily.P600, descriptor.Family);
            Assert.Equal("Relay Card", descriptor.OptionB);
            Assert.IsType<P600Drive>(Drive.CreateDrive(descriptor, DriveType.Startup));

            using (var form = new P600NewDriveForm("PX60AB", "Drive 1"))
            {
                form.SetDriveDescriptor(descriptor);
                form.LoadSettings();
                Assert.Equal("01.20", Get<ComboBox>(form, "softwareVersionComboBox").Text);
                Assert.Equal("3.0", Get<ComboBox>(form, "powerSizeComboBox").Text);
                Assert.Equal("3x380-480V", Get<ComboBox>(form, "voltageComboBox").Text);
                Assert.Equal("Relay Card", Get<ComboBox>(form, "optionBcomboBox").Text);
            }
        }

        [Fact]
        public void OlderNewDriveForm_OpensOnTheSameDataAndOkCreatesTheDrive()
        {
            // The older form lists both voltages before any choice is made; OK without changes
            // gives a descriptor with the first power size and voltage.
            using (var form = new NewDriveForm("PD12NA", "Drive 1"))
            {
                form.Show();
                Assert.Equal(new[] { "1.10", "1.20" }, Items(form, "softwareVersionComboBox"));
                Assert.Equal(new[] { "200-240 V", "380-480 V" }, Items(form, "voltageComboBox"));
                Click(form, "okButton");

                DriveDescriptor descriptor = form.GetDriveDescriptor();
                Assert.Equal("1.5 kW", descriptor.PowerSize);
                Assert.Equal("200-240 V", descriptor.Voltage);
                Assert.NotNull(Drive.CreateDrive(descriptor, DriveType.Startup));
            }
        }

        [Fact]
        public void PudFileName_GivesPowerSizeAndVoltageTexts_UnknownKeysGiveNone()
        {
            // The keys 2K2 and V400 in the file name map to the display texts 2.2 kW and 380-480
            // V, and the trailing _B does not stop the match; an unknown power key such as 9K9, or
            // a name without the keyed parts, gives false.
            Assert.True(PudFileManager.TryGetPowerSizeAndVoltage(@"C:\Shared\PD12NA\PD12NA_2K2_V400_B.pud", out string power, out string voltage));
            Assert.Equal("2.2 kW", power);
            Assert.Equal("380-480 V", voltage);
            Assert.False(PudFileManager.TryGetPowerSizeAndVoltage(@"C:\Shared\PD12NA\PD12NA_9K9_V400.pud", out _, out _));
            Assert.False(PudFileManager.TryGetPowerSizeAndVoltage("PD12NA.pud", out _, out _));
        }
    }
}
