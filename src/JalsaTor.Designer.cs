using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using SharpDX.DirectInput;
using System.Windows.Forms;



namespace JalsaTor
{
    public partial class JalsaTor : Form
    {
        
        /// <summary>
        /// Builds the form's controls; the suspend and resume pairs keep layout from recalculating
        /// mid-setup.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JalsaTor));
            this.PRIRATOR_NotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.UI_UpdateTimer = new System.Windows.Forms.Timer(this.components);
            this.throttleLever1TrackBar = new System.Windows.Forms.TrackBar();
            this.throttleLever2TrackBar = new System.Windows.Forms.TrackBar();
            this.PRIRATOR_StatusGroupBox = new System.Windows.Forms.GroupBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.spoilerLeverComboBox = new System.Windows.Forms.ComboBox();
            this.stabTrimDegreesPerSecLabel = new System.Windows.Forms.Label();
            this.throttle2ResultLabel = new System.Windows.Forms.Label();
            this.flapsLeverVerticalProgressBar = new VerticalProgressBar();
            this.throttle1ResultLabel = new System.Windows.Forms.Label();
            this.autopilotTrimInhibitCheckBox = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.stabTrimIntensHighLabel = new System.Windows.Forms.Label();
            this.stabTrimIntensLowLabel = new System.Windows.Forms.Label();
            this.stabTrimIntensityTrackBar = new System.Windows.Forms.TrackBar();
            this.throttleLever2degreesPerSecLabel = new System.Windows.Forms.Label();
            this.throttleLever1degreesPerSecLabel = new System.Windows.Forms.Label();
            this.throttleLever2DegreesLabel = new System.Windows.Forms.Label();
            this.throttleLever1DegreesLabel = new System.Windows.Forms.Label();
            this.pmdgTestButton = new System.Windows.Forms.Button();
            this.calibrationStatusLabel = new System.Windows.Forms.Label();
            this.idleThrottleLever2Label = new System.Windows.Forms.Label();
            this.idleThrottleLever1Label = new System.Windows.Forms.Label();
            this.seldenoInputsGroupBox = new System.Windows.Forms.GroupBox();
            this.trimResultLabel = new System.Windows.Forms.Label();
            this.trimDownInputValueLabel = new System.Windows.Forms.Label();
            this.trimUpInputValueLabel = new System.Windows.Forms.Label();
            this.comboBox20 = new System.Windows.Forms.ComboBox();
            this.autoThrustCMDStatusLabel = new System.Windows.Forms.Label();
            this.trimComboBox = new System.Windows.Forms.ComboBox();
            this.autopilotCMDComboBox = new System.Windows.Forms.ComboBox();
            this.trimDownLabel = new System.Windows.Forms.Label();
            this.trimUpLabel = new System.Windows.Forms.Label();
            this.autopilotCMDStatusLabel = new System.Windows.Forms.Label();
            this.seldenoOutputsGroupBox = new System.Windows.Forms.GroupBox();
            this.comboBox19 = new System.Windows.Forms.ComboBox();
            this.comboBox18 = new System.Windows.Forms.ComboBox();
            this.parkingBrakeComboBox1 = new System.Windows.Forms.ComboBox();
            this.comboBox17 = new System.Windows.Forms.ComboBox();
            this.comboBox11 = new System.Windows.Forms.ComboBox();
            this.comboBox10 = new System.Windows.Forms.ComboBox();
            this.comboBox9 = new System.Windows.Forms.ComboBox();
            this.comboBox8 = new System.Windows.Forms.ComboBox();
            this.atDisconnect1ComboBox = new System.Windows.Forms.ComboBox();
            this.toGa2SwitchComboBox = new System.Windows.Forms.ComboBox();
            this.comboBox5 = new System.Windows.Forms.ComboBox();
            this.comboBox4 = new System.Windows.Forms.ComboBox();
            this.toGa1SwitchComboBox = new System.Windows.Forms.ComboBox();
            this.parkingBrakeComboBox = new System.Windows.Forms.ComboBox();
            this.stabTrimAPNormLabel = new System.Windows.Forms.Label();
            this.hornCutoutLabel = new System.Windows.Forms.Label();
            this.stabTrimElecNormLabel = new System.Windows.Forms.Label();
            this.fuelCutOff2Label = new System.Windows.Forms.Label();
            this.fuelCutOff1Label = new System.Windows.Forms.Label();
            this.atDisconnect2Label = new System.Windows.Forms.Label();
            this.atDisconnect1Label = new System.Windows.Forms.Label();
            this.togaSwitch2Label = new System.Windows.Forms.Label();
            this.parkingBrakeLabel = new System.Windows.Forms.Label();
            this.togaSwitch1Label = new System.Windows.Forms.Label();
            this.actualTrimValueLabel = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.flapsValueLabel = new System.Windows.Forms.Label();
            this.comboBox16 = new System.Windows.Forms.ComboBox();
            this.comboBox15 = new System.Windows.Forms.ComboBox();
            this.reverserLever2ComboBox = new System.Windows.Forms.ComboBox();
            this.reverserLever1ComboBox = new System.Windows.Forms.ComboBox();
            this.flapsLeverComboBox = new System.Windows.Forms.ComboBox();
            this.throttleLever1ComboBox = new System.Windows.Forms.ComboBox();
            this.throttleLever2ComboBox = new System.Windows.Forms.ComboBox();
            this.reverserLever2RawValueLabel = new System.Windows.Forms.Label();
            this.reverserLever1RawValueLabel = new System.Windows.Forms.Label();
            this.flapsLeverRawValueLabel = new System.Windows.Forms.Label();
            this.spoilerLeverRawValuelabel = new System.Windows.Forms.Label();
            this.throttleLever2RawValueLabel = new System.Windows.Forms.Label();
            this.throttleLever1RawValueLabel = new System.Windows.Forms.Label();
            this.flapsLeverLabel = new System.Windows.Forms.Label();
            this.flapsLeverTrackBar = new System.Windows.Forms.TrackBar();
            this.spoilerLeverLabel = new System.Windows.Forms.Label();
            this.spoilerLeverTrackBar = new System.Windows.Forms.TrackBar();
            this.stabTrimLabel = new System.Windows.Forms.Label();
            this.stabTrimTrackBar = new System.Windows.Forms.TrackBar();
            this.reverser2LeverLabel = new System.Windows.Forms.Label();
            this.reverser2LeverTrackBar = new System.Windows.Forms.TrackBar();
            this.reverser1LeverLabel = new System.Windows.Forms.Label();
            this.reverser1LeverTrackBar = new System.Windows.Forms.TrackBar();
            this.throttle2LeverLabel = new System.Windows.Forms.Label();
            this.throttle1LeverLabel = new System.Windows.Forms.Label();
            this.uipcStatusGroupBox = new System.Windows.Forms.GroupBox();
            this.trimDownButton = new System.Windows.Forms.Button();
            this.trimUpButton = new System.Windows.Forms.Button();
            this.fullSB_Button = new System.Windows.Forms.Button();
            this.retractSB_Button = new System.Windows.Forms.Button();
            this.releasePB_Button = new System.Windows.Forms.Button();
            this.blockPB_Button = new System.Windows.Forms.Button();
            this.aircraftGroupBox = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.aircraftAddonComboBox = new System.Windows.Forms.ComboBox();
            this.connectedToAircraftLabel = new System.Windows.Forms.Label();
            this.aviationSuiteGroupBox = new System.Windows.Forms.GroupBox();
            this.avionicsIP_Label = new System.Windows.Forms.Label();
            this.avionicsLabel = new System.Windows.Forms.Label();
            this.avionicsSuiteComboBox = new System.Windows.Forms.ComboBox();
            this.connectedToAviationSuiteLabel = new System.Windows.Forms.Label();
            this.connectionStatusGroupBox = new System.Windows.Forms.GroupBox();
            this.connectedToLabel = new System.Windows.Forms.Label();
            this.fsTypeLabel = new System.Windows.Forms.Label();
            this.perSecLabel = new System.Windows.Forms.Label();
            this.fsDatarateValueLabel = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.seldeNoConnectionStatusGroupBox = new System.Windows.Forms.GroupBox();
            this.v4Label = new System.Windows.Forms.Label();
            this.firmwareNumberLabel = new System.Windows.Forms.Label();
            this.tqOptionsButton = new System.Windows.Forms.Button();
            this.calibrateTQButton = new System.Windows.Forms.Button();
            this.seldeNoPictureLabel = new System.Windows.Forms.Label();
            this.ipAddressLabel = new System.Windows.Forms.Label();
            this.versionNumberLabel = new System.Windows.Forms.Label();
            this.serialNumberLabel = new System.Windows.Forms.Label();
            this.connectedToTQLabel = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tqInputToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.spoilerLeverVerticalProgressBar = new VerticalProgressBar();
            this.stabTrimVerticalProgressBar = new VerticalProgressBar();
            this.reverser2VerticalProgressBar = new VerticalProgressBar();
            this.reverser1VerticalProgressBar = new VerticalProgressBar();
            this.throttleLever2VProgressBar = new VerticalProgressBar();
            this.throttleLever1VProgressBar = new VerticalProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.throttleLever1TrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.throttleLever2TrackBar)).BeginInit();
            this.PRIRATOR_StatusGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stabTrimIntensityTrackBar)).BeginInit();
            this.seldenoInputsGroupBox.SuspendLayout();
            this.seldenoOutputsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flapsLeverTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spoilerLeverTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stabTrimTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reverser2LeverTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reverser1LeverTrackBar)).BeginInit();
            this.uipcStatusGroupBox.SuspendLayout();
            this.aircraftGroupBox.SuspendLayout();
            this.aviationSuiteGroupBox.SuspendLayout();
            this.connectionStatusGroupBox.SuspendLayout();
            this.seldeNoConnectionStatusGroupBox.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // PRIRATOR_NotifyIcon
            this.PRIRATOR_NotifyIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.PRIRATOR_NotifyIcon.BalloonTipText = "PRIRATOR TQ Console minimized";
            this.PRIRATOR_NotifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("PRIRATOR_NotifyIcon.Icon")));
            this.PRIRATOR_NotifyIcon.Text = "PRIRATOR TQ";
            this.PRIRATOR_NotifyIcon.Visible = true;
            this.PRIRATOR_NotifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.bringWindowToMax);
            // UI_UpdateTimer
            this.UI_UpdateTimer.Tick += new System.EventHandler(this.UI_UpdateTimerTick);
            // throttleLever1TrackBar
            this.throttleLever1TrackBar.Location = new System.Drawing.Point(413, 428);
            this.throttleLever1TrackBar.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.throttleLever1TrackBar.Maximum = 4096;
            this.throttleLever1TrackBar.Name = "throttleLever1TrackBar";
            this.throttleLever1TrackBar.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.throttleLever1TrackBar.Size = new System.Drawing.Size(56, 335);
            this.throttleLever1TrackBar.TabIndex = 2;
            // throttleLever2TrackBar
            this.throttleLever2TrackBar.BackColor = System.Drawing.SystemColors.Control;
            this.throttleLever2TrackBar.Location = new System.Drawing.Point(613, 428);
            this.throttleLever2TrackBar.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.throttleLever2TrackBar.Maximum = 4096;
            this.throttleLever2TrackBar.Name = "throttleLever2TrackBar";
            this.throttleLever2TrackBar.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.throttleLever2TrackBar.Size = new System.Drawing.Size(56, 335);
            this.throttleLever2TrackBar.TabIndex = 3;
            this.throttleLever2TrackBar.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            // PRIRATOR_StatusGroupBox
            this.PRIRATOR_StatusGroupBox.BackColor = System.Drawing.SystemColors.Control;
            this.PRIRATOR_StatusGroupBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.label20);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.label19);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.label18);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.label17);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.spoilerLeverComboBox);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.stabTrimDegreesPerSecLabel);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.throttle2ResultLabel);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.throttle1ResultLabel);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.autopilotTrimInhibitCheckBox);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.label4);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.stabTrimIntensHighLabel);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.stabTrimIntensLowLabel);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.stabTrimIntensityTrackBar);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.throttleLever2degreesPerSecLabel);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.throttleLever1degreesPerSecLabel);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.throttleLever2DegreesLabel);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.throttleLever1DegreesLabel);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.pmdgTestButton);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.calibrationStatusLabel);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.idleThrottleLever2Label);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.idleThrottleLever1Label);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.seldenoInputsGroupBox);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.seldenoOutputsGroupBox);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.actualTrimValueLabel);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.label16);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.label15);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.label14);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.label13);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.label12);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.label11);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.label10);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.label9);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.label8);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.label7);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.label5);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.label3);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.label1);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.flapsValueLabel);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.comboBox16);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.comboBox15);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.reverserLever2ComboBox);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.reverserLever1ComboBox);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.flapsLeverComboBox);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.throttleLever1ComboBox);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.throttleLever2ComboBox);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.reverserLever2RawValueLabel);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.reverserLever1RawValueLabel);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.flapsLeverRawValueLabel);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.spoilerLeverRawValuelabel);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.throttleLever2RawValueLabel);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.throttleLever1RawValueLabel);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.flapsLeverVerticalProgressBar);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.flapsLeverLabel);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.flapsLeverTrackBar);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.spoilerLeverVerticalProgressBar);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.spoilerLeverLabel);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.spoilerLeverTrackBar);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.stabTrimVerticalProgressBar);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.stabTrimLabel);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.stabTrimTrackBar);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.reverser2VerticalProgressBar);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.reverser2LeverLabel);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.reverser2LeverTrackBar);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.reverser1VerticalProgressBar);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.reverser1LeverLabel);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.reverser1LeverTrackBar);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.throttleLever2VProgressBar);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.throttleLever1VProgressBar);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.throttle2LeverLabel);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.throttle1LeverLabel);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.throttleLever1TrackBar);
            this.PRIRATOR_StatusGroupBox.Controls.Add(this.throttleLever2TrackBar);
            this.PRIRATOR_StatusGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PRIRATOR_StatusGroupBox.Location = new System.Drawing.Point(371, 32);
            this.PRIRATOR_StatusGroupBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.PRIRATOR_StatusGroupBox.Name = "PRIRATOR_StatusGroupBox";
            this.PRIRATOR_StatusGroupBox.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.PRIRATOR_StatusGroupBox.Size = new System.Drawing.Size(1112, 833);
            this.PRIRATOR_StatusGroupBox.TabIndex = 4;
            this.PRIRATOR_StatusGroupBox.TabStop = false;
            this.PRIRATOR_StatusGroupBox.Text = "PRIRATOR TQ Status";
            // label20
            this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label20.Location = new System.Drawing.Point(817, 326);
            this.label20.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(99, 22);
            this.label20.TabIndex = 99;
            this.label20.Text = "0xABCDE";
            this.label20.Visible = false;
            // label19
            this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label19.Location = new System.Drawing.Point(152, 326);
            this.label19.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(99, 22);
            this.label19.TabIndex = 98;
            this.label19.Text = "0xABCDE";
            this.label19.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label19.Visible = false;
            // label18
            this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label18.Location = new System.Drawing.Point(73, 663);
            this.label18.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(89, 22);
            this.label18.TabIndex = 97;
            this.label18.Text = "0xABCDE";
            this.label18.Visible = false;
            // label17
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label17.Location = new System.Drawing.Point(893, 663);
            this.label17.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(99, 22);
            this.label17.TabIndex = 96;
            this.label17.Text = "0xABCDE";
            this.label17.Visible = false;
            // spoilerLeverComboBox
            this.spoilerLeverComboBox.BackColor = System.Drawing.SystemColors.Control;
            this.spoilerLeverComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.spoilerLeverComboBox.FormattingEnabled = true;
            this.spoilerLeverComboBox.Items.AddRange(new object[] {
            "Auto",
            "Offset",
            "",
            "Axis"});
            this.spoilerLeverComboBox.Location = new System.Drawing.Point(170, 662);
            this.spoilerLeverComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.spoilerLeverComboBox.Name = "spoilerLeverComboBox";
            this.spoilerLeverComboBox.Size = new System.Drawing.Size(108, 25);
            this.spoilerLeverComboBox.TabIndex = 95;
            this.spoilerLeverComboBox.Text = "Auto";
            this.spoilerLeverComboBox.SelectedIndexChanged += new System.EventHandler(this.spoilerLeverComboBoxChanged);
            // stabTrimDegreesPerSecLabel
            this.stabTrimDegreesPerSecLabel.AutoSize = true;
            this.stabTrimDegreesPerSecLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stabTrimDegreesPerSecLabel.Location = new System.Drawing.Point(284, 548);
            this.stabTrimDegreesPerSecLabel.Name = "stabTrimDegreesPerSecLabel";
            this.stabTrimDegreesPerSecLabel.Size = new System.Drawing.Size(66, 20);
            this.stabTrimDegreesPerSecLabel.TabIndex = 94;
            this.stabTrimDegreesPerSecLabel.Text = "0.00 °/s";
            // throttle2ResultLabel
            this.throttle2ResultLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.throttle2ResultLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.throttle2ResultLabel.Location = new System.Drawing.Point(797, 756);
            this.throttle2ResultLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.throttle2ResultLabel.Name = "throttle2ResultLabel";
            this.throttle2ResultLabel.Size = new System.Drawing.Size(99, 22);
            this.throttle2ResultLabel.TabIndex = 93;
            this.throttle2ResultLabel.Text = "0xABCDE";
            // flapsLeverVerticalProgressBar
            this.flapsLeverVerticalProgressBar.ForeColor = System.Drawing.Color.Red;
            this.flapsLeverVerticalProgressBar.Location = new System.Drawing.Point(677, 468);
            this.flapsLeverVerticalProgressBar.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.flapsLeverVerticalProgressBar.Maximum = 4096;
            this.flapsLeverVerticalProgressBar.Name = "flapsLeverVerticalProgressBar";
            this.flapsLeverVerticalProgressBar.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.flapsLeverVerticalProgressBar.RightToLeftLayout = true;
            this.flapsLeverVerticalProgressBar.Size = new System.Drawing.Size(13, 193);
            this.flapsLeverVerticalProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.flapsLeverVerticalProgressBar.TabIndex = 32;
            // throttle1ResultLabel
            this.throttle1ResultLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.throttle1ResultLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.throttle1ResultLabel.Location = new System.Drawing.Point(175, 756);
            this.throttle1ResultLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.throttle1ResultLabel.Name = "throttle1ResultLabel";
            this.throttle1ResultLabel.Size = new System.Drawing.Size(99, 22);
            this.throttle1ResultLabel.TabIndex = 92;
            this.throttle1ResultLabel.Text = "0xABCDE";
            this.throttle1ResultLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // autopilotTrimInhibitCheckBox
            this.autopilotTrimInhibitCheckBox.AutoSize = true;
            this.autopilotTrimInhibitCheckBox.Location = new System.Drawing.Point(46, 429);
            this.autopilotTrimInhibitCheckBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.autopilotTrimInhibitCheckBox.Name = "autopilotTrimInhibitCheckBox";
            this.autopilotTrimInhibitCheckBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.autopilotTrimInhibitCheckBox.Size = new System.Drawing.Size(128, 24);
            this.autopilotTrimInhibitCheckBox.TabIndex = 91;
            this.autopilotTrimInhibitCheckBox.Text = "Stab Trim off";
            this.autopilotTrimInhibitCheckBox.UseVisualStyleBackColor = true;
            this.autopilotTrimInhibitCheckBox.CheckedChanged += new System.EventHandler(this.TrimInibit_CheckboxTicked);
            // label4
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(3, 548);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(149, 20);
            this.label4.TabIndex = 90;
            this.label4.Text = "Stab Trim intensity";
            // stabTrimIntensHighLabel
            this.stabTrimIntensHighLabel.AutoSize = true;
            this.stabTrimIntensHighLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stabTrimIntensHighLabel.Location = new System.Drawing.Point(149, 630);
            this.stabTrimIntensHighLabel.Name = "stabTrimIntensHighLabel";
            this.stabTrimIntensHighLabel.Size = new System.Drawing.Size(40, 20);
            this.stabTrimIntensHighLabel.TabIndex = 89;
            this.stabTrimIntensHighLabel.Text = "high";
            // stabTrimIntensLowLabel
            this.stabTrimIntensLowLabel.AutoSize = true;
            this.stabTrimIntensLowLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stabTrimIntensLowLabel.Location = new System.Drawing.Point(149, 458);
            this.stabTrimIntensLowLabel.Name = "stabTrimIntensLowLabel";
            this.stabTrimIntensLowLabel.Size = new System.Drawing.Size(34, 20);
            this.stabTrimIntensLowLabel.TabIndex = 88;
            this.stabTrimIntensLowLabel.Text = "low";
            // stabTrimIntensityTrackBar
            this.stabTrimIntensityTrackBar.Location = new System.Drawing.Point(151, 475);
            this.stabTrimIntensityTrackBar.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.stabTrimIntensityTrackBar.Maximum = 205;
            this.stabTrimIntensityTrackBar.Name = "stabTrimIntensityTrackBar";
            this.stabTrimIntensityTrackBar.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.stabTrimIntensityTrackBar.Size = new System.Drawing.Size(56, 162);
            this.stabTrimIntensityTrackBar.TabIndex = 87;
            this.stabTrimIntensityTrackBar.Scroll += new System.EventHandler(this.StabTrimIntensityChanged);
            // throttleLever2degreesPerSecLabel
            this.throttleLever2degreesPerSecLabel.AutoSize = true;
            this.throttleLever2degreesPerSecLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.throttleLever2degreesPerSecLabel.Location = new System.Drawing.Point(544, 635);
            this.throttleLever2degreesPerSecLabel.Name = "throttleLever2degreesPerSecLabel";
            this.throttleLever2degreesPerSecLabel.Size = new System.Drawing.Size(66, 20);
            this.throttleLever2degreesPerSecLabel.TabIndex = 86;
            this.throttleLever2degreesPerSecLabel.Text = "00.0 °/s";
            // throttleLever1degreesPerSecLabel
            this.throttleLever1degreesPerSecLabel.AutoSize = true;
            this.throttleLever1degreesPerSecLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.throttleLever1degreesPerSecLabel.Location = new System.Drawing.Point(461, 635);
            this.throttleLever1degreesPerSecLabel.Name = "throttleLever1degreesPerSecLabel";
            this.throttleLever1degreesPerSecLabel.Size = new System.Drawing.Size(66, 20);
            this.throttleLever1degreesPerSecLabel.TabIndex = 85;
            this.throttleLever1degreesPerSecLabel.Text = "00.0 °/s";
            // throttleLever2DegreesLabel
            this.throttleLever2DegreesLabel.AutoSize = true;
            this.throttleLever2DegreesLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.throttleLever2DegreesLabel.Location = new System.Drawing.Point(559, 598);
            this.throttleLever2DegreesLabel.Name = "throttleLever2DegreesLabel";
            this.throttleLever2DegreesLabel.Size = new System.Drawing.Size(52, 20);
            this.throttleLever2DegreesLabel.TabIndex = 84;
            this.throttleLever2DegreesLabel.Text = "00.0 °";
            // throttleLever1DegreesLabel
            this.throttleLever1DegreesLabel.AutoSize = true;
            this.throttleLever1DegreesLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.throttleLever1DegreesLabel.Location = new System.Drawing.Point(461, 598);
            this.throttleLever1DegreesLabel.Name = "throttleLever1DegreesLabel";
            this.throttleLever1DegreesLabel.Size = new System.Drawing.Size(52, 20);
            this.throttleLever1DegreesLabel.TabIndex = 83;
            this.throttleLever1DegreesLabel.Text = "00.0 °";
            // pmdgTestButton
            this.pmdgTestButton.Location = new System.Drawing.Point(7, 317);
            this.pmdgTestButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pmdgTestButton.Name = "pmdgTestButton";
            this.pmdgTestButton.Size = new System.Drawing.Size(125, 46);
            this.pmdgTestButton.TabIndex = 82;
            this.pmdgTestButton.Text = "Test";
            this.pmdgTestButton.UseVisualStyleBackColor = true;
            this.pmdgTestButton.Visible = false;
            this.pmdgTestButton.Click += new System.EventHandler(this.pmdgTestClick);
            // calibrationStatusLabel
            this.calibrationStatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.calibrationStatusLabel.Image = ((System.Drawing.Image)(resources.GetObject("calibrationStatusLabel.Image")));
            this.calibrationStatusLabel.Location = new System.Drawing.Point(716, 356);
            this.calibrationStatusLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.calibrationStatusLabel.Name = "calibrationStatusLabel";
            this.calibrationStatusLabel.Size = new System.Drawing.Size(384, 86);
            this.calibrationStatusLabel.TabIndex = 81;
            this.calibrationStatusLabel.Text = "                       ";
            // idleThrottleLever2Label
            this.idleThrottleLever2Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.idleThrottleLever2Label.Image = global::JalsaTor.Properties.Resources.led_green_off_klein;
            this.idleThrottleLever2Label.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.idleThrottleLever2Label.Location = new System.Drawing.Point(609, 782);
            this.idleThrottleLever2Label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.idleThrottleLever2Label.Name = "idleThrottleLever2Label";
            this.idleThrottleLever2Label.Size = new System.Drawing.Size(87, 26);
            this.idleThrottleLever2Label.TabIndex = 78;
            this.idleThrottleLever2Label.Text = "Idle";
            this.idleThrottleLever2Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // idleThrottleLever1Label
            this.idleThrottleLever1Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.idleThrottleLever1Label.Image = global::JalsaTor.Properties.Resources.led_green_off_klein;
            this.idleThrottleLever1Label.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.idleThrottleLever1Label.Location = new System.Drawing.Point(376, 782);
            this.idleThrottleLever1Label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.idleThrottleLever1Label.Name = "idleThrottleLever1Label";
            this.idleThrottleLever1Label.Size = new System.Drawing.Size(87, 26);
            this.idleThrottleLever1Label.TabIndex = 77;
            this.idleThrottleLever1Label.Text = "Idle";
            this.idleThrottleLever1Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // seldenoInputsGroupBox
            this.seldenoInputsGroupBox.Controls.Add(this.trimResultLabel);
            this.seldenoInputsGroupBox.Controls.Add(this.trimDownInputValueLabel);
            this.seldenoInputsGroupBox.Controls.Add(this.trimUpInputValueLabel);
            this.seldenoInputsGroupBox.Controls.Add(this.comboBox20);
            this.seldenoInputsGroupBox.Controls.Add(this.autoThrustCMDStatusLabel);
            this.seldenoInputsGroupBox.Controls.Add(this.trimComboBox);
            this.seldenoInputsGroupBox.Controls.Add(this.autopilotCMDComboBox);
            this.seldenoInputsGroupBox.Controls.Add(this.trimDownLabel);
            this.seldenoInputsGroupBox.Controls.Add(this.trimUpLabel);
            this.seldenoInputsGroupBox.Controls.Add(this.autopilotCMDStatusLabel);
            this.seldenoInputsGroupBox.Location = new System.Drawing.Point(8, 207);
            this.seldenoInputsGroupBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.seldenoInputsGroupBox.Name = "seldenoInputsGroupBox";
            this.seldenoInputsGroupBox.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.seldenoInputsGroupBox.Size = new System.Drawing.Size(1097, 102);
            this.seldenoInputsGroupBox.TabIndex = 76;
            this.seldenoInputsGroupBox.TabStop = false;
            this.seldenoInputsGroupBox.Text = "PRIRATOR TQ Inputs";
            // trimResultLabel
            this.trimResultLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.trimResultLabel.Location = new System.Drawing.Point(775, 41);
            this.trimResultLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.trimResultLabel.Name = "trimResultLabel";
            this.trimResultLabel.Size = new System.Drawing.Size(172, 23);
            this.trimResultLabel.TabIndex = 86;
            this.trimResultLabel.Text = "0xABCDEF";
            this.trimResultLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // trimDownInputValueLabel
            this.trimDownInputValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.trimDownInputValueLabel.Location = new System.Drawing.Point(945, 54);
            this.trimDownInputValueLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.trimDownInputValueLabel.Name = "trimDownInputValueLabel";
            this.trimDownInputValueLabel.Size = new System.Drawing.Size(143, 21);
            this.trimDownInputValueLabel.TabIndex = 85;
            this.trimDownInputValueLabel.Text = " Trim down:";
            // trimUpInputValueLabel
            this.trimUpInputValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.trimUpInputValueLabel.Location = new System.Drawing.Point(949, 31);
            this.trimUpInputValueLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.trimUpInputValueLabel.Name = "trimUpInputValueLabel";
            this.trimUpInputValueLabel.Size = new System.Drawing.Size(140, 23);
            this.trimUpInputValueLabel.TabIndex = 84;
            this.trimUpInputValueLabel.Text = "Trim up:";
            // comboBox20
            this.comboBox20.BackColor = System.Drawing.SystemColors.Control;
            this.comboBox20.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox20.FormattingEnabled = true;
            this.comboBox20.Items.AddRange(new object[] {
            "Offset"});
            this.comboBox20.Location = new System.Drawing.Point(195, 55);
            this.comboBox20.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.comboBox20.Name = "comboBox20";
            this.comboBox20.Size = new System.Drawing.Size(93, 25);
            this.comboBox20.TabIndex = 78;
            this.comboBox20.Visible = false;
            // autoThrustCMDStatusLabel
            this.autoThrustCMDStatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.autoThrustCMDStatusLabel.Image = global::JalsaTor.Properties.Resources.led_green_off_klein;
            this.autoThrustCMDStatusLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.autoThrustCMDStatusLabel.Location = new System.Drawing.Point(8, 55);
            this.autoThrustCMDStatusLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.autoThrustCMDStatusLabel.Name = "autoThrustCMDStatusLabel";
            this.autoThrustCMDStatusLabel.Size = new System.Drawing.Size(187, 26);
            this.autoThrustCMDStatusLabel.TabIndex = 77;
            this.autoThrustCMDStatusLabel.Text = "A/T CMD Status";
            this.autoThrustCMDStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // trimComboBox
            this.trimComboBox.BackColor = System.Drawing.SystemColors.Control;
            this.trimComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.trimComboBox.FormattingEnabled = true;
            this.trimComboBox.Items.AddRange(new object[] {
            "Auto",
            "Offset",
            "Button"});
            this.trimComboBox.Location = new System.Drawing.Point(672, 39);
            this.trimComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.trimComboBox.Name = "trimComboBox";
            this.trimComboBox.Size = new System.Drawing.Size(100, 25);
            this.trimComboBox.TabIndex = 75;
            this.trimComboBox.Text = "Auto";
            this.tqInputToolTip.SetToolTip(this.trimComboBox, resources.GetString("trimComboBox.ToolTip"));
            this.trimComboBox.SelectedIndexChanged += new System.EventHandler(this.trimUpBoxSelectionChanged);
            // autopilotCMDComboBox
            this.autopilotCMDComboBox.BackColor = System.Drawing.SystemColors.Control;
            this.autopilotCMDComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.autopilotCMDComboBox.FormattingEnabled = true;
            this.autopilotCMDComboBox.Items.AddRange(new object[] {
            "Offset"});
            this.autopilotCMDComboBox.Location = new System.Drawing.Point(195, 28);
            this.autopilotCMDComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.autopilotCMDComboBox.Name = "autopilotCMDComboBox";
            this.autopilotCMDComboBox.Size = new System.Drawing.Size(93, 25);
            this.autopilotCMDComboBox.TabIndex = 74;
            this.autopilotCMDComboBox.Visible = false;
            // trimDownLabel
            this.trimDownLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.trimDownLabel.Image = global::JalsaTor.Properties.Resources.led_green_off_klein;
            this.trimDownLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.trimDownLabel.Location = new System.Drawing.Point(485, 55);
            this.trimDownLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.trimDownLabel.Name = "trimDownLabel";
            this.trimDownLabel.Size = new System.Drawing.Size(187, 26);
            this.trimDownLabel.TabIndex = 64;
            this.trimDownLabel.Text = "Trim Down";
            this.trimDownLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // trimUpLabel
            this.trimUpLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.trimUpLabel.Image = global::JalsaTor.Properties.Resources.led_green_off_klein;
            this.trimUpLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.trimUpLabel.Location = new System.Drawing.Point(485, 28);
            this.trimUpLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.trimUpLabel.Name = "trimUpLabel";
            this.trimUpLabel.Size = new System.Drawing.Size(187, 26);
            this.trimUpLabel.TabIndex = 63;
            this.trimUpLabel.Text = "Trim Up";
            this.trimUpLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // autopilotCMDStatusLabel
            this.autopilotCMDStatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.autopilotCMDStatusLabel.Image = global::JalsaTor.Properties.Resources.led_green_off_klein;
            this.autopilotCMDStatusLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.autopilotCMDStatusLabel.Location = new System.Drawing.Point(8, 28);
            this.autopilotCMDStatusLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.autopilotCMDStatusLabel.Name = "autopilotCMDStatusLabel";
            this.autopilotCMDStatusLabel.Size = new System.Drawing.Size(187, 26);
            this.autopilotCMDStatusLabel.TabIndex = 62;
            this.autopilotCMDStatusLabel.Text = "A/P CMD Status";
            this.autopilotCMDStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // seldenoOutputsGroupBox
            this.seldenoOutputsGroupBox.BackColor = System.Drawing.SystemColors.Control;
            this.seldenoOutputsGroupBox.Controls.Add(this.comboBox19);
            this.seldenoOutputsGroupBox.Controls.Add(this.comboBox18);
            this.seldenoOutputsGroupBox.Controls.Add(this.parkingBrakeComboBox1);
            this.seldenoOutputsGroupBox.Controls.Add(this.comboBox17);
            this.seldenoOutputsGroupBox.Controls.Add(this.comboBox11);
            this.seldenoOutputsGroupBox.Controls.Add(this.comboBox10);
            this.seldenoOutputsGroupBox.Controls.Add(this.comboBox9);
            this.seldenoOutputsGroupBox.Controls.Add(this.comboBox8);
            this.seldenoOutputsGroupBox.Controls.Add(this.atDisconnect1ComboBox);
            this.seldenoOutputsGroupBox.Controls.Add(this.toGa2SwitchComboBox);
            this.seldenoOutputsGroupBox.Controls.Add(this.comboBox5);
            this.seldenoOutputsGroupBox.Controls.Add(this.comboBox4);
            this.seldenoOutputsGroupBox.Controls.Add(this.toGa1SwitchComboBox);
            this.seldenoOutputsGroupBox.Controls.Add(this.parkingBrakeComboBox);
            this.seldenoOutputsGroupBox.Controls.Add(this.stabTrimAPNormLabel);
            this.seldenoOutputsGroupBox.Controls.Add(this.hornCutoutLabel);
            this.seldenoOutputsGroupBox.Controls.Add(this.stabTrimElecNormLabel);
            this.seldenoOutputsGroupBox.Controls.Add(this.fuelCutOff2Label);
            this.seldenoOutputsGroupBox.Controls.Add(this.fuelCutOff1Label);
            this.seldenoOutputsGroupBox.Controls.Add(this.atDisconnect2Label);
            this.seldenoOutputsGroupBox.Controls.Add(this.atDisconnect1Label);
            this.seldenoOutputsGroupBox.Controls.Add(this.togaSwitch2Label);
            this.seldenoOutputsGroupBox.Controls.Add(this.parkingBrakeLabel);
            this.seldenoOutputsGroupBox.Controls.Add(this.togaSwitch1Label);
            this.seldenoOutputsGroupBox.Location = new System.Drawing.Point(7, 26);
            this.seldenoOutputsGroupBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.seldenoOutputsGroupBox.Name = "seldenoOutputsGroupBox";
            this.seldenoOutputsGroupBox.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.seldenoOutputsGroupBox.Size = new System.Drawing.Size(1099, 178);
            this.seldenoOutputsGroupBox.TabIndex = 75;
            this.seldenoOutputsGroupBox.TabStop = false;
            this.seldenoOutputsGroupBox.Text = "PRIRATOR TQ Outputs";
            // comboBox19
            this.comboBox19.BackColor = System.Drawing.SystemColors.Control;
            this.comboBox19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox19.FormattingEnabled = true;
            this.comboBox19.ItemHeight = 17;
            this.comboBox19.Items.AddRange(new object[] {
            "U8",
            "U16",
            "U32",
            "U64",
            "S8",
            "S16",
            "S32",
            "S64"});
            this.comboBox19.Location = new System.Drawing.Point(873, 23);
            this.comboBox19.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.comboBox19.Name = "comboBox19";
            this.comboBox19.Size = new System.Drawing.Size(61, 25);
            this.comboBox19.TabIndex = 84;
            this.comboBox19.Text = "U32";
            this.comboBox19.Visible = false;
            // comboBox18
            this.comboBox18.BackColor = System.Drawing.SystemColors.Control;
            this.comboBox18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox18.FormattingEnabled = true;
            this.comboBox18.ItemHeight = 17;
            this.comboBox18.Items.AddRange(new object[] {
            "U8",
            "U16",
            "U32",
            "S8",
            "S16",
            "S32"});
            this.comboBox18.Location = new System.Drawing.Point(388, 23);
            this.comboBox18.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.comboBox18.Name = "comboBox18";
            this.comboBox18.Size = new System.Drawing.Size(61, 25);
            this.comboBox18.TabIndex = 83;
            this.comboBox18.Text = "U32";
            this.comboBox18.Visible = false;
            // parkingBrakeComboBox1
            this.parkingBrakeComboBox1.BackColor = System.Drawing.SystemColors.Control;
            this.parkingBrakeComboBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.parkingBrakeComboBox1.FormattingEnabled = true;
            this.parkingBrakeComboBox1.ItemHeight = 17;
            this.parkingBrakeComboBox1.Items.AddRange(new object[] {
            "0xFFFFF"});
            this.parkingBrakeComboBox1.Location = new System.Drawing.Point(296, 23);
            this.parkingBrakeComboBox1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.parkingBrakeComboBox1.Name = "parkingBrakeComboBox1";
            this.parkingBrakeComboBox1.Size = new System.Drawing.Size(85, 25);
            this.parkingBrakeComboBox1.TabIndex = 80;
            this.parkingBrakeComboBox1.Text = "0xFFFFF";
            this.parkingBrakeComboBox1.Visible = false;
            // comboBox17
            this.comboBox17.BackColor = System.Drawing.SystemColors.Control;
            this.comboBox17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox17.FormattingEnabled = true;
            this.comboBox17.ItemHeight = 17;
            this.comboBox17.Items.AddRange(new object[] {
            "Auto",
            "Offset",
            "Button"});
            this.comboBox17.Location = new System.Drawing.Point(780, 23);
            this.comboBox17.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.comboBox17.Name = "comboBox17";
            this.comboBox17.Size = new System.Drawing.Size(85, 25);
            this.comboBox17.TabIndex = 81;
            this.comboBox17.Text = "Auto";
            this.comboBox17.Visible = false;
            // comboBox11
            this.comboBox11.BackColor = System.Drawing.SystemColors.Control;
            this.comboBox11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox11.FormattingEnabled = true;
            this.comboBox11.ItemHeight = 17;
            this.comboBox11.Items.AddRange(new object[] {
            "Auto",
            "Offset",
            "Button"});
            this.comboBox11.Location = new System.Drawing.Point(680, 137);
            this.comboBox11.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.comboBox11.Name = "comboBox11";
            this.comboBox11.Size = new System.Drawing.Size(93, 25);
            this.comboBox11.TabIndex = 79;
            this.comboBox11.Text = "Auto";
            this.comboBox11.Visible = false;
            // comboBox10
            this.comboBox10.BackColor = System.Drawing.SystemColors.Control;
            this.comboBox10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox10.FormattingEnabled = true;
            this.comboBox10.ItemHeight = 17;
            this.comboBox10.Items.AddRange(new object[] {
            "Auto",
            "Offset",
            "Button"});
            this.comboBox10.Location = new System.Drawing.Point(680, 108);
            this.comboBox10.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.comboBox10.Name = "comboBox10";
            this.comboBox10.Size = new System.Drawing.Size(93, 25);
            this.comboBox10.TabIndex = 78;
            this.comboBox10.Text = "Auto";
            this.comboBox10.Visible = false;
            // comboBox9
            this.comboBox9.BackColor = System.Drawing.SystemColors.Control;
            this.comboBox9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox9.FormattingEnabled = true;
            this.comboBox9.ItemHeight = 17;
            this.comboBox9.Items.AddRange(new object[] {
            "Auto",
            "Offset",
            "Button"});
            this.comboBox9.Location = new System.Drawing.Point(680, 80);
            this.comboBox9.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.comboBox9.Name = "comboBox9";
            this.comboBox9.Size = new System.Drawing.Size(93, 25);
            this.comboBox9.TabIndex = 77;
            this.comboBox9.Text = "Auto";
            this.comboBox9.Visible = false;
            // comboBox8
            this.comboBox8.BackColor = System.Drawing.SystemColors.Control;
            this.comboBox8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox8.FormattingEnabled = true;
            this.comboBox8.ItemHeight = 17;
            this.comboBox8.Items.AddRange(new object[] {
            "Auto",
            "Offset",
            "Button"});
            this.comboBox8.Location = new System.Drawing.Point(196, 137);
            this.comboBox8.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.comboBox8.Name = "comboBox8";
            this.comboBox8.Size = new System.Drawing.Size(93, 25);
            this.comboBox8.TabIndex = 76;
            this.comboBox8.Text = "Auto";
            this.comboBox8.Visible = false;
            // atDisconnect1ComboBox
            this.atDisconnect1ComboBox.BackColor = System.Drawing.SystemColors.Control;
            this.atDisconnect1ComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.atDisconnect1ComboBox.FormattingEnabled = true;
            this.atDisconnect1ComboBox.ItemHeight = 17;
            this.atDisconnect1ComboBox.Location = new System.Drawing.Point(196, 108);
            this.atDisconnect1ComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.atDisconnect1ComboBox.Name = "atDisconnect1ComboBox";
            this.atDisconnect1ComboBox.Size = new System.Drawing.Size(93, 25);
            this.atDisconnect1ComboBox.TabIndex = 75;
            this.atDisconnect1ComboBox.Text = "Auto";
            this.atDisconnect1ComboBox.Visible = false;
            // toGa2SwitchComboBox
            this.toGa2SwitchComboBox.BackColor = System.Drawing.SystemColors.Control;
            this.toGa2SwitchComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toGa2SwitchComboBox.FormattingEnabled = true;
            this.toGa2SwitchComboBox.ItemHeight = 17;
            this.toGa2SwitchComboBox.Items.AddRange(new object[] {
            "Auto",
            "Offset",
            "Button"});
            this.toGa2SwitchComboBox.Location = new System.Drawing.Point(196, 80);
            this.toGa2SwitchComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.toGa2SwitchComboBox.Name = "toGa2SwitchComboBox";
            this.toGa2SwitchComboBox.Size = new System.Drawing.Size(93, 25);
            this.toGa2SwitchComboBox.TabIndex = 74;
            this.toGa2SwitchComboBox.Text = "Auto";
            this.toGa2SwitchComboBox.Visible = false;
            // comboBox5
            this.comboBox5.BackColor = System.Drawing.SystemColors.Control;
            this.comboBox5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox5.FormattingEnabled = true;
            this.comboBox5.ItemHeight = 17;
            this.comboBox5.Items.AddRange(new object[] {
            "Auto",
            "Offset",
            "Button"});
            this.comboBox5.Location = new System.Drawing.Point(680, 52);
            this.comboBox5.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.comboBox5.Name = "comboBox5";
            this.comboBox5.Size = new System.Drawing.Size(93, 25);
            this.comboBox5.TabIndex = 73;
            this.comboBox5.Text = "Auto";
            this.comboBox5.Visible = false;
            // comboBox4
            this.comboBox4.BackColor = System.Drawing.SystemColors.Control;
            this.comboBox4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox4.FormattingEnabled = true;
            this.comboBox4.ItemHeight = 17;
            this.comboBox4.Items.AddRange(new object[] {
            "Auto",
            "Offset",
            "Button"});
            this.comboBox4.Location = new System.Drawing.Point(680, 23);
            this.comboBox4.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.comboBox4.Name = "comboBox4";
            this.comboBox4.Size = new System.Drawing.Size(93, 25);
            this.comboBox4.TabIndex = 72;
            this.comboBox4.Text = "Auto";
            this.comboBox4.Visible = false;
            // toGa1SwitchComboBox
            this.toGa1SwitchComboBox.BackColor = System.Drawing.SystemColors.Control;
            this.toGa1SwitchComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toGa1SwitchComboBox.FormattingEnabled = true;
            this.toGa1SwitchComboBox.Items.AddRange(new object[] {
            "Auto",
            "Offset",
            "Button"});
            this.toGa1SwitchComboBox.Location = new System.Drawing.Point(196, 52);
            this.toGa1SwitchComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.toGa1SwitchComboBox.Name = "toGa1SwitchComboBox";
            this.toGa1SwitchComboBox.Size = new System.Drawing.Size(93, 25);
            this.toGa1SwitchComboBox.TabIndex = 71;
            this.toGa1SwitchComboBox.Text = "Auto";
            this.toGa1SwitchComboBox.Visible = false;
            // parkingBrakeComboBox
            this.parkingBrakeComboBox.BackColor = System.Drawing.SystemColors.Control;
            this.parkingBrakeComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.parkingBrakeComboBox.FormattingEnabled = true;
            this.parkingBrakeComboBox.ItemHeight = 17;
            this.parkingBrakeComboBox.Items.AddRange(new object[] {
            "Auto",
            "Offset",
            "Button"});
            this.parkingBrakeComboBox.Location = new System.Drawing.Point(196, 23);
            this.parkingBrakeComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.parkingBrakeComboBox.Name = "parkingBrakeComboBox";
            this.parkingBrakeComboBox.Size = new System.Drawing.Size(93, 25);
            this.parkingBrakeComboBox.TabIndex = 70;
            this.parkingBrakeComboBox.Text = "Button";
            this.parkingBrakeComboBox.Visible = false;
            // stabTrimAPNormLabel
            this.stabTrimAPNormLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stabTrimAPNormLabel.Image = ((System.Drawing.Image)(resources.GetObject("stabTrimAPNormLabel.Image")));
            this.stabTrimAPNormLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.stabTrimAPNormLabel.Location = new System.Drawing.Point(487, 106);
            this.stabTrimAPNormLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.stabTrimAPNormLabel.Name = "stabTrimAPNormLabel";
            this.stabTrimAPNormLabel.Size = new System.Drawing.Size(191, 32);
            this.stabTrimAPNormLabel.TabIndex = 69;
            this.stabTrimAPNormLabel.Text = "Stabtrim AP norm";
            this.stabTrimAPNormLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // hornCutoutLabel
            this.hornCutoutLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.hornCutoutLabel.Image = ((System.Drawing.Image)(resources.GetObject("hornCutoutLabel.Image")));
            this.hornCutoutLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.hornCutoutLabel.Location = new System.Drawing.Point(487, 137);
            this.hornCutoutLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.hornCutoutLabel.Name = "hornCutoutLabel";
            this.hornCutoutLabel.Size = new System.Drawing.Size(191, 28);
            this.hornCutoutLabel.TabIndex = 68;
            this.hornCutoutLabel.Text = "Horn cutout";
            this.hornCutoutLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // stabTrimElecNormLabel
            this.stabTrimElecNormLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stabTrimElecNormLabel.Image = ((System.Drawing.Image)(resources.GetObject("stabTrimElecNormLabel.Image")));
            this.stabTrimElecNormLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.stabTrimElecNormLabel.Location = new System.Drawing.Point(487, 80);
            this.stabTrimElecNormLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.stabTrimElecNormLabel.Name = "stabTrimElecNormLabel";
            this.stabTrimElecNormLabel.Size = new System.Drawing.Size(191, 30);
            this.stabTrimElecNormLabel.TabIndex = 67;
            this.stabTrimElecNormLabel.Text = "Stabtrim elec norm";
            this.stabTrimElecNormLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // fuelCutOff2Label
            this.fuelCutOff2Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fuelCutOff2Label.Image = ((System.Drawing.Image)(resources.GetObject("fuelCutOff2Label.Image")));
            this.fuelCutOff2Label.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.fuelCutOff2Label.Location = new System.Drawing.Point(487, 52);
            this.fuelCutOff2Label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.fuelCutOff2Label.Name = "fuelCutOff2Label";
            this.fuelCutOff2Label.Size = new System.Drawing.Size(191, 31);
            this.fuelCutOff2Label.TabIndex = 66;
            this.fuelCutOff2Label.Text = "Fuel Cutoff 2";
            this.fuelCutOff2Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // fuelCutOff1Label
            this.fuelCutOff1Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fuelCutOff1Label.Image = ((System.Drawing.Image)(resources.GetObject("fuelCutOff1Label.Image")));
            this.fuelCutOff1Label.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.fuelCutOff1Label.Location = new System.Drawing.Point(487, 22);
            this.fuelCutOff1Label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.fuelCutOff1Label.Name = "fuelCutOff1Label";
            this.fuelCutOff1Label.Size = new System.Drawing.Size(191, 32);
            this.fuelCutOff1Label.TabIndex = 65;
            this.fuelCutOff1Label.Text = "Fuel Cutoff 1";
            this.fuelCutOff1Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // atDisconnect2Label
            this.atDisconnect2Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.atDisconnect2Label.Image = ((System.Drawing.Image)(resources.GetObject("atDisconnect2Label.Image")));
            this.atDisconnect2Label.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.atDisconnect2Label.Location = new System.Drawing.Point(7, 137);
            this.atDisconnect2Label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.atDisconnect2Label.Name = "atDisconnect2Label";
            this.atDisconnect2Label.Size = new System.Drawing.Size(187, 28);
            this.atDisconnect2Label.TabIndex = 64;
            this.atDisconnect2Label.Text = "A/T Disconnect 2";
            this.atDisconnect2Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // atDisconnect1Label
            this.atDisconnect1Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.atDisconnect1Label.Image = ((System.Drawing.Image)(resources.GetObject("atDisconnect1Label.Image")));
            this.atDisconnect1Label.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.atDisconnect1Label.Location = new System.Drawing.Point(7, 107);
            this.atDisconnect1Label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.atDisconnect1Label.Name = "atDisconnect1Label";
            this.atDisconnect1Label.Size = new System.Drawing.Size(187, 30);
            this.atDisconnect1Label.TabIndex = 63;
            this.atDisconnect1Label.Text = "A/T Disconnect 1";
            this.atDisconnect1Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // togaSwitch2Label
            this.togaSwitch2Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.togaSwitch2Label.Image = global::JalsaTor.Properties.Resources.led_red_off;
            this.togaSwitch2Label.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.togaSwitch2Label.Location = new System.Drawing.Point(7, 79);
            this.togaSwitch2Label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.togaSwitch2Label.Name = "togaSwitch2Label";
            this.togaSwitch2Label.Size = new System.Drawing.Size(187, 30);
            this.togaSwitch2Label.TabIndex = 62;
            this.togaSwitch2Label.Text = "Toga Switch 2";
            this.togaSwitch2Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // parkingBrakeLabel
            this.parkingBrakeLabel.BackColor = System.Drawing.SystemColors.Control;
            this.parkingBrakeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.parkingBrakeLabel.Image = global::JalsaTor.Properties.Resources.led_red_off;
            this.parkingBrakeLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.parkingBrakeLabel.Location = new System.Drawing.Point(7, 26);
            this.parkingBrakeLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.parkingBrakeLabel.Name = "parkingBrakeLabel";
            this.parkingBrakeLabel.Size = new System.Drawing.Size(187, 26);
            this.parkingBrakeLabel.TabIndex = 61;
            this.parkingBrakeLabel.Text = "Parking brake";
            this.parkingBrakeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // togaSwitch1Label
            this.togaSwitch1Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.togaSwitch1Label.Image = global::JalsaTor.Properties.Resources.led_red_off;
            this.togaSwitch1Label.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.togaSwitch1Label.Location = new System.Drawing.Point(7, 52);
            this.togaSwitch1Label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.togaSwitch1Label.Name = "togaSwitch1Label";
            this.togaSwitch1Label.Size = new System.Drawing.Size(187, 31);
            this.togaSwitch1Label.TabIndex = 60;
            this.togaSwitch1Label.Text = "Toga Switch 1";
            this.togaSwitch1Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // actualTrimValueLabel
            this.actualTrimValueLabel.AutoSize = true;
            this.actualTrimValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.actualTrimValueLabel.Location = new System.Drawing.Point(241, 458);
            this.actualTrimValueLabel.Name = "actualTrimValueLabel";
            this.actualTrimValueLabel.Size = new System.Drawing.Size(18, 20);
            this.actualTrimValueLabel.TabIndex = 74;
            this.actualTrimValueLabel.Text = "0";
            // label16
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(211, 569);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(27, 20);
            this.label16.TabIndex = 73;
            this.label16.Text = "10";
            // label15
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(212, 612);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(27, 20);
            this.label15.TabIndex = 72;
            this.label15.Text = "15";
            // label14
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(212, 527);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(18, 20);
            this.label14.TabIndex = 71;
            this.label14.Text = "5";
            // label13
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(212, 484);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(18, 20);
            this.label13.TabIndex = 70;
            this.label13.Text = "0";
            // label12
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(721, 645);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(27, 20);
            this.label12.TabIndex = 69;
            this.label12.Text = "40";
            // label11
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(721, 623);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(27, 20);
            this.label11.TabIndex = 68;
            this.label11.Text = "30";
            // label10
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(721, 603);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(27, 20);
            this.label10.TabIndex = 67;
            this.label10.Text = "25";
            // label9
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(721, 581);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(27, 20);
            this.label9.TabIndex = 66;
            this.label9.Text = "15";
            // label8
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(721, 560);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(27, 20);
            this.label8.TabIndex = 65;
            this.label8.Text = "10";
            // label7
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(721, 540);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(18, 20);
            this.label7.TabIndex = 64;
            this.label7.Text = "5";
            // label5
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(721, 513);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(18, 20);
            this.label5.TabIndex = 63;
            this.label5.Text = "2";
            // label3
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(721, 487);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(18, 20);
            this.label3.TabIndex = 62;
            this.label3.Text = "1";
            // label1
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(721, 465);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(30, 20);
            this.label1.TabIndex = 61;
            this.label1.Text = "Up";
            // flapsValueLabel
            this.flapsValueLabel.AutoSize = true;
            this.flapsValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.flapsValueLabel.Location = new System.Drawing.Point(767, 548);
            this.flapsValueLabel.Name = "flapsValueLabel";
            this.flapsValueLabel.Size = new System.Drawing.Size(113, 20);
            this.flapsValueLabel.TabIndex = 60;
            this.flapsValueLabel.Text = "Flaps value: 0";
            // comboBox16
            this.comboBox16.BackColor = System.Drawing.SystemColors.Control;
            this.comboBox16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox16.FormattingEnabled = true;
            this.comboBox16.Items.AddRange(new object[] {
            "Auto",
            "Offset",
            "Axis"});
            this.comboBox16.Location = new System.Drawing.Point(4, 762);
            this.comboBox16.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.comboBox16.Name = "comboBox16";
            this.comboBox16.Size = new System.Drawing.Size(108, 25);
            this.comboBox16.TabIndex = 56;
            this.comboBox16.Text = "Auto";
            this.comboBox16.Visible = false;
            // comboBox15
            this.comboBox15.BackColor = System.Drawing.SystemColors.Control;
            this.comboBox15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox15.FormattingEnabled = true;
            this.comboBox15.Items.AddRange(new object[] {
            "Auto",
            "Offset",
            "Axis"});
            this.comboBox15.Location = new System.Drawing.Point(3, 796);
            this.comboBox15.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.comboBox15.Name = "comboBox15";
            this.comboBox15.Size = new System.Drawing.Size(108, 25);
            this.comboBox15.TabIndex = 55;
            this.comboBox15.Text = "Auto";
            this.comboBox15.Visible = false;
            // reverserLever2ComboBox
            this.reverserLever2ComboBox.BackColor = System.Drawing.SystemColors.Control;
            this.reverserLever2ComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.reverserLever2ComboBox.FormattingEnabled = true;
            this.reverserLever2ComboBox.Items.AddRange(new object[] {
            "Auto",
            "Offset",
            "",
            "Axis"});
            this.reverserLever2ComboBox.Location = new System.Drawing.Point(701, 325);
            this.reverserLever2ComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.reverserLever2ComboBox.Name = "reverserLever2ComboBox";
            this.reverserLever2ComboBox.Size = new System.Drawing.Size(108, 25);
            this.reverserLever2ComboBox.TabIndex = 54;
            this.reverserLever2ComboBox.Text = "Auto";
            this.reverserLever2ComboBox.Visible = false;
            // reverserLever1ComboBox
            this.reverserLever1ComboBox.BackColor = System.Drawing.SystemColors.Control;
            this.reverserLever1ComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.reverserLever1ComboBox.FormattingEnabled = true;
            this.reverserLever1ComboBox.Items.AddRange(new object[] {
            "Auto",
            "Offset",
            "",
            "Axis"});
            this.reverserLever1ComboBox.Location = new System.Drawing.Point(259, 325);
            this.reverserLever1ComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.reverserLever1ComboBox.Name = "reverserLever1ComboBox";
            this.reverserLever1ComboBox.Size = new System.Drawing.Size(108, 25);
            this.reverserLever1ComboBox.TabIndex = 53;
            this.reverserLever1ComboBox.Text = "Auto";
            this.reverserLever1ComboBox.Visible = false;
            // flapsLeverComboBox
            this.flapsLeverComboBox.BackColor = System.Drawing.SystemColors.Control;
            this.flapsLeverComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.flapsLeverComboBox.FormattingEnabled = true;
            this.flapsLeverComboBox.Items.AddRange(new object[] {
            "Auto",
            "Offset",
            "",
            "Axis"});
            this.flapsLeverComboBox.Location = new System.Drawing.Point(777, 662);
            this.flapsLeverComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.flapsLeverComboBox.Name = "flapsLeverComboBox";
            this.flapsLeverComboBox.Size = new System.Drawing.Size(108, 25);
            this.flapsLeverComboBox.TabIndex = 52;
            this.flapsLeverComboBox.Text = "Auto";
            this.flapsLeverComboBox.Visible = false;
            this.flapsLeverComboBox.SelectedIndexChanged += new System.EventHandler(this.flapsLeverComboBoxChanged);
            // throttleLever1ComboBox
            this.throttleLever1ComboBox.BackColor = System.Drawing.SystemColors.Control;
            this.throttleLever1ComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.throttleLever1ComboBox.FormattingEnabled = true;
            this.throttleLever1ComboBox.Items.AddRange(new object[] {
            "Auto",
            "Offset",
            "",
            "Axis"});
            this.throttleLever1ComboBox.Location = new System.Drawing.Point(276, 752);
            this.throttleLever1ComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.throttleLever1ComboBox.Name = "throttleLever1ComboBox";
            this.throttleLever1ComboBox.Size = new System.Drawing.Size(108, 25);
            this.throttleLever1ComboBox.TabIndex = 43;
            this.throttleLever1ComboBox.Text = "Auto";
            this.throttleLever1ComboBox.SelectedIndexChanged += new System.EventHandler(this.throttle1LeverComboBoxChanged);
            // throttleLever2ComboBox
            this.throttleLever2ComboBox.BackColor = System.Drawing.SystemColors.Control;
            this.throttleLever2ComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.throttleLever2ComboBox.FormattingEnabled = true;
            this.throttleLever2ComboBox.Items.AddRange(new object[] {
            "Auto",
            "Offset",
            "",
            "Axis"});
            this.throttleLever2ComboBox.Location = new System.Drawing.Point(680, 752);
            this.throttleLever2ComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.throttleLever2ComboBox.Name = "throttleLever2ComboBox";
            this.throttleLever2ComboBox.Size = new System.Drawing.Size(108, 25);
            this.throttleLever2ComboBox.TabIndex = 42;
            this.throttleLever2ComboBox.Text = "Auto";
            this.throttleLever2ComboBox.SelectedIndexChanged += new System.EventHandler(this.throttle2LeverComboBoxChanged);
            // reverserLever2RawValueLabel
            this.reverserLever2RawValueLabel.AutoSize = true;
            this.reverserLever2RawValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.reverserLever2RawValueLabel.Location = new System.Drawing.Point(545, 359);
            this.reverserLever2RawValueLabel.Name = "reverserLever2RawValueLabel";
            this.reverserLever2RawValueLabel.Size = new System.Drawing.Size(18, 20);
            this.reverserLever2RawValueLabel.TabIndex = 39;
            this.reverserLever2RawValueLabel.Text = "0";
            this.reverserLever2RawValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // reverserLever1RawValueLabel
            this.reverserLever1RawValueLabel.AutoSize = true;
            this.reverserLever1RawValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.reverserLever1RawValueLabel.Location = new System.Drawing.Point(481, 359);
            this.reverserLever1RawValueLabel.Name = "reverserLever1RawValueLabel";
            this.reverserLever1RawValueLabel.Size = new System.Drawing.Size(18, 20);
            this.reverserLever1RawValueLabel.TabIndex = 38;
            this.reverserLever1RawValueLabel.Text = "0";
            this.reverserLever1RawValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // flapsLeverRawValueLabel
            this.flapsLeverRawValueLabel.AutoSize = true;
            this.flapsLeverRawValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.flapsLeverRawValueLabel.Location = new System.Drawing.Point(673, 446);
            this.flapsLeverRawValueLabel.Name = "flapsLeverRawValueLabel";
            this.flapsLeverRawValueLabel.Size = new System.Drawing.Size(18, 20);
            this.flapsLeverRawValueLabel.TabIndex = 37;
            this.flapsLeverRawValueLabel.Text = "0";
            // spoilerLeverRawValuelabel
            this.spoilerLeverRawValuelabel.AutoSize = true;
            this.spoilerLeverRawValuelabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.spoilerLeverRawValuelabel.Location = new System.Drawing.Point(355, 436);
            this.spoilerLeverRawValuelabel.Name = "spoilerLeverRawValuelabel";
            this.spoilerLeverRawValuelabel.Size = new System.Drawing.Size(18, 20);
            this.spoilerLeverRawValuelabel.TabIndex = 35;
            this.spoilerLeverRawValuelabel.Text = "0";
            // throttleLever2RawValueLabel
            this.throttleLever2RawValueLabel.AutoSize = true;
            this.throttleLever2RawValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.throttleLever2RawValueLabel.Location = new System.Drawing.Point(608, 416);
            this.throttleLever2RawValueLabel.Name = "throttleLever2RawValueLabel";
            this.throttleLever2RawValueLabel.Size = new System.Drawing.Size(18, 20);
            this.throttleLever2RawValueLabel.TabIndex = 34;
            this.throttleLever2RawValueLabel.Text = "0";
            // throttleLever1RawValueLabel
            this.throttleLever1RawValueLabel.AutoSize = true;
            this.throttleLever1RawValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.throttleLever1RawValueLabel.Location = new System.Drawing.Point(417, 416);
            this.throttleLever1RawValueLabel.Name = "throttleLever1RawValueLabel";
            this.throttleLever1RawValueLabel.Size = new System.Drawing.Size(18, 20);
            this.throttleLever1RawValueLabel.TabIndex = 33;
            this.throttleLever1RawValueLabel.Text = "0";
            // flapsLeverLabel
            this.flapsLeverLabel.AutoSize = true;
            this.flapsLeverLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.flapsLeverLabel.Location = new System.Drawing.Point(673, 663);
            this.flapsLeverLabel.Name = "flapsLeverLabel";
            this.flapsLeverLabel.Size = new System.Drawing.Size(97, 20);
            this.flapsLeverLabel.TabIndex = 31;
            this.flapsLeverLabel.Text = "Flaps Lever";
            // flapsLeverTrackBar
            this.flapsLeverTrackBar.BackColor = System.Drawing.SystemColors.Control;
            this.flapsLeverTrackBar.Location = new System.Drawing.Point(679, 458);
            this.flapsLeverTrackBar.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.flapsLeverTrackBar.Maximum = 4096;
            this.flapsLeverTrackBar.Name = "flapsLeverTrackBar";
            this.flapsLeverTrackBar.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.flapsLeverTrackBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.flapsLeverTrackBar.Size = new System.Drawing.Size(56, 213);
            this.flapsLeverTrackBar.TabIndex = 30;
            this.flapsLeverTrackBar.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.flapsLeverTrackBar.Value = 4095;
            // spoilerLeverLabel
            this.spoilerLeverLabel.AutoSize = true;
            this.spoilerLeverLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.spoilerLeverLabel.Location = new System.Drawing.Point(285, 663);
            this.spoilerLeverLabel.Name = "spoilerLeverLabel";
            this.spoilerLeverLabel.Size = new System.Drawing.Size(108, 20);
            this.spoilerLeverLabel.TabIndex = 28;
            this.spoilerLeverLabel.Text = "Spoiler Lever";
            // spoilerLeverTrackBar
            this.spoilerLeverTrackBar.Location = new System.Drawing.Point(345, 448);
            this.spoilerLeverTrackBar.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.spoilerLeverTrackBar.Maximum = 4096;
            this.spoilerLeverTrackBar.Name = "spoilerLeverTrackBar";
            this.spoilerLeverTrackBar.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.spoilerLeverTrackBar.Size = new System.Drawing.Size(56, 223);
            this.spoilerLeverTrackBar.TabIndex = 27;
            // stabTrimLabel
            this.stabTrimLabel.AutoSize = true;
            this.stabTrimLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stabTrimLabel.Location = new System.Drawing.Point(193, 634);
            this.stabTrimLabel.Name = "stabTrimLabel";
            this.stabTrimLabel.Size = new System.Drawing.Size(82, 20);
            this.stabTrimLabel.TabIndex = 25;
            this.stabTrimLabel.Text = "Stab Trim";
            // stabTrimTrackBar
            this.stabTrimTrackBar.Location = new System.Drawing.Point(237, 475);
            this.stabTrimTrackBar.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.stabTrimTrackBar.Maximum = 1500;
            this.stabTrimTrackBar.Name = "stabTrimTrackBar";
            this.stabTrimTrackBar.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.stabTrimTrackBar.Size = new System.Drawing.Size(56, 162);
            this.stabTrimTrackBar.TabIndex = 24;
            this.stabTrimTrackBar.Scroll += new System.EventHandler(this.stabTrimTrackBarValueChanged);
            // reverser2LeverLabel
            this.reverser2LeverLabel.AutoSize = true;
            this.reverser2LeverLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.reverser2LeverLabel.Location = new System.Drawing.Point(548, 326);
            this.reverser2LeverLabel.Name = "reverser2LeverLabel";
            this.reverser2LeverLabel.Size = new System.Drawing.Size(138, 20);
            this.reverser2LeverLabel.TabIndex = 22;
            this.reverser2LeverLabel.Text = "Reverser 2 Lever";
            // reverser2LeverTrackBar
            this.reverser2LeverTrackBar.BackColor = System.Drawing.SystemColors.Control;
            this.reverser2LeverTrackBar.Location = new System.Drawing.Point(552, 372);
            this.reverser2LeverTrackBar.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.reverser2LeverTrackBar.Maximum = 4096;
            this.reverser2LeverTrackBar.Name = "reverser2LeverTrackBar";
            this.reverser2LeverTrackBar.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.reverser2LeverTrackBar.Size = new System.Drawing.Size(56, 181);
            this.reverser2LeverTrackBar.TabIndex = 21;
            this.reverser2LeverTrackBar.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            // reverser1LeverLabel
            this.reverser1LeverLabel.AutoSize = true;
            this.reverser1LeverLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.reverser1LeverLabel.Location = new System.Drawing.Point(375, 326);
            this.reverser1LeverLabel.Name = "reverser1LeverLabel";
            this.reverser1LeverLabel.Size = new System.Drawing.Size(138, 20);
            this.reverser1LeverLabel.TabIndex = 19;
            this.reverser1LeverLabel.Text = "Reverser 1 Lever";
            // reverser1LeverTrackBar
            this.reverser1LeverTrackBar.Location = new System.Drawing.Point(476, 372);
            this.reverser1LeverTrackBar.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.reverser1LeverTrackBar.Maximum = 4096;
            this.reverser1LeverTrackBar.Name = "reverser1LeverTrackBar";
            this.reverser1LeverTrackBar.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.reverser1LeverTrackBar.Size = new System.Drawing.Size(56, 181);
            this.reverser1LeverTrackBar.TabIndex = 18;
            // throttle2LeverLabel
            this.throttle2LeverLabel.AutoSize = true;
            this.throttle2LeverLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.throttle2LeverLabel.Location = new System.Drawing.Point(548, 756);
            this.throttle2LeverLabel.Name = "throttle2LeverLabel";
            this.throttle2LeverLabel.Size = new System.Drawing.Size(127, 20);
            this.throttle2LeverLabel.TabIndex = 5;
            this.throttle2LeverLabel.Text = "Throttle 2 Lever";
            // throttle1LeverLabel
            this.throttle1LeverLabel.AutoSize = true;
            this.throttle1LeverLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.throttle1LeverLabel.Location = new System.Drawing.Point(384, 756);
            this.throttle1LeverLabel.Name = "throttle1LeverLabel";
            this.throttle1LeverLabel.Size = new System.Drawing.Size(127, 20);
            this.throttle1LeverLabel.TabIndex = 4;
            this.throttle1LeverLabel.Text = "Throttle 1 Lever";
            // uipcStatusGroupBox
            this.uipcStatusGroupBox.Controls.Add(this.trimDownButton);
            this.uipcStatusGroupBox.Controls.Add(this.trimUpButton);
            this.uipcStatusGroupBox.Controls.Add(this.fullSB_Button);
            this.uipcStatusGroupBox.Controls.Add(this.retractSB_Button);
            this.uipcStatusGroupBox.Controls.Add(this.releasePB_Button);
            this.uipcStatusGroupBox.Controls.Add(this.blockPB_Button);
            this.uipcStatusGroupBox.Controls.Add(this.aircraftGroupBox);
            this.uipcStatusGroupBox.Controls.Add(this.aviationSuiteGroupBox);
            this.uipcStatusGroupBox.Controls.Add(this.connectionStatusGroupBox);
            this.uipcStatusGroupBox.Controls.Add(this.perSecLabel);
            this.uipcStatusGroupBox.Controls.Add(this.fsDatarateValueLabel);
            this.uipcStatusGroupBox.Controls.Add(this.label6);
            this.uipcStatusGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uipcStatusGroupBox.Location = new System.Drawing.Point(16, 32);
            this.uipcStatusGroupBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.uipcStatusGroupBox.Name = "uipcStatusGroupBox";
            this.uipcStatusGroupBox.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.uipcStatusGroupBox.Size = new System.Drawing.Size(348, 959);
            this.uipcStatusGroupBox.TabIndex = 5;
            this.uipcStatusGroupBox.TabStop = false;
            this.uipcStatusGroupBox.Text = "FS Connection Status";
            // trimDownButton
            this.trimDownButton.Location = new System.Drawing.Point(183, 912);
            this.trimDownButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.trimDownButton.Name = "trimDownButton";
            this.trimDownButton.Size = new System.Drawing.Size(132, 33);
            this.trimDownButton.TabIndex = 18;
            this.trimDownButton.Text = "Trim Down";
            this.trimDownButton.UseVisualStyleBackColor = true;
            this.trimDownButton.Visible = false;
            this.trimDownButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.trimDownButtonPressed);
            this.trimDownButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trimDownButtonReleased);
            // trimUpButton
            this.trimUpButton.Location = new System.Drawing.Point(32, 912);
            this.trimUpButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.trimUpButton.Name = "trimUpButton";
            this.trimUpButton.Size = new System.Drawing.Size(132, 33);
            this.trimUpButton.TabIndex = 17;
            this.trimUpButton.Text = "Trim Up";
            this.trimUpButton.UseVisualStyleBackColor = true;
            this.trimUpButton.Visible = false;
            this.trimUpButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.trimUpButtonPressed);
            this.trimUpButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trimUpButtonReleased);
            // fullSB_Button
            this.fullSB_Button.Location = new System.Drawing.Point(183, 871);
            this.fullSB_Button.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.fullSB_Button.Name = "fullSB_Button";
            this.fullSB_Button.Size = new System.Drawing.Size(132, 33);
            this.fullSB_Button.TabIndex = 16;
            this.fullSB_Button.Text = "Full SB";
            this.fullSB_Button.UseVisualStyleBackColor = true;
            this.fullSB_Button.Click += new System.EventHandler(this.fullSB_ButtonPressed);
            // retractSB_Button
            this.retractSB_Button.Location = new System.Drawing.Point(32, 871);
            this.retractSB_Button.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.retractSB_Button.Name = "retractSB_Button";
            this.retractSB_Button.Size = new System.Drawing.Size(132, 33);
            this.retractSB_Button.TabIndex = 15;
            this.retractSB_Button.Text = "Retract SB";
            this.retractSB_Button.UseVisualStyleBackColor = true;
            this.retractSB_Button.Click += new System.EventHandler(this.retractSB_ButtonPressed);
            // releasePB_Button
            this.releasePB_Button.Location = new System.Drawing.Point(183, 831);
            this.releasePB_Button.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.releasePB_Button.Name = "releasePB_Button";
            this.releasePB_Button.Size = new System.Drawing.Size(132, 33);
            this.releasePB_Button.TabIndex = 14;
            this.releasePB_Button.Text = "Release PB";
            this.releasePB_Button.UseVisualStyleBackColor = true;
            this.releasePB_Button.Click += new System.EventHandler(this.releasePB_ButtonPressed);
            // blockPB_Button
            this.blockPB_Button.Location = new System.Drawing.Point(32, 831);
            this.blockPB_Button.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.blockPB_Button.Name = "blockPB_Button";
            this.blockPB_Button.Size = new System.Drawing.Size(132, 33);
            this.blockPB_Button.TabIndex = 13;
            this.blockPB_Button.Text = "Block PB";
            this.blockPB_Button.UseVisualStyleBackColor = true;
            this.blockPB_Button.Click += new System.EventHandler(this.blockPB_ButtonPressed);
            // aircraftGroupBox
            this.aircraftGroupBox.Controls.Add(this.label2);
            this.aircraftGroupBox.Controls.Add(this.aircraftAddonComboBox);
            this.aircraftGroupBox.Controls.Add(this.connectedToAircraftLabel);
            this.aircraftGroupBox.Location = new System.Drawing.Point(8, 570);
            this.aircraftGroupBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.aircraftGroupBox.Name = "aircraftGroupBox";
            this.aircraftGroupBox.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.aircraftGroupBox.Size = new System.Drawing.Size(332, 246);
            this.aircraftGroupBox.TabIndex = 12;
            this.aircraftGroupBox.TabStop = false;
            this.aircraftGroupBox.Text = "Aircraft addon";
            // label2
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Image = global::JalsaTor.Properties.Resources.inop;
            this.label2.Location = new System.Drawing.Point(125, 28);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(156, 73);
            this.label2.TabIndex = 77;
            this.label2.Text = "                       ";
            this.label2.Visible = false;
            // aircraftAddonComboBox
            this.aircraftAddonComboBox.BackColor = System.Drawing.SystemColors.Control;
            this.aircraftAddonComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.aircraftAddonComboBox.FormattingEnabled = true;
            this.aircraftAddonComboBox.Items.AddRange(new object[] {
            "None",
            "Jetstream ProSim737",
            "iFly",
            "PMDG 737NGX",
            "x737",
            "IXEG 737"});
            this.aircraftAddonComboBox.Location = new System.Drawing.Point(131, 113);
            this.aircraftAddonComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.aircraftAddonComboBox.Name = "aircraftAddonComboBox";
            this.aircraftAddonComboBox.Size = new System.Drawing.Size(176, 25);
            this.aircraftAddonComboBox.TabIndex = 76;
            this.aircraftAddonComboBox.SelectedIndexChanged += new System.EventHandler(this.addOnSelectionChanged);
            // connectedToAircraftLabel
            this.connectedToAircraftLabel.AutoSize = true;
            this.connectedToAircraftLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.connectedToAircraftLabel.Location = new System.Drawing.Point(5, 114);
            this.connectedToAircraftLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.connectedToAircraftLabel.Name = "connectedToAircraftLabel";
            this.connectedToAircraftLabel.Size = new System.Drawing.Size(95, 20);
            this.connectedToAircraftLabel.TabIndex = 0;
            this.connectedToAircraftLabel.Text = "Connect to:";
            // aviationSuiteGroupBox
            this.aviationSuiteGroupBox.Controls.Add(this.avionicsIP_Label);
            this.aviationSuiteGroupBox.Controls.Add(this.avionicsLabel);
            this.aviationSuiteGroupBox.Controls.Add(this.avionicsSuiteComboBox);
            this.aviationSuiteGroupBox.Controls.Add(this.connectedToAviationSuiteLabel);
            this.aviationSuiteGroupBox.Location = new System.Drawing.Point(8, 316);
            this.aviationSuiteGroupBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.aviationSuiteGroupBox.Name = "aviationSuiteGroupBox";
            this.aviationSuiteGroupBox.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.aviationSuiteGroupBox.Size = new System.Drawing.Size(332, 246);
            this.aviationSuiteGroupBox.TabIndex = 11;
            this.aviationSuiteGroupBox.TabStop = false;
            this.aviationSuiteGroupBox.Text = "Avionics Suite";
            // avionicsIP_Label
            this.avionicsIP_Label.AutoSize = true;
            this.avionicsIP_Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.avionicsIP_Label.Location = new System.Drawing.Point(8, 212);
            this.avionicsIP_Label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.avionicsIP_Label.Name = "avionicsIP_Label";
            this.avionicsIP_Label.Size = new System.Drawing.Size(233, 20);
            this.avionicsIP_Label.TabIndex = 77;
            this.avionicsIP_Label.Text = "via IP address: xxx.xxx.xxx.xxx";
            this.avionicsIP_Label.Visible = false;
            // avionicsLabel
            this.avionicsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.avionicsLabel.Image = global::JalsaTor.Properties.Resources.noAviationSuiteFound;
            this.avionicsLabel.Location = new System.Drawing.Point(103, 26);
            this.avionicsLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.avionicsLabel.Name = "avionicsLabel";
            this.avionicsLabel.Size = new System.Drawing.Size(217, 185);
            this.avionicsLabel.TabIndex = 76;
            this.avionicsLabel.Text = "                       ";
            // avionicsSuiteComboBox
            this.avionicsSuiteComboBox.BackColor = System.Drawing.SystemColors.Control;
            this.avionicsSuiteComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.avionicsSuiteComboBox.FormattingEnabled = true;
            this.avionicsSuiteComboBox.Items.AddRange(new object[] {
            "none",
            "proSim737",
            "Sim-Avionics",
            "Project Magenta"});
            this.avionicsSuiteComboBox.Location = new System.Drawing.Point(131, 118);
            this.avionicsSuiteComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.avionicsSuiteComboBox.Name = "avionicsSuiteComboBox";
            this.avionicsSuiteComboBox.Size = new System.Drawing.Size(176, 25);
            this.avionicsSuiteComboBox.TabIndex = 75;
            this.avionicsSuiteComboBox.SelectedIndexChanged += new System.EventHandler(this.avionicsSelectionChanged);
            // connectedToAviationSuiteLabel
            this.connectedToAviationSuiteLabel.AutoSize = true;
            this.connectedToAviationSuiteLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.connectedToAviationSuiteLabel.Location = new System.Drawing.Point(5, 119);
            this.connectedToAviationSuiteLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.connectedToAviationSuiteLabel.Name = "connectedToAviationSuiteLabel";
            this.connectedToAviationSuiteLabel.Size = new System.Drawing.Size(95, 20);
            this.connectedToAviationSuiteLabel.TabIndex = 0;
            this.connectedToAviationSuiteLabel.Text = "Connect to:";
            // connectionStatusGroupBox
            this.connectionStatusGroupBox.Controls.Add(this.connectedToLabel);
            this.connectionStatusGroupBox.Controls.Add(this.fsTypeLabel);
            this.connectionStatusGroupBox.Location = new System.Drawing.Point(8, 63);
            this.connectionStatusGroupBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.connectionStatusGroupBox.Name = "connectionStatusGroupBox";
            this.connectionStatusGroupBox.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.connectionStatusGroupBox.Size = new System.Drawing.Size(332, 246);
            this.connectionStatusGroupBox.TabIndex = 10;
            this.connectionStatusGroupBox.TabStop = false;
            this.connectionStatusGroupBox.Text = "Simulator";
            // connectedToLabel
            this.connectedToLabel.AutoSize = true;
            this.connectedToLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.connectedToLabel.Location = new System.Drawing.Point(5, 118);
            this.connectedToLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.connectedToLabel.Name = "connectedToLabel";
            this.connectedToLabel.Size = new System.Drawing.Size(113, 20);
            this.connectedToLabel.TabIndex = 0;
            this.connectedToLabel.Text = "Connected to:";
            // fsTypeLabel
            this.fsTypeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fsTypeLabel.Image = global::JalsaTor.Properties.Resources.noFS_logo_klein;
            this.fsTypeLabel.Location = new System.Drawing.Point(125, 37);
            this.fsTypeLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.fsTypeLabel.Name = "fsTypeLabel";
            this.fsTypeLabel.Size = new System.Drawing.Size(200, 185);
            this.fsTypeLabel.TabIndex = 1;
            this.fsTypeLabel.Text = "                       ";
            // perSecLabel
            this.perSecLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.perSecLabel.Location = new System.Drawing.Point(180, 33);
            this.perSecLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.perSecLabel.Name = "perSecLabel";
            this.perSecLabel.Size = new System.Drawing.Size(56, 18);
            this.perSecLabel.TabIndex = 8;
            this.perSecLabel.Text = "1/sec";
            this.perSecLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // fsDatarateValueLabel
            this.fsDatarateValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fsDatarateValueLabel.Location = new System.Drawing.Point(129, 33);
            this.fsDatarateValueLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.fsDatarateValueLabel.Name = "fsDatarateValueLabel";
            this.fsDatarateValueLabel.Size = new System.Drawing.Size(43, 18);
            this.fsDatarateValueLabel.TabIndex = 7;
            this.fsDatarateValueLabel.Text = "xxxx";
            this.fsDatarateValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // label6
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(21, 32);
            this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(101, 20);
            this.label6.TabIndex = 6;
            this.label6.Text = "FS datarate:";
            // seldeNoConnectionStatusGroupBox
            this.seldeNoConnectionStatusGroupBox.Controls.Add(this.v4Label);
            this.seldeNoConnectionStatusGroupBox.Controls.Add(this.firmwareNumberLabel);
            this.seldeNoConnectionStatusGroupBox.Controls.Add(this.tqOptionsButton);
            this.seldeNoConnectionStatusGroupBox.Controls.Add(this.calibrateTQButton);
            this.seldeNoConnectionStatusGroupBox.Controls.Add(this.seldeNoPictureLabel);
            this.seldeNoConnectionStatusGroupBox.Controls.Add(this.ipAddressLabel);
            this.seldeNoConnectionStatusGroupBox.Controls.Add(this.versionNumberLabel);
            this.seldeNoConnectionStatusGroupBox.Controls.Add(this.serialNumberLabel);
            this.seldeNoConnectionStatusGroupBox.Controls.Add(this.connectedToTQLabel);
            this.seldeNoConnectionStatusGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.seldeNoConnectionStatusGroupBox.Location = new System.Drawing.Point(1489, 32);
            this.seldeNoConnectionStatusGroupBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.seldeNoConnectionStatusGroupBox.Name = "seldeNoConnectionStatusGroupBox";
            this.seldeNoConnectionStatusGroupBox.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.seldeNoConnectionStatusGroupBox.Size = new System.Drawing.Size(379, 959);
            this.seldeNoConnectionStatusGroupBox.TabIndex = 6;
            this.seldeNoConnectionStatusGroupBox.TabStop = false;
            this.seldeNoConnectionStatusGroupBox.Text = "PRIRATOR TQ Connection Status";
            // v4Label
            this.v4Label.Image = global::JalsaTor.Properties.Resources.V41;
            this.v4Label.Location = new System.Drawing.Point(191, 252);
            this.v4Label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.v4Label.Name = "v4Label";
            this.v4Label.Size = new System.Drawing.Size(127, 79);
            this.v4Label.TabIndex = 18;
            this.v4Label.Text = "         ";
            // firmwareNumberLabel
            this.firmwareNumberLabel.AutoSize = true;
            this.firmwareNumberLabel.Location = new System.Drawing.Point(8, 207);
            this.firmwareNumberLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.firmwareNumberLabel.Name = "firmwareNumberLabel";
            this.firmwareNumberLabel.Size = new System.Drawing.Size(168, 20);
            this.firmwareNumberLabel.TabIndex = 17;
            this.firmwareNumberLabel.Text = "Firmware number: ---";
            // tqOptionsButton
            this.tqOptionsButton.Location = new System.Drawing.Point(40, 737);
            this.tqOptionsButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tqOptionsButton.Name = "tqOptionsButton";
            this.tqOptionsButton.Size = new System.Drawing.Size(303, 92);
            this.tqOptionsButton.TabIndex = 16;
            this.tqOptionsButton.Text = "TQ Options";
            this.tqOptionsButton.UseVisualStyleBackColor = true;
            this.tqOptionsButton.Click += new System.EventHandler(this.tqOptionsButton_Click);
            // calibrateTQButton
            this.calibrateTQButton.Location = new System.Drawing.Point(40, 837);
            this.calibrateTQButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.calibrateTQButton.Name = "calibrateTQButton";
            this.calibrateTQButton.Size = new System.Drawing.Size(303, 92);
            this.calibrateTQButton.TabIndex = 15;
            this.calibrateTQButton.Text = "TQ Calibration";
            this.calibrateTQButton.UseVisualStyleBackColor = true;
            this.calibrateTQButton.Click += new System.EventHandler(this.CalibrateTQ_Click);
            // seldeNoPictureLabel
            this.seldeNoPictureLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.seldeNoPictureLabel.Image = global::JalsaTor.Properties.Resources.noTqFound;
            this.seldeNoPictureLabel.Location = new System.Drawing.Point(27, 298);
            this.seldeNoPictureLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.seldeNoPictureLabel.Name = "seldeNoPictureLabel";
            this.seldeNoPictureLabel.Size = new System.Drawing.Size(325, 340);
            this.seldeNoPictureLabel.TabIndex = 4;
            this.seldeNoPictureLabel.Text = "                       ";
            // ipAddressLabel
            this.ipAddressLabel.AutoSize = true;
            this.ipAddressLabel.Location = new System.Drawing.Point(9, 89);
            this.ipAddressLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ipAddressLabel.Name = "ipAddressLabel";
            this.ipAddressLabel.Size = new System.Drawing.Size(117, 20);
            this.ipAddressLabel.TabIndex = 3;
            this.ipAddressLabel.Text = "IP address: ---";
            // versionNumberLabel
            this.versionNumberLabel.AutoSize = true;
            this.versionNumberLabel.Location = new System.Drawing.Point(9, 166);
            this.versionNumberLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.versionNumberLabel.Name = "versionNumberLabel";
            this.versionNumberLabel.Size = new System.Drawing.Size(155, 20);
            this.versionNumberLabel.TabIndex = 2;
            this.versionNumberLabel.Text = "Version number: ---";
            // serialNumberLabel
            this.serialNumberLabel.AutoSize = true;
            this.serialNumberLabel.Location = new System.Drawing.Point(9, 128);
            this.serialNumberLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.serialNumberLabel.Name = "serialNumberLabel";
            this.serialNumberLabel.Size = new System.Drawing.Size(141, 20);
            this.serialNumberLabel.TabIndex = 1;
            this.serialNumberLabel.Text = "Serial number: ---";
            // connectedToTQLabel
            this.connectedToTQLabel.AutoSize = true;
            this.connectedToTQLabel.Location = new System.Drawing.Point(9, 47);
            this.connectedToTQLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.connectedToTQLabel.Name = "connectedToTQLabel";
            this.connectedToTQLabel.Size = new System.Drawing.Size(264, 20);
            this.connectedToTQLabel.TabIndex = 0;
            this.connectedToTQLabel.Text = "Connection Status: Not connected";
            // menuStrip1
            this.menuStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(8, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(1884, 28);
            this.menuStrip1.TabIndex = 7;
            this.menuStrip1.Text = "menuStrip1";
            // helpToolStripMenuItem
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(53, 24);
            this.helpToolStripMenuItem.Text = "&Help";
            // aboutToolStripMenuItem
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(134, 26);
            this.aboutToolStripMenuItem.Text = "&About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.ShowVersionBox);
            // tqInputToolTip
            this.tqInputToolTip.AutoPopDelay = 10000;
            this.tqInputToolTip.BackColor = System.Drawing.Color.Yellow;
            this.tqInputToolTip.InitialDelay = 500;
            this.tqInputToolTip.IsBalloon = true;
            this.tqInputToolTip.ReshowDelay = 100;
            this.tqInputToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.tqInputToolTip.ToolTipTitle = "TQ Inputs";
            // pictureBox1
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(709, 870);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(427, 124);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // spoilerLeverVerticalProgressBar
            this.spoilerLeverVerticalProgressBar.BackColor = System.Drawing.SystemColors.ControlDark;
            this.spoilerLeverVerticalProgressBar.ForeColor = System.Drawing.Color.Red;
            this.spoilerLeverVerticalProgressBar.Location = new System.Drawing.Point(373, 458);
            this.spoilerLeverVerticalProgressBar.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.spoilerLeverVerticalProgressBar.Maximum = 4096;
            this.spoilerLeverVerticalProgressBar.Name = "spoilerLeverVerticalProgressBar";
            this.spoilerLeverVerticalProgressBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.spoilerLeverVerticalProgressBar.Size = new System.Drawing.Size(13, 203);
            this.spoilerLeverVerticalProgressBar.Step = 1;
            this.spoilerLeverVerticalProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.spoilerLeverVerticalProgressBar.TabIndex = 29;
            // stabTrimVerticalProgressBar
            this.stabTrimVerticalProgressBar.BackColor = System.Drawing.SystemColors.ControlDark;
            this.stabTrimVerticalProgressBar.ForeColor = System.Drawing.Color.Red;
            this.stabTrimVerticalProgressBar.Location = new System.Drawing.Point(265, 485);
            this.stabTrimVerticalProgressBar.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.stabTrimVerticalProgressBar.Maximum = 4096;
            this.stabTrimVerticalProgressBar.Name = "stabTrimVerticalProgressBar";
            this.stabTrimVerticalProgressBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.stabTrimVerticalProgressBar.Size = new System.Drawing.Size(13, 143);
            this.stabTrimVerticalProgressBar.Step = 1;
            this.stabTrimVerticalProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.stabTrimVerticalProgressBar.TabIndex = 26;
            // reverser2VerticalProgressBar
            this.reverser2VerticalProgressBar.ForeColor = System.Drawing.Color.Red;
            this.reverser2VerticalProgressBar.Location = new System.Drawing.Point(551, 382);
            this.reverser2VerticalProgressBar.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.reverser2VerticalProgressBar.Maximum = 4096;
            this.reverser2VerticalProgressBar.Name = "reverser2VerticalProgressBar";
            this.reverser2VerticalProgressBar.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.reverser2VerticalProgressBar.RightToLeftLayout = true;
            this.reverser2VerticalProgressBar.Size = new System.Drawing.Size(13, 161);
            this.reverser2VerticalProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.reverser2VerticalProgressBar.TabIndex = 23;
            // reverser1VerticalProgressBar
            this.reverser1VerticalProgressBar.BackColor = System.Drawing.SystemColors.ControlDark;
            this.reverser1VerticalProgressBar.ForeColor = System.Drawing.Color.Red;
            this.reverser1VerticalProgressBar.Location = new System.Drawing.Point(503, 382);
            this.reverser1VerticalProgressBar.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.reverser1VerticalProgressBar.Maximum = 4096;
            this.reverser1VerticalProgressBar.Name = "reverser1VerticalProgressBar";
            this.reverser1VerticalProgressBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.reverser1VerticalProgressBar.Size = new System.Drawing.Size(13, 161);
            this.reverser1VerticalProgressBar.Step = 1;
            this.reverser1VerticalProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.reverser1VerticalProgressBar.TabIndex = 20;
            // throttleLever2VProgressBar
            this.throttleLever2VProgressBar.ForeColor = System.Drawing.Color.Red;
            this.throttleLever2VProgressBar.Location = new System.Drawing.Point(612, 438);
            this.throttleLever2VProgressBar.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.throttleLever2VProgressBar.Maximum = 4096;
            this.throttleLever2VProgressBar.Name = "throttleLever2VProgressBar";
            this.throttleLever2VProgressBar.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.throttleLever2VProgressBar.RightToLeftLayout = true;
            this.throttleLever2VProgressBar.Size = new System.Drawing.Size(13, 315);
            this.throttleLever2VProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.throttleLever2VProgressBar.TabIndex = 7;
            // throttleLever1VProgressBar
            this.throttleLever1VProgressBar.BackColor = System.Drawing.SystemColors.ControlDark;
            this.throttleLever1VProgressBar.ForeColor = System.Drawing.Color.Red;
            this.throttleLever1VProgressBar.Location = new System.Drawing.Point(441, 438);
            this.throttleLever1VProgressBar.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.throttleLever1VProgressBar.Maximum = 4096;
            this.throttleLever1VProgressBar.Name = "throttleLever1VProgressBar";
            this.throttleLever1VProgressBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.throttleLever1VProgressBar.Size = new System.Drawing.Size(13, 315);
            this.throttleLever1VProgressBar.Step = 1;
            this.throttleLever1VProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.throttleLever1VProgressBar.TabIndex = 6;
            // JalsaTor
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(1884, 1006);
            this.Controls.Add(this.seldeNoConnectionStatusGroupBox);
            this.Controls.Add(this.uipcStatusGroupBox);
            this.Controls.Add(this.PRIRATOR_StatusGroupBox);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.menuStrip1);
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.Name = "JalsaTor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SELDENO Console";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.JalsaTor_Closing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.JalsaTor_Closed);
            this.Load += new System.EventHandler(this.JalsaTor_Load);
            this.Shown += new System.EventHandler(this.PRIRATOR_Console_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.throttleLever1TrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.throttleLever2TrackBar)).EndInit();
            this.PRIRATOR_StatusGroupBox.ResumeLayout(false);
            this.PRIRATOR_StatusGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stabTrimIntensityTrackBar)).EndInit();
            this.seldenoInputsGroupBox.ResumeLayout(false);
            this.seldenoOutputsGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flapsLeverTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spoilerLeverTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stabTrimTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reverser2LeverTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reverser1LeverTrackBar)).EndInit();
            this.uipcStatusGroupBox.ResumeLayout(false);
            this.uipcStatusGroupBox.PerformLayout();
            this.aircraftGroupBox.ResumeLayout(false);
            this.aircraftGroupBox.PerformLayout();
            this.aviationSuiteGroupBox.ResumeLayout(false);
            this.aviationSuiteGroupBox.PerformLayout();
            this.connectionStatusGroupBox.ResumeLayout(false);
            this.connectionStatusGroupBox.PerformLayout();
            this.seldeNoConnectionStatusGroupBox.ResumeLayout(false);
            this.seldeNoConnectionStatusGroupBox.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
