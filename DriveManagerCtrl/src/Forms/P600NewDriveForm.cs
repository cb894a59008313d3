/*
 * Modal dialog where the user picks a software version, power size, voltage and options for a
 * fixed drive series and name, and turns that choice into a DriveDescriptor. The choices cascade
 * through change handlers. The version list is filled once at construction, and its handler
 * refills power sizes and options. The power-size handler refills voltages, and each list keeps
 * its previous selection when the new list still offers it. LoadSettings applies a descriptor
 * given to SetDriveDescriptor back onto the controls in the same order. OK builds a descriptor
 * from the series and the selected texts, saves it as a recent drive and closes with
 * DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DriveManagerCtrl.Source;

namespace DriveManagerCtrl.Forms
{
    /// <summary>
    /// The interface's ShowDialog is implemented explicitly at the end of the class and forwards to
    /// the Form's own modal ShowDialog.
    /// </summary>
    class P600NewDriveForm : Form, Interfaces.NewDriveFormInterface
    {
        /// <summary>
        /// Stays null until OK is clicked or SetDriveDescriptor is called, so after Cancel
        /// GetDriveDescriptor returns whatever was set before.
        /// </summary>
        DriveDescriptor _driveDescriptor;
        private class OptionList
        {
            public string OptionA { get; set; }
            public string OptionB { get; set; }
            public string OptionC0 { get; set; }
            public string OptionC1 { get; set; }
        }

        /// <summary>
        /// Set once by the constructor; the series is the key passed to every P600DriveManager
        /// query in this form.
        /// </summary>
        readonly string _driveSeries;
        readonly string _driveName;

        public P600NewDriveForm(string driveSeries, string driveName)
        {
            // Both values are stored before InitializeDriveDialog runs, because that step queries
            // the drive lists by series and shows the name.
            _driveSeries = driveSeries;
            _driveName = driveName;

            InitializeComponent();

            // Button.OnClick sets the form's DialogResult before raising Click, so OkButton_Click
            // still runs in full before the modal loop closes the dialog.
            okButton.DialogResult = DialogResult.OK;

            // Runs after InitializeComponent because it fills controls that only exist from then
            // on.
            InitializeDriveDialog();
        }

        public DriveDescriptor GetDriveDescriptor()
        {
            return _driveDescriptor;
        }

        public void SetDriveDescriptor(DriveDescriptor driveDescriptor)
        {
            _driveDescriptor = driveDescriptor;
        }

        void SetControlsSelection(string softwareVersion, string pudFile, string powerSize, string voltage,
                                  string optionA, string optionB, string optionC0, string optionC1)
        {
            // Setting Text on a drop-down list selects the matching item and raises its change
            // handler, which refills the power size and option lists. The version must therefore
            // be set before power size, voltage and options, or they would be overwritten.
            softwareVersionComboBox.Text = softwareVersion;
            powerSizeComboBox.Text = powerSize;
            powerSizeComboBox.SelectedIndexChanged += PowerSizeComboBox_SelectedIndexChanged;
            // Called directly so the voltage list matches the power size just set before the
            // voltage text is applied.
            PowerSizeComboBox_SelectedIndexChanged(powerSizeComboBox, EventArgs.Empty);
            voltageComboBox.Text = voltage;
            optionBcomboBox.Text = optionB;
            optionC0comboBox.Text = optionC0;
            optionC1comboBox.Text = optionC1;
        }

        /// <summary>
        /// Call after SetDriveDescriptor; the lists are already filled by the constructor, so the
        /// stored texts can match existing items.
        /// </summary>
        public void LoadSettings()
        {
            // Without a stored descriptor the defaults chosen at construction remain.
            if (_driveDescriptor != null)
                SetControlsSelection(_driveDescriptor.SoftwareVersion, _driveDescriptor.PudFile, _driveDescriptor.PowerSize,
                    _driveDescriptor.Voltage, _driveDescriptor.OptionA, _driveDescriptor.OptionB, _driveDescriptor.OptionC0,
                    _driveDescriptor.OptionC1);
        }

        void InitializeDriveDialog()
        {
            InitTextBoxes();
            InitComboBoxes();
            // OK is also the form's AcceptButton, so with focus there, pressing Enter accepts the
            // defaults that were just selected.
            okButton.Select();
        }

        void InitTextBoxes()
        {
            // Name and series are fixed by the caller and shown read-only.
            driveNameTextBox.Text = _driveName;
            driveNameTextBox.ReadOnly = true;

            driveSeriesTextBox.Text = _driveSeries;
            driveSeriesTextBox.ReadOnly = true;

            // Option A is filled from P600DriveManager.EtherCATOptionName rather than by the user,
            // so its box is read-only too.
            optionAtextBox.ReadOnly = true;
        }

        void InitComboBoxes()
        {
            // Only the version list is filled directly; power size, voltage and option lists
            // follow from the version change handler.
            InitSoftwareVersionComboBox();
        }

        void InitOptionsComboBoxes()
        {
            // Option A is always the EtherCAT option and cannot be edited.
            optionAtextBox.Text = P600DriveManager.EtherCATOptionName;

            optionBcomboBox.Items.Clear();
            optionC0comboBox.Items.Clear();
            optionC1comboBox.Items.Clear();

            // NoOption is always item 0, so index 0 means no option. It is skipped below to avoid
            // listing it twice.
            optionBcomboBox.Items.Add(DriveDescriptor.NoOption);
            optionC0comboBox.Items.Add(DriveDescriptor.NoOption);
            optionC1comboBox.Items.Add(DriveDescriptor.NoOption);

            foreach (var driveOption in P600DriveManager.GetOptions(_driveSeries, softwareVersionComboBox.Text, 2).Values)
            {
                if (driveOption.OptionName != DriveDescriptor.NoOption)
                {
                    optionBcomboBox.Items.Add(driveOption.OptionName);
                }
            }

            // Each list holds at least NoOption at this point, so these checks always pass and
            // every option list starts on no option.
            if (optionBcomboBox.Items.Count != 0)
                optionBcomboBox.SelectedIndex = 0;

            if (optionC0comboBox.Items.Count != 0)
                optionC0comboBox.SelectedIndex = 0;

            if (optionC1comboBox.Items.Count != 0)
                optionC1comboBox.SelectedIndex = 0;
        }


        /// <summary>
        /// OK is enabled only when option A has text; otherwise the red warning label is shown. The
        /// lists then lose their NoOptionValueInDrive entry and get NoOption at index 0, which is
        /// selected.
        /// </summary>
        void ConfigureOptionComboBoxes()
        {
            if (optionAtextBox.Text.Length == 0)
            {
                okButton.Enabled = false;
                driveNotSupportedLabel.Visible = true;
            }
            else
            {
                okButton.Enabled = true;
                driveNotSupportedLabel.Visible = false;
            }

            // Remove drops only the first matching entry, so one NoOptionValueInDrive is removed
            // per list.
            if (optionBcomboBox.Items.Contains(DriveDescriptor.NoOptionValueInDrive))
                optionBcomboBox.Items.Remove(DriveDescriptor.NoOptionValueInDrive);
            if (optionC0comboBox.Items.Contains(DriveDescriptor.NoOptionValueInDrive))
                optionC0comboBox.Items.Remove(DriveDescriptor.NoOptionValueInDrive);
            if (optionC1comboBox.Items.Contains(DriveDescriptor.NoOptionValueInDrive))
                optionC1comboBox.Items.Remove(DriveDescriptor.NoOptionValueInDrive);

            // Inserting at 0 keeps the rule used elsewhere that index 0 stands for no option.
            optionBcomboBox.Items.Insert(0, DriveDescriptor.NoOption);
            optionC0comboBox.Items.Insert(0, DriveDescriptor.NoOption);
            optionC1comboBox.Items.Insert(0, DriveDescriptor.NoOption);

            optionBcomboBox.SelectedIndex = 0;
            optionC0comboBox.SelectedIndex = 0;
            optionC1comboBox.SelectedIndex = 0;
        }

        void InitSoftwareVersionComboBox()
        {
            softwareVersionComboBox.Items.Clear();

            // Duplicates are skipped, and after reversing, the last version from
            // GetSoftwareVersions becomes index 0 and the default.
            foreach (var version in P600DriveManager.GetSoftwareVersions(_driveSeries).Reverse())
            {
                // Items.Contains compares with Equals. For example, versions v1, v2, v2, v3
                // reverse to v3, v2, v2, v1 and become the items v3, v2, v1, with v3 as the
                // default.
                if (!softwareVersionComboBox.Items.Contains(version))
                {
                    softwareVersionComboBox.Items.Add(version);
                }
            }

            // Items were just cleared, so setting index 0 counts as a change. It runs the version
            // handler, which fills power sizes, voltages and options.
            if (softwareVersionComboBox.Items.Count != 0)
                softwareVersionComboBox.SelectedIndex = 0;

            // Options are also filled here so option A and the option lists are set even when no
            // version exists and the handler never ran.
            InitOptionsComboBoxes();
        }

        void InitPowerSizeComboBox()
        {
            // Keeps the previous choice if the new list still has it, otherwise selects the first
            // item. An empty list leaves nothing selected.
            string sel = powerSizeComboBox.Text;
            // Example: previous text S2 and a new list S1, S2, S3 gives selectIdx 1; previous S4
            // gives -1 and index 0 is chosen. If a size appears twice, the last match wins.
            int selectIdx = -1;

            powerSizeComboBox.Items.Clear();

            foreach (var size in P600DriveManager.GetPowerSizes(_driveSeries, softwareVersionComboBox.Text))
            {
                int idx = powerSizeComboBox.Items.Add(size);
                if (size == sel)
                    selectIdx = idx;
            }

            // Clear left SelectedIndex at -1, so either assignment raises SelectedIndexChanged and
            // voltages are refilled even when the same size is kept.
            if (selectIdx != -1)
            {
                powerSizeComboBox.SelectedIndex = selectIdx;
            }
            else if (powerSizeComboBox.Items.Count != 0)
            {
                powerSizeComboBox.SelectedIndex = 0;
            }
        }

        void InitVoltageComboBox()
        {
            // Same rule as power size: keep the previous voltage if it is still offered, else take
            // the first.
            string sel = voltageComboBox.Text;
            int selectIdx = -1;

            voltageComboBox.Items.Clear();

            // The voltage texts depend on both the version and the power size, so those two must
            // already be selected.
            foreach (var voltage in P600DriveManager.GetDisplayVoltagePhaseTexts(_driveSeries, softwareVersionComboBox.Text, powerSizeComboBox.Text))
            {
                int idx = voltageComboBox.Items.Add(voltage);
                if (voltage == sel)
                    selectIdx = idx;
            }

            if (selectIdx != -1)
            {
                // The voltage list has no change handler, so the cascade ends here.
                voltageComboBox.SelectedIndex = selectIdx;
            }
            else if (voltageComboBox.Items.Count != 0)
            {
                voltageComboBox.SelectedIndex = 0;
            }
        }

        void OkButton_Click(object sender, EventArgs e)
        {
            // The drive info string is built from the series plus the version, power size and
            // voltage texts, so those three must be selected first.
            string driveInfoString =
                P600DriveManager.GetDriveInfoString(_driveSeries, softwareVersionComboBox.Text, powerSizeComboBox.Text, voltageComboBox.Text);

            _driveDescriptor = new DriveDescriptor(_driveSeries, softwareVersionComboBox.Text, driveInfoString,
                                            optionAtextBox.Text, optionBcomboBox.Text);

            // Stored among recently created drives before closing. Because okButton carries
            // DialogResult.OK, ShowDialog returns OK.
            RecentlyCreatedDriveManager.Save(_driveDescriptor);
            Close();
        }

        /// <summary>
        /// Setting SelectedIndex to its current value raises no change event, so dependent lists
        /// are refilled only when the version index actually moves.
        /// </summary>
        void ResetButton_Click(object sender, EventArgs e)
        {
            // The version is reset first, so the following indexes apply to lists refilled for
            // that version. Every list must hold at least one item, since index 0 is out of range
            // on an empty list.
            softwareVersionComboBox.SelectedIndex = 0;
            // Setting the power size can refill the voltage list before the voltage index is set
            // on the next line.
            powerSizeComboBox.SelectedIndex = 0;
            voltageComboBox.SelectedIndex = 0;
            optionBcomboBox.SelectedIndex = 0;
            optionC0comboBox.SelectedIndex = 0;
            optionC1comboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// cancelButton carries DialogResult.Cancel and is the form's CancelButton, so Esc or a
        /// click ends ShowDialog with Cancel and leaves _driveDescriptor unchanged.
        /// </summary>
        void CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Runs on a user change, on each power-size selection made by InitPowerSizeComboBox, and
        /// when SetControlsSelection calls it directly.
        /// </summary>
        void PowerSizeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitVoltageComboBox();
        }

        void SoftwareVersionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Power sizes are refilled first, which in turn refreshes voltages; options depend
            // only on the version.
            InitPowerSizeComboBox();
            InitOptionsComboBoxes();
        }

        /// <summary>
        /// InitializeComponent never assigns components, so it stays null and Dispose only calls
        /// the base.
        /// </summary>
        System.ComponentModel.IContainer components;
        System.Windows.Forms.Label driveSeries;
        System.Windows.Forms.Button resetButton;
        System.Windows.Forms.Button okButton;
        System.Windows.Forms.Button cancelButton;
        System.Windows.Forms.GroupBox Options;
        System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        System.Windows.Forms.Panel panel1;
        System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        System.Windows.Forms.GroupBox DriveNameGroupBox;
        System.Windows.Forms.TextBox driveNameTextBox;
        System.Windows.Forms.Label driveNameLabel;
        System.Windows.Forms.GroupBox groupBox1;
        System.Windows.Forms.TextBox driveSeriesTextBox;
        System.Windows.Forms.ComboBox powerSizeComboBox;
        System.Windows.Forms.Label powerSizeLabel;
        System.Windows.Forms.GroupBox softwareVersionGroupBox;
        System.Windows.Forms.ComboBox softwareVersionComboBox;
        System.Windows.Forms.ComboBox voltageComboBox;
        System.Windows.Forms.Label softwareVersionLabel;
        System.Windows.Forms.Label voltagelabel;
        System.Windows.Forms.Label driveNotSupportedLabel;
        System.Windows.Forms.TextBox optionAtextBox;
        System.Windows.Forms.ComboBox optionBcomboBox;
        System.Windows.Forms.ComboBox optionC0comboBox;
        System.Windows.Forms.Label optionALabel;
        System.Windows.Forms.Label optionBlabel;
        System.Windows.Forms.Label optionCLabel;
        System.Windows.Forms.ComboBox optionC1comboBox;
        System.Windows.Forms.Label optionC1Label;

        /// <summary>
        /// Dispose of the resources (other than memory) used by this form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls for P600NewDriveForm.
        /// </summary>
        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(P600NewDriveForm));
            this.driveSeries = new System.Windows.Forms.Label();
            this.resetButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.Options = new System.Windows.Forms.GroupBox();
            this.driveNotSupportedLabel = new System.Windows.Forms.Label();
            this.optionAtextBox = new System.Windows.Forms.TextBox();
            this.optionBcomboBox = new System.Windows.Forms.ComboBox();
            this.optionC0comboBox = new System.Windows.Forms.ComboBox();
            this.optionC1comboBox = new System.Windows.Forms.ComboBox();
            this.optionALabel = new System.Windows.Forms.Label();
            this.optionBlabel = new System.Windows.Forms.Label();
            this.optionC1Label = new System.Windows.Forms.Label();
            this.optionCLabel = new System.Windows.Forms.Label();
            this.DriveNameGroupBox = new System.Windows.Forms.GroupBox();
            this.driveNameTextBox = new System.Windows.Forms.TextBox();
            this.driveNameLabel = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.driveSeriesTextBox = new System.Windows.Forms.TextBox();
            this.powerSizeComboBox = new System.Windows.Forms.ComboBox();
            this.powerSizeLabel = new System.Windows.Forms.Label();
            this.softwareVersionGroupBox = new System.Windows.Forms.GroupBox();
            this.softwareVersionComboBox = new System.Windows.Forms.ComboBox();
            this.voltageComboBox = new System.Windows.Forms.ComboBox();
            this.softwareVersionLabel = new System.Windows.Forms.Label();
            this.voltagelabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.Options.SuspendLayout();
            this.DriveNameGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.softwareVersionGroupBox.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // driveSeries
            // 
            this.driveSeries.AutoSize = true;
            this.driveSeries.Location = new System.Drawing.Point(86, 25);
            this.driveSeries.Name = "driveSeries";
            this.driveSeries.Size = new System.Drawing.Size(39, 13);
            this.driveSeries.TabIndex = 19;
            this.driveSeries.Text = "Series:";
            // 
            // resetButton
            // 
            this.resetButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.resetButton.Location = new System.Drawing.Point(63, 19);
            this.resetButton.Name = "resetButton";
            this.resetButton.Size = new System.Drawing.Size(115, 23);
            this.resetButton.TabIndex = 20;
            this.resetButton.Text = "Reset Fields";
            this.resetButton.UseVisualStyleBackColor = true;
            this.resetButton.Click += new System.EventHandler(this.ResetButton_Click);
            // 
            // okButton
            // 
            this.okButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.okButton.Location = new System.Drawing.Point(305, 19);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(115, 23);
            this.okButton.TabIndex = 21;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(548, 19);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(115, 23);
            this.cancelButton.TabIndex = 22;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // Options
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.Options, 2);
            this.Options.Controls.Add(this.driveNotSupportedLabel);
            this.Options.Controls.Add(this.optionAtextBox);
            this.Options.Controls.Add(this.optionBcomboBox);
            this.Options.Controls.Add(this.optionC0comboBox);
            this.Options.Controls.Add(this.optionC1comboBox);
            this.Options.Controls.Add(this.optionALabel);
            this.Options.Controls.Add(this.optionBlabel);
            this.Options.Controls.Add(this.optionC1Label);
            this.Options.Controls.Add(this.optionCLabel);
            this.Options.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Options.Location = new System.Drawing.Point(8, 226);
            this.Options.Name = "Options";
            this.Options.Size = new System.Drawing.Size(727, 146);
            this.Options.TabIndex = 23;
            this.Options.TabStop = false;
            this.Options.Text = "Options";
            // 
            // driveNotSupportedLabel
            // 
            this.driveNotSupportedLabel.AutoSize = true;
            this.driveNotSupportedLabel.ForeColor = System.Drawing.Color.IndianRed;
            this.driveNotSupportedLabel.Location = new System.Drawing.Point(312, 20);
            this.driveNotSupportedLabel.Name = "driveNotSupportedLabel";
            this.driveNotSupportedLabel.Size = new System.Drawing.Size(289, 13);
            this.driveNotSupportedLabel.TabIndex = 21;
            this.driveNotSupportedLabel.Text = "Drive cannot be created if EtherCAT option is not supported";
            this.driveNotSupportedLabel.Visible = false;
            // 
            // optionAtextBox
            // 
            this.optionAtextBox.Location = new System.Drawing.Point(132, 17);
            this.optionAtextBox.Name = "optionAtextBox";
            this.optionAtextBox.Size = new System.Drawing.Size(153, 20);
            this.optionAtextBox.TabIndex = 20;
            // 
            // optionBcomboBox
            // 
            this.optionBcomboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.optionBcomboBox.FormattingEnabled = true;
            this.optionBcomboBox.Location = new System.Drawing.Point(132, 44);
            this.optionBcomboBox.Name = "optionBcomboBox";
            this.optionBcomboBox.Size = new System.Drawing.Size(153, 21);
            this.optionBcomboBox.TabIndex = 8;
            // 
            // optionC0comboBox
            // 
            this.optionC0comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.optionC0comboBox.FormattingEnabled = true;
            this.optionC0comboBox.Location = new System.Drawing.Point(132, 71);
            this.optionC0comboBox.Name = "optionC0comboBox";
            this.optionC0comboBox.Size = new System.Drawing.Size(153, 21);
            this.optionC0comboBox.TabIndex = 9;
            // 
            // optionC1comboBox
            // 
            this.optionC1comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.optionC1comboBox.FormattingEnabled = true;
            this.optionC1comboBox.Location = new System.Drawing.Point(132, 98);
            this.optionC1comboBox.Name = "optionC1comboBox";
            this.optionC1comboBox.Size = new System.Drawing.Size(153, 21);
            this.optionC1comboBox.TabIndex = 10;
            // 
            // optionALabel
            // 
            this.optionALabel.AutoSize = true;
            this.optionALabel.Location = new System.Drawing.Point(76, 20);
            this.optionALabel.Name = "optionALabel";
            this.optionALabel.Size = new System.Drawing.Size(51, 13);
            this.optionALabel.TabIndex = 14;
            this.optionALabel.Text = "Option A:";
            // 
            // optionBlabel
            // 
            this.optionBlabel.AutoSize = true;
            this.optionBlabel.Location = new System.Drawing.Point(76, 44);
            this.optionBlabel.Name = "optionBlabel";
            this.optionBlabel.Size = new System.Drawing.Size(51, 13);
            this.optionBlabel.TabIndex = 15;
            this.optionBlabel.Text = "Option B:";
            // 
            // optionC1Label
            // 
            this.optionC1Label.AutoSize = true;
            this.optionC1Label.Location = new System.Drawing.Point(51, 98);
            this.optionC1Label.Name = "optionC1Label";
            this.optionC1Label.Size = new System.Drawing.Size(75, 13);
            this.optionC1Label.TabIndex = 17;
            this.optionC1Label.Text = "Option C1/E1:";
            // 
            // optionCLabel
            // 
            this.optionCLabel.AutoSize = true;
            this.optionCLabel.Location = new System.Drawing.Point(51, 71);
            this.optionCLabel.Name = "optionCLabel";
            this.optionCLabel.Size = new System.Drawing.Size(75, 13);
            this.optionCLabel.TabIndex = 16;
            this.optionCLabel.Text = "Option C0/E0:";
            // 
            // DriveNameGroupBox
            // 
            this.DriveNameGroupBox.Controls.Add(this.driveNameTextBox);
            this.DriveNameGroupBox.Controls.Add(this.driveNameLabel);
            this.DriveNameGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DriveNameGroupBox.Location = new System.Drawing.Point(8, 8);
            this.DriveNameGroupBox.Name = "DriveNameGroupBox";
            this.DriveNameGroupBox.Size = new System.Drawing.Size(360, 103);
            this.DriveNameGroupBox.TabIndex = 24;
            this.DriveNameGroupBox.TabStop = false;
            this.DriveNameGroupBox.Text = "Name";
            // 
            // driveNameTextBox
            // 
            this.driveNameTextBox.Location = new System.Drawing.Point(79, 22);
            this.driveNameTextBox.Name = "driveNameTextBox";
            this.driveNameTextBox.Size = new System.Drawing.Size(206, 20);
            this.driveNameTextBox.TabIndex = 2;
            // 
            // driveNameLabel
            // 
            this.driveNameLabel.AutoSize = true;
            this.driveNameLabel.Location = new System.Drawing.Point(9, 25);
            this.driveNameLabel.Name = "driveNameLabel";
            this.driveNameLabel.Size = new System.Drawing.Size(66, 13);
            this.driveNameLabel.TabIndex = 3;
            this.driveNameLabel.Text = "Drive Name:";
            // 
            // groupBox1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.groupBox1, 2);
            this.groupBox1.Controls.Add(this.driveSeriesTextBox);
            this.groupBox1.Controls.Add(this.powerSizeComboBox);
            this.groupBox1.Controls.Add(this.powerSizeLabel);
            this.groupBox1.Controls.Add(this.driveSeries);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(8, 117);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(727, 103);
            this.groupBox1.TabIndex = 25;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select Drive Type";
            // 
            // driveSeriesTextBox
            // 
            this.driveSeriesTextBox.Location = new System.Drawing.Point(132, 22);
            this.driveSeriesTextBox.Name = "driveSeriesTextBox";
            this.driveSeriesTextBox.Size = new System.Drawing.Size(153, 20);
            this.driveSeriesTextBox.TabIndex = 18;
            // 
            // powerSizeComboBox
            // 
            this.powerSizeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.powerSizeComboBox.FormattingEnabled = true;
            this.powerSizeComboBox.Location = new System.Drawing.Point(423, 19);
            this.powerSizeComboBox.Name = "powerSizeComboBox";
            this.powerSizeComboBox.Size = new System.Drawing.Size(178, 21);
            this.powerSizeComboBox.TabIndex = 6;
            this.powerSizeComboBox.SelectedIndexChanged += new System.EventHandler(this.PowerSizeComboBox_SelectedIndexChanged);
            // 
            // powerSizeLabel
            // 
            this.powerSizeLabel.AutoSize = true;
            this.powerSizeLabel.Location = new System.Drawing.Point(354, 22);
            this.powerSizeLabel.Name = "powerSizeLabel";
            this.powerSizeLabel.Size = new System.Drawing.Size(63, 13);
            this.powerSizeLabel.TabIndex = 13;
            this.powerSizeLabel.Text = "Power Size:";
            // 
            // softwareVersionGroupBox
            // 
            this.softwareVersionGroupBox.Controls.Add(this.softwareVersionComboBox);
            this.softwareVersionGroupBox.Controls.Add(this.voltageComboBox);
            this.softwareVersionGroupBox.Controls.Add(this.softwareVersionLabel);
            this.softwareVersionGroupBox.Controls.Add(this.voltagelabel);
            this.softwareVersionGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.softwareVersionGroupBox.Location = new System.Drawing.Point(374, 8);
            this.softwareVersionGroupBox.Name = "softwareVersionGroupBox";
            this.softwareVersionGroupBox.Size = new System.Drawing.Size(361, 103);
            this.softwareVersionGroupBox.TabIndex = 26;
            this.softwareVersionGroupBox.TabStop = false;
            // 
            // softwareVersionComboBox
            // 
            this.softwareVersionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.softwareVersionComboBox.FormattingEnabled = true;
            this.softwareVersionComboBox.Location = new System.Drawing.Point(111, 19);
            this.softwareVersionComboBox.Name = "softwareVersionComboBox";
            this.softwareVersionComboBox.Size = new System.Drawing.Size(178, 21);
            this.softwareVersionComboBox.TabIndex = 4;
            this.softwareVersionComboBox.SelectedIndexChanged += new System.EventHandler(this.SoftwareVersionComboBox_SelectedIndexChanged);
            // 
            // voltageComboBox
            // 
            this.voltageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.voltageComboBox.FormattingEnabled = true;
            this.voltageComboBox.Location = new System.Drawing.Point(111, 46);
            this.voltageComboBox.Name = "voltageComboBox";
            this.voltageComboBox.Size = new System.Drawing.Size(178, 21);
            this.voltageComboBox.TabIndex = 5;
            // 
            // softwareVersionLabel
            // 
            this.softwareVersionLabel.AutoSize = true;
            this.softwareVersionLabel.Location = new System.Drawing.Point(15, 19);
            this.softwareVersionLabel.Name = "softwareVersionLabel";
            this.softwareVersionLabel.Size = new System.Drawing.Size(90, 13);
            this.softwareVersionLabel.TabIndex = 11;
            this.softwareVersionLabel.Text = "Software Version:";
            // 
            // voltagelabel
            // 
            this.voltagelabel.AutoSize = true;
            this.voltagelabel.Location = new System.Drawing.Point(59, 49);
            this.voltagelabel.Name = "voltagelabel";
            this.voltagelabel.Size = new System.Drawing.Size(46, 13);
            this.voltagelabel.TabIndex = 12;
            this.voltagelabel.Text = "Voltage:";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.DriveNameGroupBox, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.Options, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.softwareVersionGroupBox, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(5);
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(743, 447);
            this.tableLayoutPanel1.TabIndex = 28;
            // 
            // panel1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.panel1, 2);
            this.panel1.Controls.Add(this.tableLayoutPanel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(8, 378);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(727, 61);
            this.panel1.TabIndex = 28;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.Controls.Add(this.resetButton, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.okButton, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.cancelButton, 2, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(727, 61);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // P600NewDriveForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(743, 447);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "P600NewDriveForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "New Drive";
            this.Options.ResumeLayout(false);
            this.Options.PerformLayout();
            this.DriveNameGroupBox.ResumeLayout(false);
            this.DriveNameGroupBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.softwareVersionGroupBox.ResumeLayout(false);
            this.softwareVersionGroupBox.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Explicit interface member that forwards to Form.ShowDialog for callers holding the
        /// interface.
        /// </summary>
        DialogResult Interfaces.NewDriveFormInterface.ShowDialog()
        {
            // Shown with no owner window; the result is OK or Cancel, as set by the two buttons'
            // DialogResult.
            return base.ShowDialog();
        }
    }
}
