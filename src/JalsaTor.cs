/*
 * Runs the main console window that links a hardware lever reader (TQInterface), a simulator
 * connection (FSInterface) and joystick capture, all created as fields and wired to handlers in
 * the constructor. The constructor restores saved settings from the XML config into the controls.
 * The Shown handler then starts the simulator link, shows the calibration dialog when needed, and
 * only after that starts the lever reader. The Closing handler stops joystick capture, the
 * simulator link and the lever reader in turn. Events from the interfaces reach the controls
 * through Invoke, and a UI timer repaints status colours from static state in SELDENO_ReadValues
 * and Globals. User changes in combo boxes, the check box and the track bar write back into
 * Globals and save the XML config at once.
 */
using System;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Timers;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using PoKeysDevice_DLL;
using System.Reflection;

namespace JalsaTor
{
    public partial class JalsaTor : Form
    {
        /// <summary>
        /// WM_USER (0x0400) plus 2, so the value is 0x0402, which lies in the range Windows leaves
        /// for an application's own window messages.
        /// </summary>
        const int WM_USER_SIMCONNECT = 0x0400 + 2;                                              // message identifier for simconnect signal
        /// <summary>
        /// Public field behind energizeStateInfluenceparkingBrake; the property adds no logic, so
        /// writing through either name changes the same value.
        /// </summary>
        public bool parkingBrakeCheckboxState;
        public bool energizeStateInfluenceparkingBrake
        {
            get { return parkingBrakeCheckboxState; }
            set { parkingBrakeCheckboxState = value; }
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureBox1;
        /// <summary>
        /// A Windows Forms timer, so its Tick events arrive on the UI thread; JalsaTor_Load enables
        /// it.
        /// </summary>
        public System.Windows.Forms.Timer UI_UpdateTimer;
        /// <summary>
        /// Tray icon; JalsaTor_Closed disposes it after the form has closed.
        /// </summary>
        public System.Windows.Forms.NotifyIcon PRIRATOR_NotifyIcon;
        private System.Windows.Forms.TrackBar throttleLever1TrackBar;
        private System.Windows.Forms.TrackBar throttleLever2TrackBar;
        private System.Windows.Forms.GroupBox PRIRATOR_StatusGroupBox;
        private System.Windows.Forms.Label throttle1LeverLabel;
        private System.Windows.Forms.Label throttle2LeverLabel;
        public VerticalProgressBar throttleLever2VProgressBar;
        public VerticalProgressBar throttleLever1VProgressBar;
        private System.Windows.Forms.GroupBox uipcStatusGroupBox;
        private System.Windows.Forms.GroupBox connectionStatusGroupBox;
        private System.Windows.Forms.Label connectedToLabel;
        public System.Windows.Forms.Label fsTypeLabel;
        private System.Windows.Forms.Label perSecLabel;
        public System.Windows.Forms.Label fsDatarateValueLabel;
        private System.Windows.Forms.Label label6;
        public VerticalProgressBar reverser2VerticalProgressBar;
        private System.Windows.Forms.Label reverser2LeverLabel;
        public System.Windows.Forms.TrackBar reverser2LeverTrackBar;
        public VerticalProgressBar reverser1VerticalProgressBar;
        private System.Windows.Forms.Label reverser1LeverLabel;
        public System.Windows.Forms.TrackBar reverser1LeverTrackBar;
        public VerticalProgressBar flapsLeverVerticalProgressBar;
        private System.Windows.Forms.Label flapsLeverLabel;
        public VerticalProgressBar spoilerLeverVerticalProgressBar;
        private System.Windows.Forms.Label spoilerLeverLabel;
        private System.Windows.Forms.TrackBar spoilerLeverTrackBar;
        public VerticalProgressBar stabTrimVerticalProgressBar;
        private System.Windows.Forms.Label stabTrimLabel;
        private System.Windows.Forms.TrackBar stabTrimTrackBar;
        private System.Windows.Forms.GroupBox aircraftGroupBox;
        private System.Windows.Forms.Label connectedToAircraftLabel;
        private System.Windows.Forms.GroupBox aviationSuiteGroupBox;
        private System.Windows.Forms.Label connectedToAviationSuiteLabel;
        private System.Windows.Forms.GroupBox seldeNoConnectionStatusGroupBox;
        public System.Windows.Forms.Label serialNumberLabel;
        private System.Windows.Forms.Label connectedToTQLabel;
        public System.Windows.Forms.Label versionNumberLabel;
        public System.Windows.Forms.Label ipAddressLabel;
        private System.Windows.Forms.Label throttleLever2RawValueLabel;
        private System.Windows.Forms.Label throttleLever1RawValueLabel;
        private System.Windows.Forms.Label spoilerLeverRawValuelabel;
        private System.Windows.Forms.Label flapsLeverRawValueLabel;
        private System.Windows.Forms.Label reverserLever1RawValueLabel;
        private System.Windows.Forms.Label reverserLever2RawValueLabel;
        public System.Windows.Forms.ComboBox throttleLever1ComboBox;
        public System.Windows.Forms.ComboBox throttleLever2ComboBox;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        public System.Windows.Forms.ComboBox reverserLever2ComboBox;
        public System.Windows.Forms.ComboBox reverserLever1ComboBox;
        public System.Windows.Forms.ComboBox flapsLeverComboBox;
        public System.Windows.Forms.ComboBox comboBox16;
        public System.Windows.Forms.ComboBox comboBox15;
        public System.Windows.Forms.Label seldeNoPictureLabel;
        private System.Windows.Forms.Label flapsValueLabel;
        public System.Windows.Forms.TrackBar flapsLeverTrackBar;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label actualTrimValueLabel;
        private System.Windows.Forms.GroupBox seldenoInputsGroupBox;
        private System.Windows.Forms.GroupBox seldenoOutputsGroupBox;
        public System.Windows.Forms.ComboBox parkingBrakeComboBox1;
        public System.Windows.Forms.ComboBox comboBox17;
        public System.Windows.Forms.ComboBox comboBox11;
        public System.Windows.Forms.ComboBox comboBox10;
        public System.Windows.Forms.ComboBox comboBox9;
        public System.Windows.Forms.ComboBox comboBox8;
        public System.Windows.Forms.ComboBox atDisconnect1ComboBox;
        public System.Windows.Forms.ComboBox toGa2SwitchComboBox;
        public System.Windows.Forms.ComboBox comboBox5;
        public System.Windows.Forms.ComboBox comboBox4;
        public System.Windows.Forms.ComboBox toGa1SwitchComboBox;
        public System.Windows.Forms.ComboBox parkingBrakeComboBox;
        private System.Windows.Forms.Label stabTrimAPNormLabel;
        private System.Windows.Forms.Label hornCutoutLabel;
        private System.Windows.Forms.Label stabTrimElecNormLabel;
        private System.Windows.Forms.Label fuelCutOff2Label;
        private System.Windows.Forms.Label fuelCutOff1Label;
        private System.Windows.Forms.Label atDisconnect2Label;
        private System.Windows.Forms.Label atDisconnect1Label;
        private System.Windows.Forms.Label togaSwitch2Label;
        private System.Windows.Forms.Label parkingBrakeLabel;
        private System.Windows.Forms.Label togaSwitch1Label;
        private System.Windows.Forms.Label autopilotCMDStatusLabel;
        private System.Windows.Forms.Label trimDownLabel;
        private System.Windows.Forms.Label trimUpLabel;
        private System.Windows.Forms.ComboBox trimComboBox;
        private System.Windows.Forms.ComboBox autopilotCMDComboBox;
        private System.Windows.Forms.Label idleThrottleLever2Label;
        private System.Windows.Forms.Label idleThrottleLever1Label;
        public System.Windows.Forms.ComboBox avionicsSuiteComboBox;
        public System.Windows.Forms.ComboBox comboBox18;
        public System.Windows.Forms.ComboBox comboBox19;
        private System.Windows.Forms.ComboBox comboBox20;
        private System.Windows.Forms.Label autoThrustCMDStatusLabel;
        public System.Windows.Forms.ComboBox aircraftAddonComboBox;
        public System.Windows.Forms.Label calibrationStatusLabel;
        private System.Windows.Forms.ToolTip tqInputToolTip;
        private System.Windows.Forms.Label trimUpInputValueLabel;
        private System.Windows.Forms.Label trimDownInputValueLabel;
        private System.Windows.Forms.Label trimResultLabel;
        public System.Windows.Forms.Label avionicsLabel;
        private System.Windows.Forms.Button pmdgTestButton;
        private System.Windows.Forms.Button releasePB_Button;
        public System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label throttleLever2DegreesLabel;
        private System.Windows.Forms.Label throttleLever1DegreesLabel;
        private System.Windows.Forms.Label throttleLever2degreesPerSecLabel;
        private System.Windows.Forms.Label throttleLever1degreesPerSecLabel;
        private System.Windows.Forms.Button calibrateTQButton;
        private System.Windows.Forms.CheckBox autopilotTrimInhibitCheckBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label stabTrimIntensHighLabel;
        private System.Windows.Forms.Label stabTrimIntensLowLabel;
        private System.Windows.Forms.TrackBar stabTrimIntensityTrackBar;
        public System.Windows.Forms.Label throttle1ResultLabel;
        public System.Windows.Forms.Label throttle2ResultLabel;
        private System.Windows.Forms.Button tqOptionsButton;
        private System.Windows.Forms.Label stabTrimDegreesPerSecLabel;
        public System.Windows.Forms.Label firmwareNumberLabel;
        private System.Windows.Forms.Label avionicsIP_Label;
        private System.Windows.Forms.Button trimDownButton;
        private System.Windows.Forms.Button trimUpButton;
        private System.Windows.Forms.Button fullSB_Button;
        private System.Windows.Forms.Button retractSB_Button;
        public System.Windows.Forms.Button blockPB_Button;
        private System.Windows.Forms.Label v4Label;
        public System.Windows.Forms.ComboBox spoilerLeverComboBox;
        public System.Windows.Forms.Label label20;
        public System.Windows.Forms.Label label19;
        public System.Windows.Forms.Label label18;
        public System.Windows.Forms.Label label17;

        /// <summary>
        /// These three objects are built when the form is constructed, before the constructor body
        /// runs. The constructor subscribes to their events, PRIRATOR_Console_Shown starts
        /// FSInterface and TQInterface, and JalsaTor_Closing stops all three.
        /// </summary>
        FsInterface FSInterface = new FsInterface();
        SELDENO_ReadValues TQInterface = new SELDENO_ReadValues();
        JoystickInterface JoystickInput = new JoystickInterface();

        /// <summary>
        /// Restores configuration and control state, with the firstTime flags keeping change
        /// handling quiet while selections are restored, and subscribes to interface events.
        /// Nothing is started here; that waits for the Shown event.
        /// </summary>
        public JalsaTor(string[] commandLineArgs)
        {
            // Must come first: every control field used below is null until InitializeComponent
            // creates it.
            InitializeComponent();

            FormBorderStyle = FormBorderStyle.FixedSingle;                                           // u cannot resize the window anymore
            // Classifies each entry of the serial table by its position in the array, not by the
            // serial value. Indexes 0 to 529 (530 entries) get type 0, 530 to 929 (400 entries)
            // get type 1, and 930 onwards get type 2, so index 600 gets type 1. pokeysSerial must
            // be at least as long as pokeysSerialNumbers, and a non-numeric string makes
            // Convert.ToInt32 throw before the form is built.
            for (int Num = 0; Num < Globals.pokeysSerialNumbers.Length; Num++)
            {
                Globals.pokeysSerial[Num].PokeysSerialNumber = Convert.ToInt32(Globals.pokeysSerialNumbers[Num]);
                if (Num <= 529)
                {
                    Globals.pokeysSerial[Num].PokeysSerialNumberType = 0;          // TQ version 1
                }
                else if (Num <= 929)
                {
                    Globals.pokeysSerial[Num].PokeysSerialNumberType = 1;          // TQ version 2
                }
                else
                {
                    Globals.pokeysSerial[Num].PokeysSerialNumberType = 2;          // TQ version 3
                }
            }

            // Raising these flags before SelectedIndex is assigned below lets the throttle change
            // handlers tell a restored selection from a user choice; each flag is lowered right
            // after its switch.
            firstTimeTrimUpInput = true;
            firstTimeThrottle1Input = true;
            firstTimeThrottle2Input = true;

            // Set before ReadFromXML runs, so any value that the config read assigns to these
            // globals replaces these defaults.
            Globals.AvionicsType = Globals.AvionicsTypeEnum.None;          // startup setting
            Globals.AddOnType = Globals.AddOnTypeEnum.None;               // startup setting

            // setting for trim
            Globals.TrimType = Globals.ControlTypeEnum.Auto;          // startup setting
            // Also set before the config read. With the fixed values 0x01 and 0x02, Offset trim
            // mode shows "Trim down: 1" and "Trim up: 2".
            Globals.trimOffset = 0x9093;             // startup setting 
            Globals.trimDownValue = 0x01;            // trim down value is always fixed
            Globals.trimUpValue = 0x02;              // trim up value is always fixed

            // File.Exists with a bare file name checks the current working directory, not
            // necessarily the executable's folder, so these features depend on how the program is
            // launched. Only the presence of these files is tested here.
            Globals.specialFFB_Active = System.IO.File.Exists("notrimaxis.dll");       // special file to modify trim axis for accurate physical trim wheel
            Globals.showTestButton = System.IO.File.Exists("fulldat.dll");       // special file to show the test button
            Globals.simAvionicsRemoteActive = System.IO.File.Exists("simAvionicsRemote.dll");       // special file to activate remote SimAvionics
            Globals.proSim737RemoteActive = System.IO.File.Exists("proSim737Remote.ini");       // special file to activate remote ProSim737
            
            // The label is shown, and the IP read from the ini file, only in remote mode;
            // otherwise proSim737RemoteIPaddress is left as it was.
            avionicsIP_Label.Visible = Globals.proSim737RemoteActive;        // if not remote active, do not show it
            if (Globals.proSim737RemoteActive)                                // if remote active, show it an set ip address
            {
                Globals.proSim737RemoteIPaddress = File_io.readIPFromIniFile();
                avionicsIP_Label.Text = Globals.proSim737RemoteIPaddress.ToString();
            }
            pmdgTestButton.Visible = Globals.showTestButton;

            // Loads saved settings into Globals; everything below that reads Globals (calibration
            // id, trim speed, control types) depends on this having run first.
            Globals.XmlConfigFile.ReadFromXML();
            // check for calibration flag

            if ("20200419V1.8.1_SELDENO" != Globals.calibrationUniqueIdStringFromFile)
            {
                Globals.throttleMustBeCalibrated = true;  // so automatically calibrate every startup
                Globals.calibrationUniqueIdStringFromFile = "20200419V1.8.1_SELDENO";
                File_io.WriteToLogFile("Calibration => " + Globals.throttleMustBeCalibrated);
                Globals.XmlConfigFile.WriteToXML();
            }
            else
            {
                Globals.throttleMustBeCalibrated = false;
            }

            // initial states
            autopilotTrimInhibitCheckBox.Checked = Globals.autopilotTrimInhibit;                           // inhibit (Aop)
            // The track bar holds trimSpeedValue minus 5, the inverse of StabTrimIntensityChanged,
            // so a saved trimSpeedValue of 12 shows as 7. The result must lie within the track
            // bar's Minimum..Maximum or the Value setter throws ArgumentOutOfRangeException.
            stabTrimIntensityTrackBar.Value = Globals.trimSpeedValue - 5;
            // Applies the restored value to the trim wheel deadband; StabTrimIntensityChanged does
            // the same when the user moves the bar and also saves the config.
            SELDENO_ReadValues.StabTrimWheels.SetDeadBand(Globals.trimSpeedValue);

            // Each enum value is used as a list index, so the combo box items must follow the
            // enum's member order; a value past the item count makes SelectedIndex throw.
            avionicsSuiteComboBox.SelectedIndex = (int)Globals.AvionicsType;                                      // none
            aircraftAddonComboBox.SelectedIndex = (int)Globals.AddOnType;                                           // none - only need to be set when using X737

            // The firstTime flags are still true here, so a change event raised by these
            // assignments makes the throttle handlers return without opening the offset dialog or
            // rewriting the config.
            trimComboBox.SelectedIndex = (int)Globals.TrimType;
            throttleLever1ComboBox.SelectedIndex = (int)Globals.ThrottleLever1Type;
            throttleLever2ComboBox.SelectedIndex = (int)Globals.ThrottleLever2Type;


            // Subscribed here, before any interface is started, so no early event is lost.
            JoystickInput.JoystickButtonPressed += JoystickInput_JoystickButtonPressed;        // subscribe for pressed buttons
            JoystickInput.JoystickButtonReleased += JoystickInput_JoystickButtonReleased;      // subscribe for released buttons

            // The FSInterface handlers below route every control update through Invoke, so these
            // events may be raised from any thread.
            TQInterface.DigitalValueChanged += TQInterface_DigitalValueChanged;
            TQInterface.AnalogValueChanged += TQInterface_AnalogValueChanged;
            FSInterface.FS_Connected += FSInterface_FS_ConnectedChanged;
            FSInterface.FS_ValueChanged += FSInterface_FS_ValueChanged;
            FSInterface.AvionicsTypeChanged += FSInterface_AvionicsTypeChanged;
            FSInterface.AddonTypeChanged += FSInterface_AddonTypeChanged;



            // Reflects the restored trim mode in the labels. Auto hides them. Offset shows the
            // offset in hex plus the fixed up/down values, so the default 0x9093 gives "0x9093",
            // "Trim up: 2", "Trim down: 1". Button shows the joystick name and button numbers only
            // if StartCapture returns true. Axis, Key and any other value change nothing.
            switch (Globals.TrimType)        // offset, button, axis
            {
                case Globals.ControlTypeEnum.Auto:
                    trimResultLabel.Visible = false;
                    trimUpInputValueLabel.Visible = false;
                    trimDownInputValueLabel.Visible = false;
                    break;
                case Globals.ControlTypeEnum.Offset:
                    trimResultLabel.Visible = true;
                    trimUpInputValueLabel.Visible = true;
                    trimDownInputValueLabel.Visible = true;
                    // Convert.ToString(value, 16) yields lowercase hex with no padding or prefix,
                    // so 0x0ABC becomes "abc", then "ABC", then "0xABC".
                    string offsetBuffer = Convert.ToString(Globals.trimOffset, 16);          // convert to hexadecimal
                    offsetBuffer = offsetBuffer.ToUpper();                                     // make sure letters are uppercase
                    offsetBuffer = "0x" + offsetBuffer;
                    trimResultLabel.Text = offsetBuffer;
                    trimUpInputValueLabel.Text = "Trim up: " + Globals.trimUpValue.ToString();
                    trimDownInputValueLabel.Text = "Trim down: " + Globals.trimDownValue.ToString();
                    trimComboBox.Text = "Offset";
                    break;
                case Globals.ControlTypeEnum.Button:
                    // On a false result the labels keep their designer state while TrimType stays
                    // Button.
                    if (JoystickInput.StartCapture(Globals.joystickGuid) == true)
                    {
                        trimResultLabel.Visible = true;
                        trimUpInputValueLabel.Visible = true;
                        trimDownInputValueLabel.Visible = true;
                        trimResultLabel.Text = Globals.joystickName;
                        trimUpInputValueLabel.Text = "Trim up: B-" + Globals.trimUpButton.ToString();
                        trimDownInputValueLabel.Text = "Trim down: B-" + Globals.trimDownButton.ToString();
                    }
                    break;
                case Globals.ControlTypeEnum.Axis:
                    break;
                case Globals.ControlTypeEnum.Key:
                    break;
                default:
                    
                    break;
            }
            // Lowered only after the trim switch, so any handler run during the restore above
            // still saw the flag set.
            firstTimeTrimUpInput = false;

            // Same restore pattern for lever 1: Auto hides the result label and Offset shows the
            // saved offset as "0x" plus uppercase hex. Button, Axis and other values leave the
            // label as designed.
            switch (Globals.ThrottleLever1Type)        // offset, button, axis
            {
                case Globals.ControlTypeEnum.Auto:
                    throttle1ResultLabel.Visible = false;
                    throttleLever1ComboBox.Text = "Auto";
                    break;

                case Globals.ControlTypeEnum.Offset:
                    throttle1ResultLabel.Visible = true;
                    string offsetBuffer = Convert.ToString(Globals.throttleLever1Offset, 16);          // convert to hexadecimal
                    offsetBuffer = offsetBuffer.ToUpper();                                     // make sure letters are uppercase
                    offsetBuffer = "0x" + offsetBuffer;
                    throttle1ResultLabel.Text = offsetBuffer;
                    throttleLever1ComboBox.Text = "Offset";
                    break;

                case Globals.ControlTypeEnum.Button:
                    break;
                case Globals.ControlTypeEnum.Axis:
                    break;
                 default:
                    break;
            }
            firstTimeThrottle1Input = false;

            // Same as lever 1, using the lever 2 offset, label and flag.
            switch (Globals.ThrottleLever2Type)        // offset, button, axis
            {
                case Globals.ControlTypeEnum.Auto:
                    throttle2ResultLabel.Visible = false;
                    throttleLever2ComboBox.Text = "Auto";
                    break;

                case Globals.ControlTypeEnum.Offset:
                    throttle2ResultLabel.Visible = true;
                    string offsetBuffer = Convert.ToString(Globals.throttleLever2Offset, 16);          // convert to hexadecimal
                    offsetBuffer = offsetBuffer.ToUpper();                                     // make sure letters are uppercase
                    offsetBuffer = "0x" + offsetBuffer;
                    throttle2ResultLabel.Text = offsetBuffer;
                    throttleLever2ComboBox.Text = "Offset";
                    break;

                case Globals.ControlTypeEnum.Button:
                    break;
                case Globals.ControlTypeEnum.Axis:
                    break;
                default:
                    break;
            }
            firstTimeThrottle2Input = false;

            // Clears the calibration image at start; UI_UpdateTimerTick sets the done image once
            // Globals.calibrationDoneText equals "Closed".
            calibrationStatusLabel.Image = null;

            MinimizeTimer.Elapsed +=
                (sender, e) =>
                    {
                        MinimizeMainWindow();
                    };
            // With AutoReset false and Enabled false the timer does nothing until something
            // enables it. It then fires once, 3000 ms later, calls MinimizeMainWindow and stops.
            MinimizeTimer.Interval = 3000;
            MinimizeTimer.Enabled = false;
            MinimizeTimer.AutoReset = false;

            // The parking brake and speed brake buttons are always shown, and the trim buttons and
            // v4 label always hidden, whatever the settings.
            blockPB_Button.Visible = true;       
            releasePB_Button.Visible = true;                             
            fullSB_Button.Visible = true;
            retractSB_Button.Visible = true;
 
            trimDownButton.Visible = false;
            trimUpButton.Visible = false;
            v4Label.Visible = false;

            // One flag switches all six lever source selectors together; when it is false the
            // restored lever types cannot be changed from this window.
            if (Globals.showAdditionalFeaturesOption)
            {
                reverserLever1ComboBox.Visible = true;
                reverserLever2ComboBox.Visible = true;
                throttleLever1ComboBox.Visible = true;
                throttleLever2ComboBox.Visible = true;
                flapsLeverComboBox.Visible = true;             
                spoilerLeverComboBox.Visible = true;
            }
            else
            {
                reverserLever1ComboBox.Visible = false;
                reverserLever2ComboBox.Visible = false;
                throttleLever1ComboBox.Visible = false;
                throttleLever2ComboBox.Visible = false;
                flapsLeverComboBox.Visible = false;        
                spoilerLeverComboBox.Visible = false;
            }
        }

        /// <summary>
        /// Builds the object stored in Globals.PMDG_I_O on the UI thread, passing this form's
        /// window handle. Reading Handle inside the invoked delegate keeps it on the thread that
        /// owns the form. Invoke blocks the caller until construction finishes and throws if the
        /// form's handle does not exist yet.
        /// </summary>
        public void CreateSimconnection()       // called if TM_737 is connected
        {
            MethodInvoker mi1 = delegate
            {
                Globals.PMDG_I_O = new PMDG_Interface(this.Handle);       // returns this name from PMDG_I_O, but the object is still Globals.PMDG_I_O
               
            };

            Invoke(mi1);                                                // FS type display is invoked
        }


        /// <summary>
        /// Runs on the thread that raises FS_Connected. The logo update is marshalled with Invoke,
        /// and SyncIO is called only after Invoke returns, so the logo is already updated when the
        /// lever reader is resynchronised.
        /// </summary>
        void FSInterface_FS_ConnectedChanged(object sender, FsInterface.FSConnectedEventArgs e)
        {
            switch (e.fsType)
            {
                case Globals.FsEnumType.FS98:
                    break;
                case Globals.FsEnumType.FS2000:
                    break;
                case Globals.FsEnumType.CFS2:
                    break;
                case Globals.FsEnumType.CFS1:
                    break;
                case Globals.FsEnumType.reserved:
                    break;
                case Globals.FsEnumType.FS2002:
                    break;
                case Globals.FsEnumType.FS2004:   // FS9
                    break;
                case Globals.FsEnumType.FSX:      // FSX
                    break;
                case Globals.FsEnumType.ESP:      // ESP, can be ignored as ESP is based on FSX
                    break;
                case Globals.FsEnumType.P3D:      // Lockheed Martin Prepar3D
                    break;
                case Globals.FsEnumType.reserved1:    // give someone else the chance to invent a new simulator
                    break;
                case Globals.FsEnumType.P3D_V4:      // Lockheed Martin Prepar3DV4
                    break;
                case Globals.FsEnumType.reserved13:      
                    break;
                case Globals.FsEnumType.reserved14:      
                    break;
                case Globals.FsEnumType.reserved15:      
                    break;
                case Globals.FsEnumType.reserved16:      
                    break;
                case Globals.FsEnumType.reserved17:      
                    break;
                case Globals.FsEnumType.reserved18:      
                    break;
                case Globals.FsEnumType.reserved19:      
                    break;
                case Globals.FsEnumType.X_Plane:
                    break;
            }

            // Picks a logo by simulator type; types without a case, such as FS98 or the reserved
            // values, get the unknown logo. None also writes "0" to the data-rate label, which in
            // this file is otherwise set only from offset 0x0274 in FSInterface_FS_ValueChanged.
            MethodInvoker mi1 = delegate             // selects the proper picture
            {
                switch (e.fsType)
                {
                    case Globals.FsEnumType.X_Plane:
                        fsTypeLabel.Image = global::JalsaTor.Properties.Resources.x_plane_logo_klein;
                        break;
                    case Globals.FsEnumType.P3D:
                        fsTypeLabel.Image = global::JalsaTor.Properties.Resources.prepar3DLogo;
                        break;
                    case Globals.FsEnumType.FSX:
                        fsTypeLabel.Image = global::JalsaTor.Properties.Resources.FSX_Logo_title_klein;
                        break;
                    case Globals.FsEnumType.FS2004:
                        fsTypeLabel.Image = global::JalsaTor.Properties.Resources.fs9logo_klein;
                        break;
                    case Globals.FsEnumType.AMST:
                        fsTypeLabel.Image = global::JalsaTor.Properties.Resources.logo;
                        break;
                    case Globals.FsEnumType.None:
                        fsTypeLabel.Image = global::JalsaTor.Properties.Resources.noFS_logo_klein;
                        fsDatarateValueLabel.Text = "0";    // set to 0 Hz
                        break;
                    default:
                        fsTypeLabel.Image = global::JalsaTor.Properties.Resources.fs_unknown;
                        break;
                }


            };

            Invoke(mi1);                                                // FS type display is invoked

            TQInterface.SyncIO();                                       // triggers Timer in class (Timer is created in class)
        }

        /// <summary>
        /// Shows the logo for the reported avionics type; None and any unlisted value both get the
        /// not-found image. Only the picture changes here; Globals.AvionicsType and
        /// avionicsSuiteComboBox are not written.
        /// </summary>
        void FSInterface_AvionicsTypeChanged(object sender, FsInterface.AvionicsTypeChangedEventArgs e)
        {
            MethodInvoker mi1 = delegate             // selects the proper picture
            {
                switch (e.avionicsType)
                {
                    case Globals.AvionicsTypeEnum.None:
                        avionicsLabel.Image = global::JalsaTor.Properties.Resources.noAviationSuiteFound;
                        break;
                    case Globals.AvionicsTypeEnum.ProSim737:
                        avionicsLabel.Image = global::JalsaTor.Properties.Resources.proSim_logo;
                        break;
                    case Globals.AvionicsTypeEnum.SimAvionics:
                        avionicsLabel.Image = global::JalsaTor.Properties.Resources.sim_avionics_logo;
                        break;
                    case Globals.AvionicsTypeEnum.ProjectMagenta:
                        avionicsLabel.Image = global::JalsaTor.Properties.Resources.projectMagenta_smalllogo;
                        break;
                    default:
                        avionicsLabel.Image = global::JalsaTor.Properties.Resources.noAviationSuiteFound;
                        break;
                }


            };

            Invoke(mi1);                                                // FS type display is invoked
        }



        /// <summary>
        /// Receives add-on type changes from FSInterface; it writes neither Globals.AddOnType nor
        /// aircraftAddonComboBox.
        /// </summary>
        void FSInterface_AddonTypeChanged(object sender, FsInterface.AddonTypeChangedEventArgs e)
        {
            switch (e.addonType)
            {
                case Globals.AddOnTypeEnum.None:
                    break;
                case Globals.AddOnTypeEnum.JetstreamProSim737:
                    break;
                case Globals.AddOnTypeEnum.IFly:        // type determined by TCDS code in Simconnect in V1.2, with external TCDS generator before
                    break;
                case Globals.AddOnTypeEnum.PMDG737:            // type determined by Simconnect and TCDS
                    break;
                case Globals.AddOnTypeEnum.X_737:
                    break;
                case Globals.AddOnTypeEnum.IXEG737:
                    break;
                default:
                    break;
            }    
        }

        /// <summary>
        /// Dispatches on the simulator offset carried in the event. Only offset 0x0274 touches the
        /// UI, through Invoke. The other three listed offsets can only reset the shared
        /// auto-throttle flip-flop, and any other offset, including 0x3102, is ignored.
        /// </summary>
        private void FSInterface_FS_ValueChanged(object sender, FsInterface.FSEventArgs e)
        {
            int offset = e.offset;
            switch (offset)
            {
                case 0x0274:        // update rate offset
                    // Invoke can throw, for example ObjectDisposedException or
                    // InvalidOperationException once the form is closing and its handle is gone.
                    // The empty catch drops such an update so the raising thread carries on.
                    try
                    {
                        MethodInvoker mi1 = delegate                                        // u can only update GUI in the specific thread in which it was created
                        {
                        fsDatarateValueLabel.Text = Convert.ToString(e.fsValue);
                        };
                        Invoke(mi1);
                    }
                    catch 
                    {
                    }
                    break;
               
                // Only a value of 0 acts, resetting the flip-flop whatever state it was in; a
                // nonzero value leaves it unchanged. The same rule holds for 0x6535 and 0x9409, so
                // any one of the three reaching 0 resets it.
                case 0x04F0:
                    if (e.fsValue == 0)
                    {
                        SELDENO_ReadValues.ThrottleQ_ATEngagementFlipFlop = SELDENO_ReadValues.FlipFlopEnum.Reset;  // as engange bit deceeds, reset sequenze of flipflop to "back off"
                    }
                    break;
                case 0x6535:
                    if (e.fsValue == 0)
                    {
                        SELDENO_ReadValues.ThrottleQ_ATEngagementFlipFlop = SELDENO_ReadValues.FlipFlopEnum.Reset;  // as engange bit deceeds, reset sequenze of flipflop to "back off"
                    }
                    break;
                case 0x9409:
                    if (e.fsValue == 0)
                    {
                        SELDENO_ReadValues.ThrottleQ_ATEngagementFlipFlop = SELDENO_ReadValues.FlipFlopEnum.Reset;  // as engange bit deceeds, reset sequenze of flipflop to "back off"
                    }
                    break;
                case 0x3102:
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Repaints status from shared static state. A Windows Forms timer ticks on the UI thread,
        /// where Invoke runs the delegate synchronously, so the delegate finishes before the tick
        /// returns.
        /// </summary>
        void UI_UpdateTimerTick(object sender, EventArgs e)
        {
            MethodInvoker mi1 = delegate
            {
                // Compares by string value; once the done image is set, this tick never clears it,
                // even if calibrationDoneText changes later.
                if (Globals.calibrationDoneText == "Closed")
                {
                    calibrationStatusLabel.Image = global::JalsaTor.Properties.Resources.calibrationDone;
                } 

                // Green only while the flip-flop is Set; Reset or any other state shows the
                // default button colour.
                if (SELDENO_ReadValues.ThrottleQ_ATEngagementFlipFlop == SELDENO_ReadValues.FlipFlopEnum.Set)
                {
                    autoThrustCMDStatusLabel.BackColor = Color.LightGreen;
                }
                else
                {
                    autoThrustCMDStatusLabel.BackColor = SystemColors.ButtonFace;
                }

                // The autopilot label has two meanings. Without inhibit it mirrors stab trim
                // activity (green or default colour); with inhibit it mirrors auto-thrust status
                // (green or red). For example, inhibit on and auto-thrust off gives red even while
                // trim is active.
                if (Globals.autopilotTrimInhibit == false)
                {
                    if (SELDENO_ReadValues.ThrottleQ_StabTrimStatus)    // trim active
                    {
                        autopilotCMDStatusLabel.BackColor = Color.LightGreen;
                    }
                    else                           // trim not active
                    {
                        autopilotCMDStatusLabel.BackColor = SystemColors.ButtonFace;
                    }
                }
                else    // inhibit trim switch is set
                {
                    if (SELDENO_ReadValues.ThrottleQ_autothrustStatus == true)         // display green is autothrust is on
                    {
                        autopilotCMDStatusLabel.BackColor = Color.LightGreen;
                    }
                    else
                    {
                        autopilotCMDStatusLabel.BackColor = Color.Red;
                    }
                }

                // Called inside the delegate, so it also runs on the UI thread on every tick.
                UpdateTQStatusInfo();
            };

            Invoke(mi1);                                                // updates main thread

        }

        /// <summary>
        /// Load comes before Shown, so status repaints can begin before the interfaces are started
        /// in PRIRATOR_Console_Shown.
        /// </summary>
        private void JalsaTor_Load(object sender, EventArgs e)     // last thing is run at the end of class loading
        {
            UI_UpdateTimer.Enabled = true;
        }

        /// <summary>
        /// Startup sequence once the form is visible. It clears the calibrated and initialised
        /// flags, starts FSInterface, shows the calibration dialog if the warning is not suppressed
        /// or calibration is forced, then starts TQInterface. ShowDialog blocks until the dialog
        /// closes, so this RequestStart is not reached while the dialog is open. FSInterface is
        /// already running, and its events can arrive meanwhile.
        /// </summary>
        private void PRIRATOR_Console_Shown(object sender, System.EventArgs e)     // last thing is run at the end of showing main form
        {

            Globals._seldenoCalibrated = false;    // flag to tell, that TQ should not be touched before calibration was done
            Globals._seldenoInitialised = false;

            File_io.WriteToLogFile(" =>Start PRIRATOR TQ FS interface");
            FSInterface.RequestStart();

            if ((Globals._dontshowCalibrationWarningAgain == false) || (Globals.throttleMustBeCalibrated == true))   // show calibration even if not wanted
            {
                // The using block disposes the dialog once ShowDialog returns, since a form shown
                // with ShowDialog is not disposed when it closes.
                using (Calibration_Form calibrationForm = new Calibration_Form("", "Caution calibration", ""))        // string unused but necessary
                {
                    calibrationForm.ShowDialog();
                }
            }

            File_io.WriteToLogFile(" =>Start PRIRATOR TQ interface");
            TQInterface.RequestStart();     // start TQ_Reader only after calibration done
        }


        /// <summary>
        /// Shuts down in this order: the object in Globals.PMDG_I_O if connected, joystick capture,
        /// FSInterface, then TQInterface. The three Sleep calls block the UI thread for 100 + 1050
        /// + 500 = 1650 ms in total, giving each stop request time before the next one is made.
        /// </summary>
        private void JalsaTor_Closing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Close is called only while SimconnectConnected is set; Globals.PMDG_I_O is created
            // only by CreateSimconnection.
            if (Globals.SimconnectConnected)
            {
                Globals.PMDG_I_O.Close();      // shuts down simconnect object in PMDG Interface
            }
            File_io.WriteToLogFile("PRIRATOR TQ Form closing");
            JoystickInput.StopCapture();
            Thread.Sleep(100);
            FSInterface.RequestStop();
            Thread.Sleep(1050);
            TQInterface.RequestStop();
            Thread.Sleep(500);

        }

        /// <summary>
        /// Runs after Closing; disposing the NotifyIcon removes it from the notification area at
        /// once.
        /// </summary>
        private void JalsaTor_Closed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            PRIRATOR_NotifyIcon.Dispose();                       // tray icon  needs to be disposed?
            File_io.WriteToLogFile("PRIRATOR TQ Form closed done");
        }

     
       
        /// <summary>
        /// Applies the user's choice of source for lever 1, and does nothing while
        /// firstTimeThrottle1Input is true. Index 0 selects Auto. Index 1 opens the offset dialog,
        /// then reads Globals.throttleLever1Offset and keeps Offset only if it is above 0. Index 3
        /// selects Axis, and 2 or any other index keeps the current type. Every run past the flag
        /// check logs the type and saves the XML config.
        /// </summary>
        private void throttle1LeverComboBoxChanged(object sender, EventArgs e)
        {
            ComboBox thisComboBox = (ComboBox)sender;
            if (firstTimeThrottle1Input == false)
            {
                int comboBoxIndex = thisComboBox.SelectedIndex;
                switch (comboBoxIndex)
                {
                    case 0:  // no change, just display change label
                        throttle1ResultLabel.Visible = false;
                        Globals.ThrottleLever1Type = Globals.ControlTypeEnum.Auto;
                        break;
                    case 1:     // Offset
                        using (WordOffsetInputForm offsetForm = new WordOffsetInputForm("Please use a 2 byte offset of your choice, input in HEX", "Offset Input", "throttleLever1"))
                        {
                            offsetForm.ShowDialog();
                            string offsetBuffer = Convert.ToString(Globals.throttleLever1Offset, 16);          // convert to hexadecimal
                            offsetBuffer = "0x" + offsetBuffer.ToUpper();                                     // make sure letters are uppercase
                            throttle1ResultLabel.Text = offsetBuffer;       
                            // An offset of 0 counts as none: the label text becomes "0x0" but is
                            // hidden, and the type reverts to Auto.
                            if (Globals.throttleLever1Offset > 0)
                            {
                                throttle1ResultLabel.Visible = true;
                                Globals.ThrottleLever1Type = Globals.ControlTypeEnum.Offset;
                            }
                            else
                            {
                                throttle1ResultLabel.Visible = false;
                                Globals.ThrottleLever1Type = Globals.ControlTypeEnum.Auto;
                            }
                        }
                        break;
                    case 2:     // Button
                        break;
                    case 3:     // Axis
                        Globals.ThrottleLever1Type = Globals.ControlTypeEnum.Axis;
                        break;
                }
                File_io.WriteToLogFile("Throttle1LeverType => " + Globals.ThrottleLever1Type);
                Globals.XmlConfigFile.WriteToXML();
            }
        }

        /// <summary>
        /// Same as the lever 1 handler, with lever 2's flag, offset and label. Index 2 has no case
        /// here, so like any other unlisted index it keeps the current type but still logs and
        /// saves.
        /// </summary>
        private void throttle2LeverComboBoxChanged(object sender, EventArgs e)
        {
            ComboBox thisComboBox = (ComboBox)sender;
            if (firstTimeThrottle2Input == false)
            {
                int comboBoxIndex = thisComboBox.SelectedIndex;
                switch (comboBoxIndex)
                {
                    case 0:  // no change, just display change label
                        throttle2ResultLabel.Visible = false;
                        Globals.ThrottleLever2Type = Globals.ControlTypeEnum.Auto;
                        break;
                    case 1:     // Offset
                        using (WordOffsetInputForm offsetForm = new WordOffsetInputForm("Please use a 2 byte offset of your choice, input in HEX", "Offset Input", "throttleLever2"))
                        {
                            offsetForm.ShowDialog();
                            string offsetBuffer = Convert.ToString(Globals.throttleLever2Offset, 16);          // convert to hexadecimal
                            offsetBuffer = "0x" + offsetBuffer.ToUpper();                                     // make sure letters are uppercase
                            throttle2ResultLabel.Text = offsetBuffer;
                            if (Globals.throttleLever2Offset > 0)
                            {
                                throttle2ResultLabel.Visible = true;
                                Globals.ThrottleLever2Type = Globals.ControlTypeEnum.Offset;
                            }
                            else
                            {
                                throttle2ResultLabel.Visible = false;
                                Globals.ThrottleLever2Type = Globals.ControlTypeEnum.Auto;
                            }
                        }
                        break;
                    case 3:     // Axis
                        Globals.ThrottleLever2Type = Globals.ControlTypeEnum.Axis;
                        break;
                }
                File_io.WriteToLogFile("Throttle2LeverType => " + Globals.ThrottleLever2Type);
                Globals.XmlConfigFile.WriteToXML();
            }
        }


        /// <summary>
        /// Not guarded by a firstTime flag. Index 0 hides the second parking brake combo box and
        /// index 1 shows it; 2, 3 and any other index leave its visibility as it was. Nothing is
        /// written to Globals or the config.
        /// </summary>
        private void parkingBrakeComboBoxChanged(object sender, EventArgs e)
        {
            ComboBox thisComboBox = (ComboBox)sender;
            int comboBoxIndex = thisComboBox.SelectedIndex;
            switch (comboBoxIndex)
            {
                case 0:  // no change, just display change label
                    parkingBrakeComboBox1.Visible = false;
                    break;
                case 1:     // Simconnect
                    parkingBrakeComboBox1.Visible = true;
                    break;
                case 2:     // Offset
                    break;
                case 3:     // Button
                    break;
            }
        }

        private void stabTrimTrackBarValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Holds the lock shared with code that reads and writes process values while the flag
        /// changes and while the log and XML config are written, so those readers wait for the file
        /// writes to finish. The flag simply follows Checked.
        /// </summary>
        private void TrimInibit_CheckboxTicked(object sender, EventArgs e)
        {
            lock (Globals._processValuesReadWriteSyncLock)
            {
                if (autopilotTrimInhibitCheckBox.Checked == true)
                {
                    Globals.autopilotTrimInhibit = true;
                }
                else
                {
                    Globals.autopilotTrimInhibit = false;
                }
                File_io.WriteToLogFile("TrimInhibit => " + Globals.autopilotTrimInhibit);
                Globals.XmlConfigFile.WriteToXML();
            }
        }

        /// <summary>
        /// Maps track bar position to trim speed by adding 5, so position 3 gives trimSpeedValue 8;
        /// the constructor stores the reverse, value minus 5. The deadband update, log line and
        /// config save all happen under the same lock as TrimInibit_CheckboxTicked.
        /// </summary>
        private void StabTrimIntensityChanged(object sender, EventArgs e)
        {
            lock (Globals._processValuesReadWriteSyncLock)
            {
                Globals.trimSpeedValue = stabTrimIntensityTrackBar.Value + 5;      // trackbar value plus deadband offset
                SELDENO_ReadValues.StabTrimWheels.SetDeadBand(Globals.trimSpeedValue);
                File_io.WriteToLogFile("StabTrimDeadband => " + Globals.trimSpeedValue);
                Globals.XmlConfigFile.WriteToXML();
            }
        }

        private void avionicsChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows a fixed version string; the text is not read from the assembly.
        /// </summary>
        private void ShowVersionBox(object sender, EventArgs e)
        {
            MessageBox.Show("PRIRATOR TQ Console V 1.8.1 no Simconnect", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
