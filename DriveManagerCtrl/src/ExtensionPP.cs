/*
 * Puts one drive's parameters and status-word texts on a property page that the system manager
 * hosts for a slave. On its first activation the page reads the slave's name and series from the
 * tree item's XML, lets the user pick a drive in a family dialog, and builds an online and
 * start-up drive pair. The start-up drive then takes the values stored in the project. The group
 * tree selects which parameters the grid lists, and grid edits pass a range check into the
 * start-up drive before a refresh copies values and start-up marks back into every row. UpdateData
 * moves the start-up list between drive and tree item in either direction.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using DriveManagerCtrl.Forms;
using DriveManagerCtrl.Interfaces;
using DriveManagerCtrl.Source;
using NumericValidation;
using TCatSysManagerLib;

namespace DriveManagerCtrl
{
    /// <summary>
    /// The plug-in's property page for one EtherCAT slave: creates the drive through the family's
    /// new-drive dialog, lists the start-up drive's parameters by group, and shows the status words
    /// of the online drive. The start-up list is kept in the slave's tree item (InitCmds).
    /// </summary>
    [ComVisible(true)]
    [Guid(Guids.ExtensionPP_GUID)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ExtensionPP : UserControl, ITcSmExtensionPP3
    {
        private ITcSysManager2 _sysManager;
        private ITcSmTreeItem _treeItem;
        private int _languageId;
        private string _slaveName;
        private string _driveSeries;
        /// <summary>
        /// Null until CreateDrives succeeds; SetActivate, UpdateData and both drive properties test
        /// it.
        /// </summary>
        private BothDrives _bothDrives;
        /// <summary>
        /// Rebuilt for the chosen family on each successful CreateDrives; while null the status
        /// grid stays empty.
        /// </summary>
        private StatusPluginModel _statusModel;
        /// <summary>
        /// Set while the page fills the grid, so the grid's change events are not taken as edits.
        /// </summary>
        private bool _filling;

        /// <summary>
        /// Built once here and laid out, with their handlers attached, in InitializeControls.
        /// </summary>
        internal readonly Label MessageLabel = new Label();
        internal readonly Label DriveLabel = new Label();
        internal readonly Button ChangeDriveButton = new Button();
        internal readonly TreeView GroupTree = new TreeView();
        internal readonly DataGridView ParameterGrid = new DataGridView();
        internal readonly ComboBox ProfileComboBox = new ComboBox();
        internal readonly DataGridView StatusGrid = new DataGridView();

        /// <summary>
        /// Indices into ParameterGrid's columns, in the order InitializeControls adds them: No.
        /// (0), Name (1), Value (2), Unit (3), Start-up list (4); reordering the columns means
        /// changing these.
        /// </summary>
        private const int ValueColumn = 2;
        private const int StartUpColumn = 4;

        public ExtensionPP()
        {
            InitializeControls();
        }

        /// <summary>
        /// Null before any drive has been created.
        /// </summary>
        public Drive OnlineDrive => _bothDrives?.GetOnlineDrive();

        /// <summary>
        /// The drive that every grid edit and start-up mark acts on.
        /// </summary>
        internal Drive StartUpDrive => _bothDrives?.GetStartupListDrive();

        public string Caption => "Drive Manager";

        public void Init(ITcSysManager2 ipSysMan, ITcSmTreeItem ipItem, ITcSmExtension ipExtension)
        {
            _sysManager = ipSysMan;
            _treeItem = ipItem;
        }

        public void Init2(ITcSysManager2 ipSysMan, ITcSmTreeItem ipItem, ITcSmExtension ipExtension,
            bool bConfigIdActual, bool bSuperUser, int languageId)
        {
            Init(ipSysMan, ipItem, ipExtension);
            _languageId = languageId;
        }

        /// <summary>
        /// The first activation of a page without a drive asks for the drive in the dialog of the
        /// slave's family.
        /// </summary>
        public void SetActivate(bool newActivateState)
        {
            // A cancelled dialog leaves _bothDrives null, so the next activation asks again; once
            // drives exist, activation does nothing.
            if (!newActivateState || _bothDrives != null)
            {
                return;
            }
            ReadSlaveInfo();
            ShowNewDriveDialog(null);
        }

        /// <summary>
        /// true: writes the start-up list into the tree item; false: reads it back from there.
        /// </summary>
        public void UpdateData(bool bSaveAndValidate)
        {
            // With no drive there is nothing to write or read.
            if (StartUpDrive == null)
            {
                return;
            }
            if (bSaveAndValidate)
            {
                // A cell still being edited is committed first; its CellValueChanged reaches the
                // drive before the list is written.
                ParameterGrid.EndEdit();
                StartUpListManager.ApplyParameterValuesToTwinCatProject(_treeItem, StartUpDrive);
            }
            else
            {
                StartUpListManager.ApplyParameterValuesFromTwinCatProjectToPlugin(_treeItem, StartUpDrive);
                // The grid is refilled so it shows the values just read.
                FillParameterGrid();
            }
        }

        /// <summary>
        /// Reads the slave's name and ESI type from the tree item and the series from the type.
        /// </summary>
        internal void ReadSlaveInfo()
        {
            var doc = new XmlDocument();
            // A missing node leaves the name or type null through the ?. chains rather than
            // throwing.
            doc.LoadXml(_treeItem.ProduceXml(false));
            _slaveName = doc.SelectSingleNode("/TreeItem/ItemName")?.InnerText;
            _driveSeries = DriveSeriesResolver.ToCanonicalSeries(doc.SelectSingleNode("/TreeItem/EtherCAT/Slave/Info/Type")?.InnerText);
        }

        /// <summary>
        /// The P600 dialog when the P600 data knows the series, else the P400 one. A descriptor
        /// given is shown for change in its family's dialog.
        /// </summary>
        internal NewDriveFormInterface CreateNewDriveForm(DriveDescriptor current)
        {
            NewDriveFormInterface form;
            // A given descriptor decides by its own family; with none, any P600 software version
            // for the series picks the P600 dialog.
            bool p600 = current != null ? current.Family == DriveFamily.P600 : P600DriveManager.GetSoftwareVersions(_driveSeries).Any();
            if (p600)
            {
                form = new P600NewDriveForm(_driveSeries, _slaveName);
            }
            else
            {
                form = new P400NewDriveForm(_driveSeries, _slaveName);
            }
            if (current != null)
            {
                form.SetDriveDescriptor(current);
                form.LoadSettings();
            }
            return form;
        }

        private void ShowNewDriveDialog(DriveDescriptor current)
        {
            NewDriveFormInterface form = CreateNewDriveForm(current);
            using ((IDisposable)form)
            {
                // Only OK creates drives; a cancel keeps any drives the page already has.
                if (form.ShowDialog() == DialogResult.OK)
                {
                    CreateDrives(form.GetDriveDescriptor());
                }
            }
        }

        /// <summary>
        /// Creates the online and start-up drives for the descriptor and reads the project's
        /// start-up list into the start-up drive. A drive that can't be created is said on the page.
        /// </summary>
        internal bool CreateDrives(DriveDescriptor descriptor)
        {
            BothDrives bothDrives;
            // The scope is disposed as soon as creation returns, before any message or grid work.
            using (new WaitCursorScope())
            {
                bothDrives = BothDrives.Create(descriptor);
            }
            if (bothDrives == null)
            {
                // On failure the old pair stays in place and still works.
                ShowMessage("The drive " + descriptor.DriveSeries + " could not be created.");
                return false;
            }

            // The old drives are disposed only after the new pair exists.
            DisposeDrives();
            _bothDrives = bothDrives;
            // Project values are loaded before the tree and grid are filled, so the first grid
            // shows them.
            StartUpListManager.ApplyParameterValuesFromTwinCatProjectToPlugin(_treeItem, StartUpDrive);

            ShowMessage("");
            DriveLabel.Text = _slaveName + ": " + descriptor.DriveSeries + " " + descriptor.SoftwareVersion;
            ChangeDriveButton.Enabled = true;
            FillGroupTree();
            // The model depends on the family and is read by FillStatusGrid on the next line.
            _statusModel = StatusPluginDataProvider.Build(this, descriptor.Family);
            FillStatusGrid();
            return true;
        }

        /// <summary>
        /// Numeric text is checked against the parameter's range first; a refused value is said on
        /// the page and not set.
        /// </summary>
        private void ApplyValue(IParameter parameter, string text)
        {
            // Only non-enumerated integer parameters with readable limits are checked; any other
            // text is set unchanged.
            if (IsNumeric(parameter, out double min, out double max))
            {
                NumericInputStatus status = NumericInputValidator.Validate(text, parameter.ParamValue.DisplayResolution > 0,
                    min, max, CultureInfo.CurrentCulture);
                // Any status other than the three refused ones falls through to normalising the
                // text.
                switch (status)
                {
                    case NumericInputStatus.Empty:
                        ShowMessage(parameter.Name + ": enter a value.");
                        return;
                    case NumericInputStatus.NotANumber:
                        ShowMessage(parameter.Name + ": '" + text + "' is not a number.");
                        return;
                    case NumericInputStatus.OutOfRange:
                        ShowMessage(parameter.Name + ": the value must be between " + parameter.ParamValue.MinValue +
                            " and " + parameter.ParamValue.MaxValue + ".");
                        return;
                }
                // The normalised text, not the typed one, is what the drive stores.
                text = NumericInputValidator.Normalize(text, CultureInfo.CurrentCulture);
            }
            // Raises the drive's ParameterChanged; an id the drive doesn't know is ignored there.
            StartUpDrive.SetParameterValue(parameter.ParameterID, text);
            // Clears a message left by an earlier refused value.
            ShowMessage("");
        }

        private static bool IsNumeric(IParameter parameter, out double min, out double max)
        {
            min = max = 0;
            // The range test relies on INTEGER8 to UNSIGNED32 being consecutive in DataType. If
            // either limit fails to parse in the current culture, the parameter counts as
            // non-numeric and its text is set unchecked. Example: limits "-10" and "10" give min
            // -10 and max 10, so "15" is OutOfRange.
            return parameter.DataType >= DataType.INTEGER8 && parameter.DataType <= DataType.UNSIGNED32 && !parameter.IsEnumerated
                && double.TryParse(parameter.ParamValue.MinValue, NumberStyles.Float, CultureInfo.CurrentCulture, out min)
                && double.TryParse(parameter.ParamValue.MaxValue, NumberStyles.Float, CultureInfo.CurrentCulture, out max);
        }

        private void ShowMessage(string text)
        {
            MessageLabel.Text = text;
        }

        private void FillGroupTree()
        {
            GroupTree.Nodes.Clear();
            // The root holds AllParametersGroup, so every parameter is reachable from it.
            TreeNode root = AddGroupNode(GroupTree.Nodes, StartUpDrive.AllParametersGroup);
            root.Expand();
            GroupTree.SelectedNode = root;
            // Filling here does not depend on the selection raising AfterSelect; when it does, the
            // grid is simply filled twice.
            FillParameterGrid();
        }

        private static TreeNode AddGroupNode(TreeNodeCollection nodes, IGroup group)
        {
            // The group kept in Tag is what FillParameterGrid reads back; the recursion goes as
            // deep as the group tree.
            TreeNode node = nodes.Add(group.FullName);
            node.Tag = group;
            foreach (IGroup subGroup in group.SubGroups)
            {
                AddGroupNode(node.Nodes, subGroup);
            }
            return node;
        }

        /// <summary>
        /// Lists the selected group's parameters: number, name, value, unit and start-up mark.
        /// Enumerated values get a list of the parameter's choices.
        /// </summary>
        private void FillParameterGrid()
        {
            // Rows added from here on are not to be taken as user edits.
            _filling = true;
            ParameterGrid.Rows.Clear();
            if (GroupTree.SelectedNode?.Tag is IGroup group)
            {
                foreach (IParameter parameter in group.Parameters)
                {
                    DataGridViewCell valueCell = new DataGridViewTextBoxCell();
                    if (parameter.IsEnumerated)
                    {
                        var choiceCell = new DataGridViewComboBoxCell();
                        choiceCell.Items.AddRange(parameter.GetChoices().ToArray());
                        // A value outside the choice list is added so the cell can hold it.
                        if (!choiceCell.Items.Contains(parameter.Value))
                        {
                            choiceCell.Items.Add(parameter.Value);
                        }
                        valueCell = choiceCell;
                    }
                    var row = new DataGridViewRow { Tag = parameter };
                    row.Cells.AddRange(new DataGridViewTextBoxCell { Value = parameter.ParameterID.ToString() },
                        new DataGridViewTextBoxCell { Value = parameter.Name }, valueCell,
                        new DataGridViewTextBoxCell { Value = parameter.Unit },
                        new DataGridViewCheckBoxCell { Value = StartUpDrive.IsInStartUpList(parameter.ParameterID) });
                    // The value is set after the choices are in place, so a choice cell already
                    // contains it.
                    valueCell.Value = parameter.Value;
                    // Rows.Add returns an index; ReadOnly is set on the row the grid holds at that
                    // index.
                    row = ParameterGrid.Rows[ParameterGrid.Rows.Add(row)];
                    // Only the value cell follows the parameter; the start-up column is read-only
                    // throughout and changed by clicks instead.
                    row.Cells[ValueColumn].ReadOnly = !parameter.IsWritable;
                }
            }
            _filling = false;
        }

        /// <summary>
        /// Puts the drive's current values and marks back into the rows (an edit can change other
        /// parameters, and a refused one leaves the old value).
        /// </summary>
        private void RefreshParameterRows()
        {
            _filling = true;
            foreach (DataGridViewRow row in ParameterGrid.Rows)
            {
                var parameter = (IParameter)row.Tag;
                // The value may have been set outside the choices, for example by an edit of
                // another parameter, so it is added first.
                if (row.Cells[ValueColumn] is DataGridViewComboBoxCell choiceCell && !choiceCell.Items.Contains(parameter.Value))
                {
                    choiceCell.Items.Add(parameter.Value);
                }
                row.Cells[ValueColumn].Value = parameter.Value;
                // A changed value can put a parameter into the start-up list or take it out, so
                // the mark is recomputed too.
                row.Cells[StartUpColumn].Value = StartUpDrive.IsInStartUpList(parameter.ParameterID);
            }
            _filling = false;
        }

        private void ParameterGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Ignores the page's own writes, the header row and every column but Value.
            if (_filling || e.RowIndex < 0 || e.ColumnIndex != ValueColumn)
            {
                return;
            }
            DataGridViewRow row = ParameterGrid.Rows[e.RowIndex];
            // A non-string cell value becomes "", which a numeric parameter refuses as Empty.
            ApplyValue((IParameter)row.Tag, row.Cells[ValueColumn].Value as string ?? "");
            BeginInvokeIfShown(RefreshParameterRows);
        }

        /// <summary>
        /// A click on the start-up mark adds the parameter to the start-up list or removes it.
        /// </summary>
        internal void ToggleStartUpMark(int rowIndex)
        {
            var parameter = (IParameter)ParameterGrid.Rows[rowIndex].Tag;
            // For these parameters a click changes nothing and the mark stays as IsInStartUpList
            // gives it.
            if (!parameter.IsSupportedByStartUpList)
            {
                return;
            }
            // Removing also resets the value; a parameter that is not writable keeps its changed
            // value and so stays marked.
            if (StartUpDrive.IsInStartUpList(parameter.ParameterID))
            {
                StartUpDrive.RemoveFromStartUpList(parameter.ParameterID);
            }
            else
            {
                StartUpDrive.AddToStartUpList(parameter.ParameterID);
            }
            // No edit is in progress after a click, so the rows are refreshed at once.
            RefreshParameterRows();
        }

        /// <summary>
        /// The grid does not take new cell values while it ends an edit, so a shown grid is
        /// refreshed after the event.
        /// </summary>
        private void BeginInvokeIfShown(Action action)
        {
            // BeginInvoke needs a window handle; before one exists the action runs straight away.
            if (ParameterGrid.IsHandleCreated)
            {
                ParameterGrid.BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Choice lists take the value as soon as it is picked.
        /// </summary>
        private void ParameterGrid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Without this, a choice would only be committed when the cell is left, and
            // CellValueChanged would come late.
            if (ParameterGrid.IsCurrentCellDirty && ParameterGrid.CurrentCell is DataGridViewComboBoxCell)
            {
                ParameterGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Each bit's texts of the status words for the profile chosen by name.
        /// </summary>
        private void FillStatusGrid()
        {
            StatusGrid.Rows.Clear();
            if (_statusModel == null)
            {
                return;
            }
            // The combo box holds exactly the ProfileNames values, so the chosen name always maps
            // back to a profile key.
            ControlWordProfile profile = StatusPluginModel.ProfileNames.First(p => p.Value == (string)ProfileComboBox.SelectedItem).Key;
            foreach (StatusPluginModel.ParameterInfo info in _statusModel.Parameters)
            {
                if (info.IsProfileDependent)
                {
                    // This changes the model itself, not only what the grid shows.
                    info.ActiveProfile = profile;
                }
                if (!info.Bits.TryGetValue(profile, out List<StatusPluginModel.ParameterInfo.BitInfo> bits))
                {
                    StatusGrid.Rows.Add(info.ParameterID.ToString() + " " + info.Name, "", "(no bit texts for this profile)", "");
                    continue;
                }
                // The bit number is the position in the list, written with two digits: position 3
                // shows as "03".
                for (int bit = 0; bit < bits.Count; bit++)
                {
                    StatusGrid.Rows.Add(info.ParameterID.ToString() + " " + info.Name, bit.ToString("D2"),
                        bits[bit].LowValueText, bits[bit].HighValueText);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Both drives are disposed and then released, so later calls see no drive.
                DisposeDrives();
                _bothDrives = null;
            }
            base.Dispose(disposing);
        }

        private void DisposeDrives()
        {
            // The ?. guards only a missing pair; each drive of an existing pair is disposed.
            _bothDrives?.GetOnlineDrive().Dispose();
            _bothDrives?.GetStartupListDrive().Dispose();
        }

        private void InitializeControls()
        {
            SuspendLayout();

            var topPanel = new Panel { Dock = DockStyle.Top, Height = 56 };
            DriveLabel.SetBounds(8, 8, 400, 20);
            DriveLabel.Text = "No drive";
            ChangeDriveButton.SetBounds(416, 4, 120, 24);
            ChangeDriveButton.Text = "Change drive...";
            ChangeDriveButton.Enabled = false;
            // The button is enabled only by a successful CreateDrives, so StartUpDrive is set
            // whenever it can be clicked.
            ChangeDriveButton.Click += (s, e) => ShowNewDriveDialog(StartUpDrive.DriveDescriptor);
            MessageLabel.SetBounds(8, 32, 700, 20);
            MessageLabel.ForeColor = Color.Red;
            topPanel.Controls.AddRange(new Control[] { DriveLabel, ChangeDriveButton, MessageLabel });

            var tabs = new TabControl { Dock = DockStyle.Fill };
            var parameterPage = new TabPage("Parameters");
            var statusPage = new TabPage("Status words");
            tabs.TabPages.Add(parameterPage);
            tabs.TabPages.Add(statusPage);

            GroupTree.Dock = DockStyle.Left;
            GroupTree.Width = 220;
            GroupTree.HideSelection = false;
            // Every selection change rebuilds the grid for the newly selected group.
            GroupTree.AfterSelect += (s, e) => FillParameterGrid();

            ParameterGrid.Dock = DockStyle.Fill;
            ParameterGrid.AllowUserToAddRows = false;
            ParameterGrid.AllowUserToDeleteRows = false;
            ParameterGrid.RowHeadersVisible = false;
            ParameterGrid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            ParameterGrid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "No.", ReadOnly = true, Width = 60 });
            ParameterGrid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Name", ReadOnly = true, Width = 220 });
            ParameterGrid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Value", Width = 180 });
            ParameterGrid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Unit", ReadOnly = true, Width = 60 });
            // Being read-only, this column is never edited; CellClick toggles the mark instead.
            ParameterGrid.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = "Start-up list", ReadOnly = true, Width = 90 });
            ParameterGrid.CellValueChanged += ParameterGrid_CellValueChanged;
            ParameterGrid.CurrentCellDirtyStateChanged += ParameterGrid_CurrentCellDirtyStateChanged;
            ParameterGrid.CellClick += (s, e) =>
            {
                if (e.RowIndex >= 0 && e.ColumnIndex == StartUpColumn)
                {
                    ToggleStartUpMark(e.RowIndex);
                }
            };
            // Errors such as a value missing from a choice list are not thrown out of the grid.
            ParameterGrid.DataError += (s, e) => e.ThrowException = false;
            parameterPage.Controls.Add(ParameterGrid);
            // WinForms docks controls in reverse order of addition, so the tree takes its left
            // strip first and the grid fills the rest.
            parameterPage.Controls.Add(GroupTree);

            ProfileComboBox.Dock = DockStyle.Top;
            ProfileComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            ProfileComboBox.Items.AddRange(StatusPluginModel.ProfileNames.Values.ToArray());
            // The first profile is chosen before the handler is attached, so constructing the page
            // does not fill the status grid.
            ProfileComboBox.SelectedIndex = 0;
            ProfileComboBox.SelectedIndexChanged += (s, e) => FillStatusGrid();

            StatusGrid.Dock = DockStyle.Fill;
            StatusGrid.ReadOnly = true;
            StatusGrid.AllowUserToAddRows = false;
            StatusGrid.RowHeadersVisible = false;
            StatusGrid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Status word", Width = 220 });
            StatusGrid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Bit", Width = 40 });
            StatusGrid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "0", Width = 200 });
            StatusGrid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "1", Width = 200 });
            statusPage.Controls.Add(StatusGrid);
            // As with the parameter page, the combo box is added last so it takes the top edge
            // before the grid fills.
            statusPage.Controls.Add(ProfileComboBox);

            Controls.Add(tabs);
            // The panel is added after the tabs so it docks to the top first and the tabs fill
            // what remains.
            Controls.Add(topPanel);
            Size = new Size(800, 500);
            // Layout is resumed without forcing an immediate layout pass.
            ResumeLayout(false);
        }
    }
}
