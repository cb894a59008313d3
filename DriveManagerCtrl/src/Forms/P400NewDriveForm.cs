/*
 * A modal dialog that builds a DriveDescriptor for a new drive of one series from cascading
 * choices. Power sizes come from a PudFileManager; a power size change refills the voltage list,
 * and a power size or voltage change refills the PUD file list. Software versions come from the
 * series' records in P400DriveDatabase. Choosing one looks up its base drive and database version,
 * fetches the valid option combinations as text, parses them into OptionList entries and fills the
 * option boxes. When no combination has an EtherCAT Option A, OK is disabled and a warning is
 * shown; otherwise OK builds the descriptor, saves it with RecentlyCreatedDriveManager and closes.
 */
using DriveManagerCtrl.Interfaces;
using DriveManagerCtrl.Source;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DriveManagerCtrl.Forms
{
    /// <summary>
    /// The result is read through GetDriveDescriptor; a descriptor handed in through
    /// SetDriveDescriptor is restored into the controls by LoadSettings.
    /// </summary>
    internal class P400NewDriveForm : Form, NewDriveFormInterface
    {
        /// <summary>
        /// Holds either the descriptor given to SetDriveDescriptor for LoadSettings to restore, or
        /// the one built by OkButton_Click; it stays null if the dialog is cancelled and none was
        /// set.
        /// </summary>
        DriveDescriptor _driveDescriptor = null;
        /// <summary>
        /// Loaded by InitSoftwareVersionComboBox; InitOptionsComboBoxes iterates it, so it must be
        /// assigned before any software version is selected.
        /// </summary>
        SortedSet<DriveRecord> _driveDbRecords = null; 
        /// <summary>
        /// Parsed combinations for the selected software version, cleared and rebuilt on each
        /// version change and re-sorted in place by each Fill method.
        /// </summary>
        List<OptionList> _options = new List<OptionList>();
        string _driveSeries = null;
        string _driveName = null;
        /// <summary>
        /// This and _baseDrive come from the last record matching the chosen software version; with
        /// no match both keep their previous values, starting as empty strings.
        /// </summary>
        string _databaseVersion = "";
        string _baseDrive = "";
        /// <summary>
        /// Created in the constructor before any list is filled, since the power size, voltage and
        /// PUD lists all query it.
        /// </summary>
        PudFileManager _pudFileManager = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox pudSelectionComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox driveNameTextBox;
        private System.Windows.Forms.Label driveNameLabel;
        private System.Windows.Forms.ComboBox softwareVersionComboBox;
        private System.Windows.Forms.ComboBox voltageComboBox;
        private System.Windows.Forms.ComboBox powerSizeComboBox;
        private System.Windows.Forms.ComboBox optionBcomboBox;
        private System.Windows.Forms.ComboBox optionC0comboBox;
        private System.Windows.Forms.ComboBox optionC1comboBox;
        private System.Windows.Forms.Label softwareVersionLabel;
        private System.Windows.Forms.Label voltagelabel;
        private System.Windows.Forms.Label powerSizeLabel;
        private System.Windows.Forms.Label optionALabel;
        private System.Windows.Forms.Label optionBlabel;
        private System.Windows.Forms.Label optionCLabel;
        private System.Windows.Forms.Label optionC1Label;
        private System.Windows.Forms.TextBox driveSeriesTextBox;
        private System.Windows.Forms.Label driveSeries;
        private System.Windows.Forms.Button resetButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.GroupBox Options;
        private System.Windows.Forms.GroupBox DriveNameGroupBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox softwareVersionGroupBox;
        private System.Windows.Forms.TextBox optionAtextBox;
        private System.Windows.Forms.Label driveNotSupportedLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;

        /// <summary>
        /// The order is required: the PudFileManager and the controls must exist before
        /// InitializeDriveDialog fills the lists, and InitializeComponent wires the handlers that
        /// the first selections fire.
        /// </summary>
        public P400NewDriveForm(string driveSeries, String driveName)
        {
            this._driveSeries = driveSeries;
            this._driveName = driveName;
            _pudFileManager = new PudFileManager(_driveSeries);

            InitializeComponent();
            // With this set, clicking OK makes ShowDialog return OK.
            okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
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

        /// <summary>
        /// Restores saved choices in dependency order: the software version first, which rebuilds
        /// the option lists, then power size and voltage, whose changes rebuild the voltage and PUD
        /// lists, and only then the PUD file and options, so their names exist in the rebuilt
        /// lists.
        /// </summary>
        private void SetControlsSelection(string softwareVersion, string pudFile, string powerSize, string voltage,
        string optionA, string optionB, string optionC0, string optionC1)
        {
            softwareVersionComboBox.Text = softwareVersion;

            powerSizeComboBox.Text = powerSize;
            powerSizeComboBox.SelectedIndexChanged += new System.EventHandler(this.PowerSizeComboBox_SelectedIndexChanged);
            // Calling the handler directly rebuilds the voltage and PUD lists even when setting
            // Text left the index unchanged and so raised no event.
            PowerSizeComboBox_SelectedIndexChanged(powerSizeComboBox, EventArgs.Empty);

            voltageComboBox.Text = voltage;
            pudSelectionComboBox.Text = Path.GetFileName(pudFile);
            optionBcomboBox.Text = optionB;
            optionC0comboBox.Text = optionC0;
            optionC1comboBox.Text = optionC1;
        }
        
        /// <summary>
        /// Does nothing unless SetDriveDescriptor was called first.
        /// </summary>
        public void LoadSettings()
        {
            if (_driveDescriptor != null)
            {
                SetControlsSelection(_driveDescriptor.SoftwareVersion, _driveDescriptor.PudFile, _driveDescriptor.PowerSize,
                        _driveDescriptor.Voltage, _driveDescriptor.OptionA, _driveDescriptor.OptionB,
                      _driveDescriptor.OptionC0, _driveDescriptor.OptionC1);
            }
        }

        void InitializeDriveDialog()
        {
            InitTextBoxes();
            InitComboBoxes();
            this.okButton.Select();
        }

        void InitTextBoxes()
        {
            driveNameTextBox.Text = _driveName;
            driveNameTextBox.ReadOnly = true;

            driveSeriesTextBox.Text = _driveSeries;
            driveSeriesTextBox.ReadOnly = true;

            // Option A is display-only; FillOptionBComboBox writes it from the parsed
            // combinations.
            optionAtextBox.ReadOnly = true;
        }

        /// <summary>
        /// Voltages are looked up from the selected power size and PUD files from both, so each
        /// list is filled after the ones it reads. Selecting the first power size already fires its
        /// handler, so the voltage and PUD lists are built more than once here.
        /// </summary>
        void InitComboBoxes()
        {
            InitPowerSizeComboBox();
            InitVoltageComboBox();
            InitPudComboBox();
            // Filled last; selecting its first item fires
            // SoftwareVersionComboBox_SelectedIndexChanged, which builds the option lists.
            InitSoftwareVersionComboBox();
        }

        void InitOptionsComboBoxes()
        {
            optionAtextBox.Text = "";

            optionBcomboBox.Items.Clear();
            optionC0comboBox.Items.Clear();
            optionC1comboBox.Items.Clear();

            _options.Clear();

            foreach (var entry in _driveDbRecords)  //find the record that matches the Drive's Software Version
            {
                // There is no break, so when several records share the version, the last one in
                // the set's sort order supplies the values.
                if (entry.AocVersion == this.softwareVersionComboBox.Text)
                {
                    _databaseVersion = entry.DatabaseVersion;
                    _baseDrive = entry.BaseDrive;
                }
            }

            string optionCombinations = Drive.GetValidOptionCombinations(_baseDrive, _databaseVersion);

            ParseOptionCombinations(optionCombinations);

            FillOptionComboBoxes();
        }

        /// <summary>
        /// ConfigureOptionComboBoxes must run after the Fill methods because it reads the Option A
        /// text and edits the filled lists.
        /// </summary>
        void FillOptionComboBoxes()
        {
            FillOptionBComboBox();

            FillOptionC0ComboBox();

            FillOptionC1ComboBox();

            ConfigureOptionComboBoxes();
        }

        private void FillOptionC1ComboBox()
        {
            // Compare(y, x) sorts descending, and because string.Compare ranks null below any
            // string, entries without a C1 value go to the end.
            _options.Sort(delegate (OptionList x, OptionList y)
            {
                return string.Compare(y.OptionC1, x.OptionC1);
            });

            
            foreach (OptionList entry in _options)
            {
                // Values already listed are skipped, so each C1 value appears once.
                if (entry.OptionA != null && entry.OptionC1 != null && !optionC1comboBox.Items.Contains(entry.OptionC1))
                {
                    optionC1comboBox.Items.Add(entry.OptionC1);
                }
            }
        }

        /// <summary>
        /// Lists each distinct non-null C0 value in descending order, with the same sort-then-skip
        /// steps as the C1 list.
        /// </summary>
        private void FillOptionC0ComboBox()
        {
            _options.Sort(delegate (OptionList x, OptionList y)
            {
                return string.Compare(y.OptionC0, x.OptionC0);
            });

            foreach (OptionList entry in _options)
            {
                if (entry.OptionA != null && entry.OptionC0 != null && !optionC0comboBox.Items.Contains(entry.OptionC0))
                {
                    optionC0comboBox.Items.Add(entry.OptionC0);
                }
            }
        }

        /// <summary>
        /// Besides the B list, this writes Option A: every entry overwrites the text box, so the
        /// last entry in descending B order wins. With _options empty the box keeps the empty
        /// string from InitOptionsComboBoxes, which ConfigureOptionComboBoxes treats as
        /// unsupported.
        /// </summary>
        private void FillOptionBComboBox()
        {
            _options.Sort(delegate (OptionList x, OptionList y) { return string.Compare(y.OptionB, x.OptionB); }); 

            foreach (OptionList entry in _options)
            {
                if (entry.OptionA != null)
                {
                    optionAtextBox.Text = entry.OptionA;
                    optionAtextBox.ReadOnly = true;

                    if (entry.OptionB != null && !optionBcomboBox.Items.Contains(entry.OptionB))
                    {
                        optionBcomboBox.Items.Add(entry.OptionB);
                    }
                   
                }
            }
            
        }

        /// <summary>
        /// An empty Option A means no parsed combination had an EtherCAT Option A.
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

            // NoOptionValueInDrive is replaced by NoOption at the head of each list; the Fill
            // methods add each value once, so a single Remove clears it.
            if (optionBcomboBox.Items.Contains(DriveDescriptor.NoOptionValueInDrive))
            {
                optionBcomboBox.Items.Remove(DriveDescriptor.NoOptionValueInDrive);
            }

            if (optionC0comboBox.Items.Contains(DriveDescriptor.NoOptionValueInDrive))
            {
                optionC0comboBox.Items.Remove(DriveDescriptor.NoOptionValueInDrive);
            }

            if (optionC1comboBox.Items.Contains(DriveDescriptor.NoOptionValueInDrive))
            {
                optionC1comboBox.Items.Remove(DriveDescriptor.NoOptionValueInDrive);
            }

            optionBcomboBox.Items.Insert(0,DriveDescriptor.NoOption);
            optionC0comboBox.Items.Insert(0, DriveDescriptor.NoOption);
            optionC1comboBox.Items.Insert(0, DriveDescriptor.NoOption);

            // Each option box starts on NoOption, and ResetButton_Click relies on index 0 being
            // that entry.
            optionBcomboBox.SelectedIndex = 0;
            optionC0comboBox.SelectedIndex = 0;
            optionC1comboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Only fields at the OptionLocation indices are read; other positions and fields past
        /// index 7 are ignored. Option A is kept only if it contains "EtherCAT", and lines without
        /// it are dropped, so every entry in _options has OptionA. For example "a;EtherCAT
        /// X;c;B1;e;NONE;g;C9" gives A "EtherCAT X", B "B1", C0 null, C1 "C9". An empty input
        /// yields one empty line and no entries.
        /// </summary>
        void ParseOptionCombinations(String optionCombinations)
        {
            string[] lines = optionCombinations.Split('\n');

            foreach (String line in lines)
            {
                string[] fields = line.Split(';');
                OptionList optionListEntry = new OptionList();

                for (int i = 0; i < fields.Length; i++)
                {
                    // A "NONE" field leaves its property null, and the option lists skip it.
                    if (fields[i] != "NONE")
                    {
                        if (i == (int)OptionLocation.OptionA && fields[i].Contains("EtherCAT"))
                        {
                            optionListEntry.OptionA = fields[i];
                        }

                        if (i == (int)OptionLocation.OptionB)
                        {
                            optionListEntry.OptionB = fields[i];
                        }

                        if (i == (int)OptionLocation.OptionC0)
                        {
                            optionListEntry.OptionC0 = fields[i];
                        }

                        if (i == (int)OptionLocation.OptionC1)
                        {
                            optionListEntry.OptionC1 = fields[i];
                        }
                    }

                }

                if (optionListEntry.OptionA != null)
                {
                    _options.Add(optionListEntry);
                }
            }
        }

        /// <summary>
        /// Lists each distinct AocVersion in set order. _driveDbRecords is assigned before
        /// SelectedIndex because that selection fires the handler that iterates it; with no records
        /// nothing is selected and the option lists stay unbuilt.
        /// </summary>
        void InitSoftwareVersionComboBox()
        {
            _driveDbRecords = P400DriveDatabase.GetDriveDbRecords()[_driveSeries];

            foreach (DriveRecord entry in _driveDbRecords)
            {
                if (!softwareVersionComboBox.Items.Contains(entry.AocVersion))
                {
                    softwareVersionComboBox.Items.Add(entry.AocVersion);
                }
            }

            if (softwareVersionComboBox.Items.Count != 0)
            {
                softwareVersionComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Called once, so the list is not cleared.
        /// </summary>
        void InitPowerSizeComboBox()
        {
            var powerSizes = _pudFileManager.GetPowerSizes();

            foreach (String entry in powerSizes)
            {
                powerSizeComboBox.Items.Add(entry);
            }

            if (powerSizeComboBox.Items.Count != 0)
            {
                powerSizeComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The box shows display names, so the selected power size is mapped back to its key in
        /// DriveMapping.PowerSizes by matching values. A power size must be selected, since
        /// SelectedItem is dereferenced.
        /// </summary>
        void InitVoltageComboBox()
        {
            voltageComboBox.Items.Clear();

            string powerSizeKey = (DriveMapping.Instance().PowerSizes
                                        .FirstOrDefault(x => x.Value == powerSizeComboBox.SelectedItem.ToString()))
                                        .Key.ToString();
          
            var voltages = _pudFileManager.GetVoltages(powerSizeKey).ToList();

            foreach (String entry in voltages)
            {
                voltageComboBox.Items.Add(entry);
            }

            if (voltageComboBox.Items.Count != 0)
            {
                // This selection fires VoltageComboBox_SelectedIndexChanged, which refills the PUD
                // list.
                voltageComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Filters PUD files by power size only, without the voltage key InitPudComboBox also
        /// passes.
        /// </summary>
        List<string> GetPudByPowerSize()
        {
            string powerSizeKey = (DriveMapping.Instance().PowerSizes
                                        .FirstOrDefault(x => x.Value == powerSizeComboBox.SelectedItem.ToString()))
                                        .Key.ToString();

            return _pudFileManager.GetPudFilesByPowerSize(powerSizeKey);
        }

        /// <summary>
        /// Both selections are mapped back to keys as in InitVoltageComboBox. Only file names are
        /// listed; OkButton_Click rebuilds the full path from them.
        /// </summary>
        void InitPudComboBox()
        {
            pudSelectionComboBox.Items.Clear();

            string powerSizeKey = (DriveMapping.Instance().PowerSizes
                                       .FirstOrDefault(x => x.Value == powerSizeComboBox.SelectedItem.ToString()))
                                       .Key.ToString();

            string voltageKey = (DriveMapping.Instance().Voltages
                                    .FirstOrDefault(x => x.Value == voltageComboBox.SelectedItem.ToString()))
                                    .Key;

            var pudFiles = _pudFileManager.GetPudFilesByPowerSizeAndVoltage(powerSizeKey, voltageKey);


            foreach (String entry in pudFiles)
            {
                string pudFileName = Path.GetFileName(entry);
                pudSelectionComboBox.Items.Add(pudFileName);
            }

            ConfigurePudComboBox();
        }

        /// <summary>
        /// Several files stay selectable; a single file is selected and locked. With none, neither
        /// branch runs, so the box stays empty and keeps its previous Enabled state.
        /// </summary>
        void ConfigurePudComboBox()
        {
            if (pudSelectionComboBox.Items.Count > 1)
            {
                pudSelectionComboBox.SelectedIndex = 0;
                pudSelectionComboBox.Enabled = true;
            }

            if (pudSelectionComboBox.Items.Count == 1)
            {
                pudSelectionComboBox.SelectedIndex = 0;
                pudSelectionComboBox.Enabled = false;
            }
        }

        /// <summary>
        /// The path joins the shared source path, the series folder and the listed name: series "S"
        /// and file "f.pud" give MCT10SharedSourcePath + "S\f.pud".
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            string pudPath = Constants.MCT10SharedSourcePath + _driveSeries + "\\" + pudSelectionComboBox.Text;

            _driveDescriptor = new DriveDescriptor(this._driveSeries, softwareVersionComboBox.Text, this._databaseVersion, pudPath, optionBcomboBox.Text, optionC0comboBox.Text, optionC1comboBox.Text);

            RecentlyCreatedDriveManager.Save(_driveDescriptor);

            Close();
        }

        /// <summary>
        /// Power size is reset first so that, if its selection changes, the voltage and PUD lists
        /// are rebuilt before their own index 0 is chosen; a changed software version likewise
        /// rebuilds the option lists.
        /// </summary>
        private void ResetButton_Click(object sender, EventArgs e)
        {
            powerSizeComboBox.SelectedIndex = 0;
            softwareVersionComboBox.SelectedIndex = 0;
            pudSelectionComboBox.SelectedIndex = 0;
            voltageComboBox.SelectedIndex = 0;
            optionBcomboBox.SelectedIndex = 0;
            optionC0comboBox.SelectedIndex = 0;
            optionC1comboBox.SelectedIndex = 0;
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Voltage is rebuilt first because the PUD lookup reads the selected voltage.
        /// </summary>
        private void PowerSizeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitVoltageComboBox();
            InitPudComboBox();
        }

        private void VoltageComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitPudComboBox();
        }

        /// <summary>
        /// A new software version has different option combinations, so all option lists are
        /// rebuilt.
        /// </summary>
        private void SoftwareVersionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitOptionsComboBoxes();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Lays out a four-row table: name and software-version groups, the drive type group, the
        /// options group and the button row. It also attaches the SelectedIndexChanged handlers, so
        /// the cascades run from the first selection InitComboBoxes makes.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(P400NewDriveForm));
            this.pudSelectionComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.driveNameTextBox = new System.Windows.Forms.TextBox();
            this.driveNameLabel = new System.Windows.Forms.Label();
            this.softwareVersionComboBox = new System.Windows.Forms.ComboBox();
            this.voltageComboBox = new System.Windows.Forms.ComboBox();
            this.powerSizeComboBox = new System.Windows.Forms.ComboBox();
            this.optionBcomboBox = new System.Windows.Forms.ComboBox();
            this.optionC0comboBox = new System.Windows.Forms.ComboBox();
            this.optionC1comboBox = new System.Windows.Forms.ComboBox();
            this.softwareVersionLabel = new System.Windows.Forms.Label();
            this.voltagelabel = new System.Windows.Forms.Label();
            this.powerSizeLabel = new System.Windows.Forms.Label();
            this.optionALabel = new System.Windows.Forms.Label();
            this.optionBlabel = new System.Windows.Forms.Label();
            this.optionCLabel = new System.Windows.Forms.Label();
            this.optionC1Label = new System.Windows.Forms.Label();
            this.driveSeriesTextBox = new System.Windows.Forms.TextBox();
            this.driveSeries = new System.Windows.Forms.Label();
            this.resetButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.Options = new System.Windows.Forms.GroupBox();
            this.driveNotSupportedLabel = new System.Windows.Forms.Label();
            this.optionAtextBox = new System.Windows.Forms.TextBox();
            this.DriveNameGroupBox = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.softwareVersionGroupBox = new System.Windows.Forms.GroupBox();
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
            // pudSelectionComboBox
            // 
            this.pudSelectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.pudSelectionComboBox.FormattingEnabled = true;
            this.pudSelectionComboBox.Location = new System.Drawing.Point(132, 55);
            this.pudSelectionComboBox.Name = "pudSelectionComboBox";
            this.pudSelectionComboBox.Size = new System.Drawing.Size(469, 21);
            this.pudSelectionComboBox.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(76, 58);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "PUD file:";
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
            this.voltageComboBox.SelectedIndexChanged += new System.EventHandler(this.VoltageComboBox_SelectedIndexChanged);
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
            // powerSizeLabel
            // 
            this.powerSizeLabel.AutoSize = true;
            this.powerSizeLabel.Location = new System.Drawing.Point(354, 22);
            this.powerSizeLabel.Name = "powerSizeLabel";
            this.powerSizeLabel.Size = new System.Drawing.Size(63, 13);
            this.powerSizeLabel.TabIndex = 13;
            this.powerSizeLabel.Text = "Power Size:";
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
            // optionCLabel
            // 
            this.optionCLabel.AutoSize = true;
            this.optionCLabel.Location = new System.Drawing.Point(51, 71);
            this.optionCLabel.Name = "optionCLabel";
            this.optionCLabel.Size = new System.Drawing.Size(75, 13);
            this.optionCLabel.TabIndex = 16;
            this.optionCLabel.Text = "Option C0/E0:";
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
            // driveSeriesTextBox
            // 
            this.driveSeriesTextBox.Location = new System.Drawing.Point(132, 22);
            this.driveSeriesTextBox.Name = "driveSeriesTextBox";
            this.driveSeriesTextBox.Size = new System.Drawing.Size(153, 20);
            this.driveSeriesTextBox.TabIndex = 18;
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
            // groupBox1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.groupBox1, 2);
            this.groupBox1.Controls.Add(this.driveSeriesTextBox);
            this.groupBox1.Controls.Add(this.pudSelectionComboBox);
            this.groupBox1.Controls.Add(this.label1);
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
            this.tableLayoutPanel1.TabIndex = 27;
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
            // P400NewDriveForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(743, 447);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "P400NewDriveForm";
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
        /// Explicit interface implementation that shows the form modally through Form.ShowDialog.
        /// </summary>
        DialogResult NewDriveFormInterface.ShowDialog()
        {
            return ShowDialog();
        }

        /// <summary>
        /// One parsed combination line; a property stays null when its field was NONE or, for
        /// OptionA, lacked "EtherCAT".
        /// </summary>
        private class OptionList
        {
            public string OptionA { get; set; }

            public string OptionB { get; set; }

            public string OptionC0 { get; set; }

            public string OptionC1 { get; set; }
        }

        /// <summary>
        /// Zero-based field positions within one ';'-separated combination line.
        /// </summary>
        public enum OptionLocation
        {
            OptionA = 1,
            OptionB = 3,
            OptionC0 = 5,
            OptionC1 = 7
        }
    }
}
