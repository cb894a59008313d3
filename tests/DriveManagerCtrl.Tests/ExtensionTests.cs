/*
 * Drives the plug-in's extension and property page the way the host does. Each class is found by
 * its GuidAttribute and created by reflection, and the extension is given an XmlTreeItem loaded
 * from a sample slave file. Most tests then create a start-up drive and an online drive from a
 * DriveDescriptor with CreateDrives, edit cells, toggle start-up marks or switch profiles, and
 * check the drive, the grids or the item's InitCmds. UpdateData(true) writes the start-up list
 * into the item; UpdateData(false) reads it back. All tests except
 * Extension_TellsTheHostItsOnePage run inside an InstalledData scope.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using DriveManagerCtrl.Forms;
using DriveManagerCtrl.Interfaces;
using DriveManagerCtrl.Source;
using TCatSysManagerLib;
using Xunit;

namespace DriveManagerCtrl.Tests
{
    /// <summary>
    /// The plug-in's extension and page, created by their GUIDs and handed a slave's tree item the
    /// way the host does (the samples of stubs/TwinCatHost: P400 series PD12NA, P600 series PX60AB).
    /// </summary>
    [Collection("InstalledData")]
    public class ExtensionTests
    {
        /// <summary>
        /// Searches the plug-in assembly for the one class whose GuidAttribute text equals the
        /// GUID, ignoring case. Single throws when no class or several classes match. Because this
        /// is a plain text comparison, the format must match too: a GUID written with braces would
        /// not be found.
        /// </summary>
        private static object CreateByGuid(string guid)
        {
            Type type = typeof(Guids).Assembly.GetTypes().Single(t => t.IsClass &&
                string.Equals(t.GetCustomAttributes(typeof(GuidAttribute), false).Cast<GuidAttribute>().FirstOrDefault()?.Value, guid, StringComparison.OrdinalIgnoreCase));
            return Activator.CreateInstance(type);
        }

        /// <summary>
        /// Follows the host's order: Init on the extension, then the page class named by the
        /// extension's first page GUID, then Init2 with no system manager, then ReadSlaveInfo.
        /// </summary>
        private static ExtensionPP OpenPage(XmlTreeItem treeItem)
        {
            var extension = (ITcSmExtension4)CreateByGuid(Guids.DriveManagerPluginGUID);
            extension.Init(treeItem);
            var page = (ExtensionPP)CreateByGuid(extension.Extension(EXTENSION_TYPE.SMET_PAGE, 0));
            page.Init2(null, treeItem, extension, true, false, 1033);
            page.ReadSlaveInfo();
            return page;
        }

        /// <summary>
        /// The same PX60AB 01.20 drive that DriveModelTests uses, but with no second option.
        /// </summary>
        private static DriveDescriptor P600Descriptor() =>
            new DriveDescriptor("PX60AB", "01.20", P600DriveManager.GetDriveInfoString("PX60AB", "01.20", "1.5", "3x380-480V"),
                                P600DriveManager.EtherCATOptionName, DriveDescriptor.NoOption);

        /// <summary>
        /// CreateDrives returns false when the drive cannot be made, so asserting true stops a test
        /// at setup.
        /// </summary>
        private static ExtensionPP OpenP600Drive(XmlTreeItem treeItem)
        {
            ExtensionPP page = OpenPage(treeItem);
            Assert.True(page.CreateDrives(P600Descriptor()));
            return page;
        }

        /// <summary>
        /// Finds a row by the text in column 0, which holds the number as shown, for example
        /// "156.1" for an array index. Single throws if the number is not listed exactly once, for
        /// example when the selected group lacks it.
        /// </summary>
        private static DataGridViewRow Row(ExtensionPP page, string number) =>
            page.ParameterGrid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == number);

        [Fact]
        public void Extension_TellsTheHostItsOnePage()
        {
            var extension = (ITcSmExtension4)CreateByGuid(Guids.DriveManagerPluginGUID);

            // The extension offers one property page and no view.
            Assert.Equal(1, extension.ExtensionCount(EXTENSION_TYPE.SMET_PAGE));
            Assert.Equal(0, extension.ExtensionCount(EXTENSION_TYPE.SMET_VIEW));
            Assert.IsType<ExtensionPP>(CreateByGuid(extension.Extension(EXTENSION_TYPE.SMET_PAGE, 0)));
        }

        [Fact]
        public void SlaveSeries_ChoosesTheFamilysDialog()
        {
            using (new InstalledData())
            {
                // The two pages differ only in the slave XML, so the slave's series alone decides
                // which dialog is made; null means there is no descriptor to start from.
                using (var p600 = (Form)OpenPage(new XmlTreeItem("P600Slave.xml")).CreateNewDriveForm(null))
                using (var p400 = (Form)OpenPage(new XmlTreeItem("P400Slave.xml")).CreateNewDriveForm(null))
                {
                    Assert.IsType<P600NewDriveForm>(p600);
                    Assert.IsType<P400NewDriveForm>(p400);
                }
            }
        }

        [Fact]
        public void CreateDrives_ReadsTheProjectsStartUpList_AndListsTheParametersByGroup()
        {
            using (new InstalledData())
            {
                ExtensionPP page = OpenP600Drive(new XmlTreeItem("P600Slave.xml"));

                // After CreateDrives the page holds an online drive as well as the start-up drive.
                Assert.NotNull(page.OnlineDrive);
                TreeNode root = page.GroupTree.Nodes[0];
                Assert.Equal("All Parameters", root.Text);
                // The root's children are the top subgroups of the start-up drive's parameter
                // groups, by FullName and in the same order.
                Assert.Equal(page.StartUpDrive.AllParametersGroup.SubGroups.Select(g => g.FullName), root.Nodes.Cast<TreeNode>().Select(n => n.Text));
                // Columns are number, name, value, unit and start-up mark. 341 shows 5.00 rather
                // than the 3.00 a new drive has, and is marked, because these come from the
                // project's start-up list.
                Assert.Equal(new object[] { "341", "Ramp 1 Ramp Up Time", "5.00", "s", true }, Row(page, "341").Cells.Cast<DataGridViewCell>().Select(c => c.Value));
                Assert.Equal(false, Row(page, "342").Cells[4].Value);

                // Selecting a group node refills the grid with only that group's parameters; an
                // array is listed once per index.
                page.GroupTree.SelectedNode = root.Nodes[1];
                Assert.Equal(new[] { "120", "122", "156.0", "156.1", "156.2" }, page.ParameterGrid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
            }
        }

        [Fact]
        public void CreateDrives_ADriveThatCannotBeCreatedIsSaidOnThePage()
        {
            using (new InstalledData())
            {
                ExtensionPP page = OpenPage(new XmlTreeItem("P600Slave.xml"));

                // An unknown firmware version with an empty info string makes CreateDrives return
                // false, put the reason into MessageLabel and leave OnlineDrive null.
                Assert.False(page.CreateDrives(new DriveDescriptor("PX60AB", "09.99", "", P600DriveManager.EtherCATOptionName, DriveDescriptor.NoOption)));
                Assert.Contains("could not be created", page.MessageLabel.Text);
                Assert.Null(page.OnlineDrive);
            }
        }

        [Fact]
        public void EditedValue_GoesToTheDrive_AndEmptyTextNumbersOutOfRangeAreRefused()
        {
            using (new InstalledData())
            {
                ExtensionPP page = OpenP600Drive(new XmlTreeItem("P600Slave.xml"));
                DataGridViewCell value = Row(page, "342").Cells[2];

                // A valid entry is written to the start-up drive, marks the row for the start-up
                // list and clears the message.
                value.Value = "4.5";
                Assert.Equal("4.50", page.StartUpDrive.GetParameter(new ParameterID(342)).Value);
                Assert.Equal(true, Row(page, "342").Cells[4].Value);
                Assert.Equal("", page.MessageLabel.Text);

                // Each refused entry (empty, not a number, above the 0.01 to 3600.00 range) only
                // sets a message. The drive keeps 4.50, and the cell is put back to that value.
                value.Value = "";
                Assert.Contains("enter a value", page.MessageLabel.Text);
                value.Value = "fast";
                Assert.Contains("is not a number", page.MessageLabel.Text);
                value.Value = "3600.01";
                Assert.Contains("between 0.01 and 3600.00", page.MessageLabel.Text);
                Assert.Equal("4.50", page.StartUpDrive.GetParameter(new ParameterID(342)).Value);
                Assert.Equal("4.50", value.Value);
            }
        }

        [Fact]
        public void EnumeratedValue_IsPickedFromTheChoices()
        {
            using (new InstalledData())
            {
                ExtensionPP page = OpenP600Drive(new XmlTreeItem("P600Slave.xml"));
                // For an enumerated parameter, column 2 is a combo box filled from GetChoices;
                // picking an item sets the parameter's value.
                var choice = (DataGridViewComboBoxCell)Row(page, "510").Cells[2];
                IParameter parameter = page.StartUpDrive.GetParameter(new ParameterID(510));

                Assert.Equal(parameter.GetChoices(), choice.Items.Cast<string>());
                choice.Value = "[10] Reversing";
                Assert.Equal("[10] Reversing", parameter.Value);
            }
        }

        [Fact]
        public void StartUpMark_AddsToAndRemovesFromTheStartUpList()
        {
            using (new InstalledData())
            {
                ExtensionPP page = OpenP600Drive(new XmlTreeItem("P600Slave.xml"));
                DataGridViewRow row = Row(page, "120");
                var id = new ParameterID(120);

                // ToggleStartUpMark takes a row index and flips that parameter's list membership.
                // 120 starts unmarked, so the first call adds it and the second removes it, with
                // column 4 following each time.
                page.ToggleStartUpMark(row.Index);
                Assert.True(page.StartUpDrive.IsInStartUpList(id));
                Assert.Equal(true, row.Cells[4].Value);

                page.ToggleStartUpMark(row.Index);
                Assert.False(page.StartUpDrive.IsInStartUpList(id));
                Assert.Equal(false, row.Cells[4].Value);
            }
        }

        [Fact]
        public void StatusWords_ShowEachBitsTextsForTheProfileChosenByName()
        {
            using (new InstalledData())
            {
                ExtensionPP page = OpenP600Drive(new XmlTreeItem("P600Slave.xml"));
                // The expected texts come from StatusPluginDataProvider.Build for this page and
                // the P600 family, flattened over every parameter's ProfiDrive bits. Column 3 of
                // the status grid must list them in that order.
                var expected = StatusPluginDataProvider.Build(page, DriveFamily.P600).Parameters
                    .SelectMany(p => p.Bits[ControlWordProfile.ProfiDrive]).Select(b => b.HighValueText);

                // A profile is chosen in the combo box by its display name from ProfileNames, not
                // by the enum value.
                page.ProfileComboBox.SelectedItem = StatusPluginModel.ProfileNames[ControlWordProfile.ProfiDrive];
                Assert.Equal(expected, page.StatusGrid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[3].Value));
                Assert.Equal("1600 Control Word", page.StatusGrid.Rows[0].Cells[0].Value);

                // For ODVA the grid holds two rows, and the second row says so in column 2 instead
                // of listing bits.
                page.ProfileComboBox.SelectedItem = StatusPluginModel.ProfileNames[ControlWordProfile.Odva];
                Assert.Equal(2, page.StatusGrid.Rows.Count);
                Assert.Equal("(no bit texts for this profile)", page.StatusGrid.Rows[1].Cells[2].Value);
            }
        }

        [Fact]
        public void ChangeDrive_ReopensTheFamilysDialogWithTheDrivesDescriptor()
        {
            using (new InstalledData())
            {
                ExtensionPP page = OpenP600Drive(new XmlTreeItem("P600Slave.xml"));

                // Given the drive's own descriptor, the dialog opened to change the drive hands
                // back that same instance.
                using (var form = (Form)page.CreateNewDriveForm(page.StartUpDrive.DriveDescriptor))
                {
                    Assert.IsType<P600NewDriveForm>(form);
                    Assert.Same(page.StartUpDrive.DriveDescriptor, ((NewDriveFormInterface)form).GetDriveDescriptor());
                }
            }
        }

        [Fact]
        public void UpdateData_WritesTheStartUpListIntoTheTreeItem_AndReadsItBack()
        {
            using (new InstalledData())
            {
                var treeItem = new XmlTreeItem("P600Slave.xml");
                ExtensionPP page = OpenP600Drive(treeItem);

                Row(page, "342").Cells[2].Value = "4.5";
                // UpdateData(true) writes the start-up list into the item's InitCmds, at index
                // 8192 plus the parameter number.
                page.UpdateData(true);
                Assert.Equal("C2010000", treeItem.Data(8192 + 342));
                Assert.Equal("00", treeItem.Data(7186));

                // Index 8534 is 342's command. Editing its Data in the item and calling
                // UpdateData(false) loads the new value into the start-up drive and refreshes the
                // grid to 6.00.
                treeItem.Document.SelectSingleNode(XmlTreeItem.InitCmds + "[Index='8534']/Data").InnerText = "58020000";
                page.UpdateData(false);
                Assert.Equal("6.00", page.StartUpDrive.GetParameter(new ParameterID(342)).Value);
                Assert.Equal("6.00", Row(page, "342").Cells[2].Value);
            }
        }

        [Fact]
        public void P400Slave_StartUpListGoesThroughTheHelperDrive()
        {
            using (new InstalledData())
            {
                var treeItem = new XmlTreeItem("P400Slave.xml");
                ExtensionPP page = OpenPage(treeItem);
                // A P400 descriptor has seven parts, the .pud file name among them. After creation
                // the grid shows 1400 for 413.
                Assert.True(page.CreateDrives(new DriveDescriptor("PD12NA", "1.10", "4.10", "PD12NA_1K5_V400.pud",
                    DriveDescriptor.NoOption, DriveDescriptor.NoOption, DriveDescriptor.NoOption)));
                Assert.Equal("1400", Row(page, "413").Cells[2].Value);

                Row(page, "342").Cells[2].Value = "7.5";
                // The written InitCmds remain in the tree item after the page is disposed. Both
                // 342 and 413 are found at 8192 plus their numbers, so 413 is written too,
                // although only 342 was edited here.
                page.UpdateData(true);
                page.Dispose();

                Assert.Equal("EE020000", treeItem.Data(8192 + 342));
                Assert.Equal("7805", treeItem.Data(8192 + 413));
            }
        }
    }
}
