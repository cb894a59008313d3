namespace DriveManagerCtrl
{
    internal partial class NewDriveForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewDriveForm));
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
            this.Options.SuspendLayout();
            this.DriveNameGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.softwareVersionGroupBox.SuspendLayout();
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
            this.resetButton.Location = new System.Drawing.Point(26, 417);
            this.resetButton.Name = "resetButton";
            this.resetButton.Size = new System.Drawing.Size(115, 23);
            this.resetButton.TabIndex = 20;
            this.resetButton.Text = "Reset Fields";
            this.resetButton.UseVisualStyleBackColor = true;
            this.resetButton.Click += new System.EventHandler(this.ResetButton_Click);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(212, 417);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(115, 23);
            this.okButton.TabIndex = 21;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(375, 417);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(115, 23);
            this.cancelButton.TabIndex = 22;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // Options
            // 
            this.Options.Controls.Add(this.driveNotSupportedLabel);
            this.Options.Controls.Add(this.optionAtextBox);
            this.Options.Controls.Add(this.optionBcomboBox);
            this.Options.Controls.Add(this.optionC0comboBox);
            this.Options.Controls.Add(this.optionC1comboBox);
            this.Options.Controls.Add(this.optionALabel);
            this.Options.Controls.Add(this.optionBlabel);
            this.Options.Controls.Add(this.optionC1Label);
            this.Options.Controls.Add(this.optionCLabel);
            this.Options.Location = new System.Drawing.Point(14, 242);
            this.Options.Name = "Options";
            this.Options.Size = new System.Drawing.Size(638, 135);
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
            this.DriveNameGroupBox.Location = new System.Drawing.Point(14, 12);
            this.DriveNameGroupBox.Name = "DriveNameGroupBox";
            this.DriveNameGroupBox.Size = new System.Drawing.Size(296, 100);
            this.DriveNameGroupBox.TabIndex = 24;
            this.DriveNameGroupBox.TabStop = false;
            this.DriveNameGroupBox.Text = "Name";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.driveSeriesTextBox);
            this.groupBox1.Controls.Add(this.pudSelectionComboBox);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.powerSizeComboBox);
            this.groupBox1.Controls.Add(this.powerSizeLabel);
            this.groupBox1.Controls.Add(this.driveSeries);
            this.groupBox1.Location = new System.Drawing.Point(14, 118);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(638, 113);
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
            this.softwareVersionGroupBox.Location = new System.Drawing.Point(326, 12);
            this.softwareVersionGroupBox.Name = "softwareVersionGroupBox";
            this.softwareVersionGroupBox.Size = new System.Drawing.Size(326, 100);
            this.softwareVersionGroupBox.TabIndex = 26;
            this.softwareVersionGroupBox.TabStop = false;
            // 
            // NewDriveForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(664, 461);
            this.Controls.Add(this.softwareVersionGroupBox);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.DriveNameGroupBox);
            this.Controls.Add(this.Options);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.resetButton);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(680, 500);
            this.MinimumSize = new System.Drawing.Size(680, 500);
            this.Name = "NewDriveForm";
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
            this.ResumeLayout(false);

        }

        #endregion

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
    }
}
