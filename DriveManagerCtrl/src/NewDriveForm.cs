using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using DriveManagerCtrl.Source;

namespace DriveManagerCtrl
{
    /// <summary>
    ///     Represents a new drive dialog that guides the user through the process of creating a new drive.
    /// </summary>
    internal partial class NewDriveForm : Form
    {
        /// <summary>
        ///     For internal use only
        /// </summary>
        public enum OptionLocation
        {
            // It is location in string XXXX;OptA;xxxxxx;OptB;xxxxx;OptC0;xxxxx;OptC1.  
            // Location 1 is OptionA, 3 is OptionB etc.
            OptionA = 1,
            OptionB = 3,
            OptionC0 = 5,
            OptionC1 = 7
        }

        /// <summary>
        ///     For internal use only
        /// </summary>
        private class OptionList
        {
			public string OptionA { get; set; }
			public string OptionB { get; set; }
			public string OptionC0 { get; set; }
			public string OptionC1 { get; set; }
        }

        private DriveDescriptor _driveDescriptor;

        ///<summary>
        /// _options is a holder of all the combinations of options. OptionA OptionB OptionC0 and OptionC1 combinations
        /// are populated based on what is in the database. Note that only combinations containing OptionA should be used.
        ///</summary>
        private List<OptionList> _options = new List<OptionList>();

        /// <summary>
        /// _driveDbRecords is filled when the software version combo box is initialized.
        ///  All the database records of the drive series are
        ///  loaded into this variable for further selection.
        /// </summary>
        private SortedSet<DriveRecord> _driveDbRecords;

        /// <summary>
        ///  _driveSeries is passed in when the form is created.
        /// </summary>
        private string _driveSeries;

        /// <summary>
        /// _driveName comes from the user as input
        /// </summary>
        private string _driveName;

        /// <summary>
        ///  _pudFileManager is used to get a list of power sizes, a list of voltages or
        /// a list of PUD files.
        /// </summary>
        private PudFileManager _pudFileManager;

        /// <summary>
        /// Based off of the selection of the AOC version, this will be populated and passed to the
        /// drive descriptor
        /// </summary>
        private string _databaseVersion = "";

        ///<summary>
        /// Used to get the valid option codes
        ///</summary>
        private string _baseDrive = "";


        /// <summary>
        /// Creates a new drive wizard.
        /// </summary>
        /// <param name="driveSeries">The drive series to select in the wizard.</param>
        /// <param name="driveName">The drive name that will be initially set in the wizard.</param>
        public NewDriveForm(string driveSeries, string driveName)
        {
            // These fields are read by InitializeDriveDialog, so they must be set before it runs.
            _driveSeries = driveSeries;
            _driveName = driveName;
            _pudFileManager = new PudFileManager(_driveSeries);
            
            InitializeComponent();
            // Setting this here makes the dialog return OK when the OK button closes it.
            okButton.DialogResult = DialogResult.OK;

            InitializeDriveDialog();


        }

        /// <summary>
        /// Gets the specific drive descriptor that was created from the wizard.
        /// </summary>
        /// <returns>The drive descriptor of the new drive.</returns>
        public DriveDescriptor GetDriveDescriptor()
        {
            return _driveDescriptor;
        }

        /// <summary>
        /// Sets the specific drive descriptor to be modified from the wizard.
        /// </summary>
        /// <param name="driveDescriptor">The drive descriptor to be modified.</param>
        public void SetDriveDescriptor(DriveDescriptor driveDescriptor)
        {
            _driveDescriptor = driveDescriptor;
        }

        private void SetControlsSelection(string softwareVersion, string pudFile, string powerSize, string voltage, string optionA, string optionB, 
            string optionC0, string optionC1)
        {           
            // The software version is set first because its SelectedIndexChanged rebuilds the
            // option lists before the B, C0 and C1 texts are set below. On a DropDownList box,
            // setting Text only selects an item that is already in the list.
            softwareVersionComboBox.Text = softwareVersion;

            powerSizeComboBox.Text = powerSize;
            powerSizeComboBox.SelectedIndexChanged += PowerSizeComboBox_SelectedIndexChanged;
            // This rebuilds the voltage and PUD lists for the loaded power size before their texts
            // are set.
            PowerSizeComboBox_SelectedIndexChanged(powerSizeComboBox, EventArgs.Empty);

            voltageComboBox.Text = voltage;
            pudSelectionComboBox.Text = Path.GetFileName(pudFile);

            optionBcomboBox.Text = optionB;
            optionC0comboBox.Text = optionC0;
            optionC1comboBox.Text = optionC1;
        }

        /// <summary>
        /// Loads the current settings of the drive descriptor. This is used to modify a drive instead of
        /// creating a new one.
        /// </summary>
        public void LoadSettings()
        {
            if (_driveDescriptor != null)
            {
                // Nothing happens unless SetDriveDescriptor was called with a descriptor first.
                SetControlsSelection(_driveDescriptor.SoftwareVersion, _driveDescriptor.PudFile, _driveDescriptor.PowerSize, _driveDescriptor.Voltage, 
                    _driveDescriptor.OptionA, _driveDescriptor.OptionB, _driveDescriptor.OptionC0, _driveDescriptor.OptionC1);
            }
        }

        /// <summary>
        /// Sets the default values of the objects within the dialog.
        /// </summary>
        private void InitializeDriveDialog()
        {
            InitTextBoxes();
            InitComboBoxes();
            okButton.Select();
        }

        /// <summary>
        /// Sets the default values of the text boxes.
        /// </summary>
        private void InitTextBoxes()
        {
            driveNameTextBox.Text = _driveName;
            // The name and series come from the constructor and cannot be edited here.
            driveNameTextBox.ReadOnly = true;
            driveSeriesTextBox.Text = _driveSeries;
            driveSeriesTextBox.ReadOnly = true;
            optionAtextBox.ReadOnly = true;
        }

        /// <summary>
        /// Sets the default values of the combo boxes.
        /// </summary>
        private void InitComboBoxes()
        {
            // This order is required. The voltage list reads the selected power size, and the PUD
            // list reads both the power size and the voltage. The software version comes last
            // because it needs _driveDbRecords and triggers the option lists. Setting
            // SelectedIndex inside these methods raises SelectedIndexChanged, which reruns the
            // dependent Init methods.
            InitPowerSizeComboBox();
            InitVoltageComboBox();
            InitPudComboBox();
            InitSoftwareVersionComboBox();
        }

        private void InitOptionsComboBoxes()
        {
            optionAtextBox.Text = "";
            optionBcomboBox.Items.Clear();
            optionC0comboBox.Items.Clear();
            optionC1comboBox.Items.Clear();
            _options.Clear();
            
            // The last record with the selected AocVersion wins. If none matches, _databaseVersion
            // and _baseDrive keep their earlier values.
            foreach (var driveRecord in _driveDbRecords)
            {
                if (driveRecord.AocVersion == softwareVersionComboBox.Text)
                {
                    _databaseVersion = driveRecord.DatabaseVersion;
                    _baseDrive = driveRecord.BaseDrive;
                }
            }
            string optionCombinations = Drive.GetValidOptionCombinations(_baseDrive, _databaseVersion);
            
            ParseOptionCombinations(optionCombinations);

            FillOptionComboBoxes();
        }

        private void FillOptionComboBoxes()
        {
            // OptionB must be filled first: it sets optionAtextBox, which
            // ConfigureOptionComboBoxes reads to enable or disable OK.
            FillOptionBComboBox();
            FillOptionC0ComboBox();
            FillOptionC1ComboBox();

            ConfigureOptionComboBoxes();
        }

        private void FillOptionC1ComboBox()
        {
            _options.Sort((x, y) => string.Compare(y.OptionC1, x.OptionC1));
            foreach (var option in _options)
            {
                if ((option.OptionA != null) && (option.OptionC1 != null) && (!optionC1comboBox.Items.Contains(option.OptionC1)))
                {
                    optionC1comboBox.Items.Add(option.OptionC1);
                }
            }
        }

        private void FillOptionC0ComboBox()
        {
            _options.Sort((x, y) => string.Compare(y.OptionC0, x.OptionC0));
            foreach (var option in _options)
            {
                if ((option.OptionA != null) && (option.OptionC0 != null) && (!optionC0comboBox.Items.Contains(option.OptionC0)))
                {
                    optionC0comboBox.Items.Add(option.OptionC0);
                }
            }
        }

        private void FillOptionBComboBox()
        {
            // Each Fill method re-sorts the shared _options list in descending order of its own
            // field, so that box lists its values in descending order. Items.Contains keeps each
            // value once.
            _options.Sort((x, y) => string.Compare(y.OptionB, x.OptionB));
            foreach (var option in _options)
            {
                if (option.OptionA != null)
                {
                    // The text box ends up holding the OptionA of the last entry in OptionB order.
                    // It stays empty when _options is empty.
                    optionAtextBox.Text = option.OptionA;
                    optionAtextBox.ReadOnly = true;
                    if (option.OptionB != null && !optionBcomboBox.Items.Contains(option.OptionB))
                    {
                        optionBcomboBox.Items.Add(option.OptionB);
                    }
                }
            }

        }

        private void ConfigureOptionComboBoxes()
        {
            // An empty option A means no EtherCAT combination was found, so the drive is refused:
            // OK is disabled and the warning label is shown.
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

            // NoOptionValueInDrive is taken out of each list, and NoOption is put at index 0 so
            // that index 0 is always the default selection.
            if (optionBcomboBox.Items.Contains(DriveDescriptor.NoOptionValueInDrive))
                optionBcomboBox.Items.Remove(DriveDescriptor.NoOptionValueInDrive);

            if (optionC0comboBox.Items.Contains(DriveDescriptor.NoOptionValueInDrive))
                optionC0comboBox.Items.Remove(DriveDescriptor.NoOptionValueInDrive);

            if (optionC1comboBox.Items.Contains(DriveDescriptor.NoOptionValueInDrive))
                optionC1comboBox.Items.Remove(DriveDescriptor.NoOptionValueInDrive);

            optionBcomboBox.Items.Insert(0, DriveDescriptor.NoOption);
            optionC0comboBox.Items.Insert(0, DriveDescriptor.NoOption);
            optionC1comboBox.Items.Insert(0, DriveDescriptor.NoOption);

            optionBcomboBox.SelectedIndex = 0;
            optionC0comboBox.SelectedIndex = 0;
            optionC1comboBox.SelectedIndex = 0;
        }

        private void ParseOptionCombinations(string optionCombinations)
        {
            for (int i = 0; i < optionCombinations.Split('\n').Length; i++)
            {
                // Each line of the combination text is split on ';'. Only the odd positions named
                // by OptionLocation are read. For a line with eight fields, indices 1, 3, 5 and 7
                // fill OptionA, OptionB, OptionC0 and OptionC1, and the even fields are ignored.
                string[] fields = optionCombinations.Split('\n')[i].Split(';');
                OptionList combination = new OptionList {OptionA = null, OptionB = null, OptionC0 = null, OptionC1 = null};
                for (int j = 0; j < fields.Length; j++)
                {
                    // A field equal to "NONE" leaves its property null, and the combination lists skip it.
                    if (fields[j] != "NONE")
                    {
                        // OptionA is kept only when its text contains "EtherCAT" (a case-sensitive
                        // match), so a line whose combination A lacks it ends with OptionA null.
                        if ((j == (int) OptionLocation.OptionA) && fields[j].Contains("EtherCAT"))
                        {
                            combination.OptionA = fields[j];
                        }
                        if (j == (int) OptionLocation.OptionB)
                        {
                            combination.OptionB = fields[j];
                        }
                        if (j == (int) OptionLocation.OptionC0)
                        {
                            combination.OptionC0 = fields[j];
                        }
                        if (j == (int) OptionLocation.OptionC1)
                        {
                            combination.OptionC1 = fields[j];
                        }

                    }
                }

                // Lines whose OptionA is null are dropped, so _options holds only combinations
                // that include an EtherCAT combination A.
                if (combination.OptionA != null)
                {
                    _options.Add(combination);
                }
            }

        }

        /// <summary>
        /// Populates the software version combo box.
        /// </summary>
        private void InitSoftwareVersionComboBox()
        {
            // Several records can share one AocVersion, so versions are added once each, in the
            // set's order.
            _driveDbRecords = P400DriveDatabase.GetDriveDbRecords()[_driveSeries];

            foreach (var driveDbRecord in _driveDbRecords)
            {
                if (!softwareVersionComboBox.Items.Contains(driveDbRecord.AocVersion))
                {
                    softwareVersionComboBox.Items.Add(driveDbRecord.AocVersion);
                }   
            }
            
            // Selecting the first version raises SelectedIndexChanged, which builds the option
            // lists.
            if(softwareVersionComboBox.Items.Count != 0)
            {
                softwareVersionComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Populates the power size combo box.
        /// </summary>
        private void InitPowerSizeComboBox()
        {
            foreach (string powerSize in _pudFileManager.GetPowerSizes())
            {
                powerSizeComboBox.Items.Add(powerSize);
            }
            if (powerSizeComboBox.Items.Count != 0)
            {
                powerSizeComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Populates the voltage combo box.
        /// </summary>
        private void InitVoltageComboBox()
        {
            voltageComboBox.Items.Clear();
            // This maps the displayed power size back to its key in DriveMapping.PowerSizes. A
            // power size must already be selected here.
            string powerSizeKey = (from x in DriveMapping.Instance().PowerSizes where x.Value == powerSizeComboBox.SelectedItem.ToString() select x).FirstOrDefault().Key.ToString();
            var voltages = _pudFileManager.GetVoltages(powerSizeKey).ToList();        
            foreach (string voltage in voltages)
            {
                voltageComboBox.Items.Add(voltage);
            }

            if (voltageComboBox.Items.Count != 0)
            {
                voltageComboBox.SelectedIndex = 0;
            }          
        }

        private List<String> GetPudByPowerSize()
        {
            var powerSizeKey = (from x in DriveMapping.Instance().PowerSizes where x.Value == powerSizeComboBox.SelectedItem.ToString() select x).FirstOrDefault().Key.ToString();
            return _pudFileManager.GetPudFilesByPowerSize(powerSizeKey);
        }
        
        /// <summary>
        /// Populates the PUD combo box.
        /// </summary>
        private void InitPudComboBox()
        {
            pudSelectionComboBox.Items.Clear();

            var powerSizeKey = (from x in DriveMapping.Instance().PowerSizes where x.Value == powerSizeComboBox.SelectedItem.ToString() select x).FirstOrDefault().Key.ToString();
            var voltageKey = (from x in DriveMapping.Instance().Voltages where x.Value == voltageComboBox.SelectedItem.ToString() select x).FirstOrDefault().Key;
            var pudFiles = _pudFileManager.GetPudFilesByPowerSizeAndVoltage(powerSizeKey, voltageKey);
   
            foreach (string pudFile in pudFiles)
            {
                string currentPudFile = Path.GetFileName(pudFile);
                // Only file names are listed. OkButton_Click rebuilds the full path from the
                // series.
                pudSelectionComboBox.Items.Add(currentPudFile);
            }

            ConfigurePudComboBox();
        }

        /// <summary>
        /// Configures how the user interacts with the PUD combo box based
        /// on the number of items that are contained in the list.
        /// </summary>
        private void ConfigurePudComboBox()
        {
            // With one PUD file it is selected and locked. With several, the first is selected and
            // the user may change it. With none, the box is left as it was.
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
        /// Event handler for when the user clicks the done button on the wizard.
        /// </summary>
        /// <param name="sender">The object that received the event.</param>
        /// <param name="e">The arguments that are associated with the event.</param>
        private void OkButton_Click(object sender, EventArgs e)
        {
            // No separator is added after Constants.MCT10SharedSourcePath, so the path is that
            // value, then the series, a backslash and the file name.
            string pudFilePath = Constants.MCT10SharedSourcePath + _driveSeries + @"\" + pudSelectionComboBox.Text;

            // Option A is not passed here. LoadSettings reads it back from the descriptor's
            // OptionA.
            _driveDescriptor = new DriveDescriptor(_driveSeries, softwareVersionComboBox.Text, _databaseVersion,
                pudFilePath, optionBcomboBox.Text,
                optionC0comboBox.Text, optionC1comboBox.Text);

            // The descriptor is saved to the recent list before the form closes. Because
            // okButton.DialogResult is OK, the dialog then returns OK.
            RecentlyCreatedDriveManager.Save(_driveDescriptor);

            Close();
        }

        /// <summary>
        /// Click event handler for the reset button.
        /// </summary>
        /// <param name="sender">The object that received the click event.</param>
        /// <param name="e">The arguments that are associated with the click event.</param>
        private void ResetButton_Click(object sender, EventArgs e)
        {
            // Power size is reset first. Each assignment raises SelectedIndexChanged, which
            // rebuilds the dependent lists, so the later resets pick from the rebuilt lists.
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

        private void PowerSizeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitVoltageComboBox();
            InitPudComboBox();
        }

        private void VoltageComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitPudComboBox();
        }

        private void SoftwareVersionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitOptionsComboBoxes();
        }
    }
}
