/*
 * Walks the user through recording both end readings of four analog levers, one lever group at a
 * time, and stores them in the shared Globals.positionMinValue and Globals.positionMaxValue
 * arrays. Readings arrive through the reader's AnalogValueChanged event and are marshalled onto
 * the UI thread. Each reading is cached per lever and enables a Set button only while that lever
 * sits near the matching end. Each Set click copies the cached reading into a fixed array slot and
 * logs it. Once both ends of a lever are recorded, the next group unlocks in the order speed
 * brake, left reverser, right reverser, flaps. After flaps, Done writes the configuration file and
 * closes the dialog, and closing unsubscribes from the reader and shows a caution dialog.
 */
namespace JalsaTor
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Class for manual calibrating of the max., min. values from the
    /// certain analog inputs (speed brake, reversers, flaps).
    /// </summary>
    public class ManualCalibrationForm : Form
    {
        /// <summary>
        /// Reader whose AnalogValueChanged event feeds this form. It is subscribed in the
        /// three-argument constructor and unsubscribed both in ManualCalFormCloses and in the
        /// finalizer.
        /// </summary>
        private SELDENO_ReadValues Instance;
        /// <summary>
        /// Latest raw reading for each lever, overwritten on every event for that channel. The Set
        /// handlers store whatever value is here at click time.
        /// </summary>
        private int speedBrakeValue;
        private int reverser1Value;
        private int reverser2Value;
        private int flapsValue;

        /// <summary>
        /// Per-end completion flags. Once a flag is true, that end's Set button stays disabled on
        /// every later reading, and when both flags of a lever are true the next lever group is
        /// enabled. No shown code resets them, so each end can be recorded once per form instance.
        /// </summary>
        private bool speedBrakeMinValueDone;
        private bool speedBrakeMaxValueDone;
        private bool leftRevMaxValueDone;
        private bool rightRevMaxValueDone;
        private bool flapsMaxValueDone;
        private bool leftRevMinValueDone;
        private bool rightRevMinValueDone;
        private bool flapsMinValueDone;

        public ManualCalibrationForm()
        {
            // Set before InitializeComponent, and the designer code does not change the border
            // style, so the dialog stays non-resizable.
            FormBorderStyle = FormBorderStyle.FixedSingle;
            InitializeComponent();
        }

        /// <summary>
        /// The handler is used as an SELDENO_ReadValues and its AnalogValueChanged event drives all
        /// live readings. At start only the speed brake group is enabled, which enforces the
        /// calibration order, and Done stays disabled until the flaps are finished.
        /// </summary>
        public ManualCalibrationForm(string Description, string Fenstertext, object handler) : this()
        {
            Instance = handler as SELDENO_ReadValues;
            // Subscribed before the window exists. Readings that arrive before the handle is
            // created make Invoke throw, and the catch in the handler discards them.
            Instance.AnalogValueChanged += Instance_AnalogValueChanged;
            // Disabling a GroupBox also disables the Set buttons inside it, whatever Enabled value
            // the reading handler gives them, so only the speed brake buttons can be clicked at
            // first.
            speedBrakerGroupBox.Enabled = true;
            leftRevLeverGroupBox.Enabled = false;
            rightRevLeverGroupBox.Enabled = false;
            flapsLeverGroupBox.Enabled = false;
            DoneButton.Enabled = false;
        }

        ~ManualCalibrationForm()
        {
            // Same unsubscribe as in ManualCalFormCloses, run again when the garbage collector
            // finalizes the form.
            Instance.AnalogValueChanged -= Instance_AnalogValueChanged;
        }

        /// <summary>
        /// Raised by SELDENO_ReadValues for each analog channel. Each lever has three bands: near
        /// its max end, near its min end, and a middle band. The Set button for an end is enabled
        /// only while the reading is in that end's band and that end is not yet recorded. In the
        /// middle band the value is shown in red and both buttons are disabled.
        /// </summary>
        private void Instance_AnalogValueChanged(object sender, SELDENO_ReadValues.TQAnalogEventArgs e)
        {
            try
            {
                // All control updates are wrapped in one delegate because WinForms controls may
                // only be touched on the thread that created them, while the event may be raised
                // on another thread.
                MethodInvoker m = new MethodInvoker(delegate ()
                {
                    // Channels other than the four levers fall to default and change nothing.
                    switch (e.ValueNumber)
                    {
                        case SELDENO_ReadValues.AnalogValueEnum.SpoilerLeverValue:
                            {
                                // Speed brake bands: above 2000 is the max end, below 1000 the min
                                // end, and 1000 to 2000 inclusive the middle. For example, 2500
                                // enables Set SB Up if that end is not done, while exactly 1000 or
                                // 2000 count as middle and turn the label red.
                                if (e.AnalogValue > 2000)
                                {
                                    speedBrakerValueLabel.ForeColor = System.Drawing.Color.Black;
                                    if (speedBrakeMaxValueDone)
                                    {
                                        setMaxSBrakerButton.Enabled = false;
                                    }
                                    else
                                    {
                                        setMaxSBrakerButton.Enabled = true;
                                    }
                                    // The opposite button is always turned off in an end band, so
                                    // at most one Set button per lever is enabled at a time.
                                    setMinSBrakerButton.Enabled = false;
                                }
                                else if (e.AnalogValue < 1000)
                                {
                                    speedBrakerValueLabel.ForeColor = System.Drawing.Color.Black;
                                    if (speedBrakeMinValueDone)
                                    {
                                        setMinSBrakerButton.Enabled = false;
                                    }
                                    else
                                    {
                                        setMinSBrakerButton.Enabled = true;
                                    }
                                    setMaxSBrakerButton.Enabled = false;
                                }
                                else
                                {
                                    speedBrakerValueLabel.ForeColor = System.Drawing.Color.Red;
                                    setMinSBrakerButton.Enabled = false;
                                    setMaxSBrakerButton.Enabled = false;
                                }
                                // Label text and cache are updated in every band, so a middle-band
                                // value is still shown and cached but cannot be recorded because
                                // both buttons are off.
                                speedBrakerValueLabel.Text = string.Format("Speed brake = {0:0000}", e.AnalogValue);
                                speedBrakeValue = e.AnalogValue;
                                break;
                            }

                        case SELDENO_ReadValues.AnalogValueEnum.ReverserLever1Value:
                            {
                                // Reversers and flaps use a higher max threshold than the speed
                                // brake: only above 3000 is the max end. A reading of 2500 that
                                // would enable the speed brake max is middle band here.
                                if (e.AnalogValue > 3000)
                                {
                                    reverser1ValueLabel.ForeColor = System.Drawing.Color.Black;
                                    if (leftRevMaxValueDone)
                                    {
                                        setMaxLeftRevButton.Enabled = false;
                                    }
                                    else
                                    {
                                        setMaxLeftRevButton.Enabled = true;
                                    }
                                    setMinLeftRevButton.Enabled = false;
                                }
                                else if (e.AnalogValue < 1000)
                                {
                                    reverser1ValueLabel.ForeColor = System.Drawing.Color.Black;
                                    setMaxLeftRevButton.Enabled = false;
                                    if (leftRevMinValueDone)
                                    {
                                        setMinLeftRevButton.Enabled = false;
                                    }
                                    else
                                    {
                                        setMinLeftRevButton.Enabled = true;
                                    }
                                }
                                else
                                {
                                    reverser1ValueLabel.ForeColor = System.Drawing.Color.Red;
                                    setMaxLeftRevButton.Enabled = false;
                                    setMinLeftRevButton.Enabled = false;
                                }
                                reverser1ValueLabel.Text = string.Format("Left Rev.: {0:0000}", e.AnalogValue);
                                reverser1Value = e.AnalogValue;
                                break;
                            }

                        // Right reverser uses the same bands as the left one, with its own flags,
                        // buttons and label.
                        case SELDENO_ReadValues.AnalogValueEnum.ReverserLever2Value:
                            {
                                if (e.AnalogValue > 3000)
                                {
                                    reverser2ValueLabel.ForeColor = System.Drawing.Color.Black;
                                    if (rightRevMaxValueDone)
                                    {
                                        setMaxRightRevButton.Enabled = false;
                                    }
                                    else
                                    {
                                        setMaxRightRevButton.Enabled = true;
                                    }
                                    setMinRightRevButton.Enabled = false;
                                }
                                else if (e.AnalogValue < 1000)
                                {
                                    reverser2ValueLabel.ForeColor = System.Drawing.Color.Black;
                                    setMaxRightRevButton.Enabled = false;
                                    if (rightRevMinValueDone)
                                    {
                                        setMinRightRevButton.Enabled = false;
                                    }
                                    else
                                    {
                                        setMinRightRevButton.Enabled = true;
                                    }
                                }
                                else
                                {
                                    reverser2ValueLabel.ForeColor = System.Drawing.Color.Red;
                                    setMaxRightRevButton.Enabled = false;
                                    setMinRightRevButton.Enabled = false;
                                }
                                reverser2ValueLabel.Text = string.Format("Right Rev.: {0:0000}", e.AnalogValue);
                                reverser2Value = e.AnalogValue;
                                break;
                            }

                        case SELDENO_ReadValues.AnalogValueEnum.FlapsLeverValue:
                            {
                                // Flaps follow the reverser bands. Set flaps 40 is the max end and
                                // Set flaps Up the min end.
                                if (e.AnalogValue > 3000)
                                {
                                    flapsValueLabel.ForeColor = System.Drawing.Color.Black;
                                    if (flapsMaxValueDone)
                                    {
                                        setMaxFlapsButton.Enabled = false;
                                    }
                                    else
                                    {
                                        setMaxFlapsButton.Enabled = true;
                                    }
                                    setMinFlapsButton.Enabled = false;
                                }
                                else if (e.AnalogValue < 1000)
                                {
                                    flapsValueLabel.ForeColor = System.Drawing.Color.Black;
                                    setMaxFlapsButton.Enabled = false;
                                    if (flapsMinValueDone)
                                    {
                                        setMinFlapsButton.Enabled = false;
                                    }
                                    else
                                    {
                                        setMinFlapsButton.Enabled = true;
                                    }
                                }
                                else
                                {
                                    flapsValueLabel.ForeColor = System.Drawing.Color.Red;
                                    setMaxFlapsButton.Enabled = false;
                                    setMinFlapsButton.Enabled = false;
                                }
                                flapsValueLabel.Text = string.Format("Flaps: {0:0000}", e.AnalogValue);
                                flapsValue = e.AnalogValue;
                                break;
                            }

                        default:
                            break;
                    }
                });
                // Invoke runs the delegate on the UI thread and blocks the caller until it
                // finishes. An exception from Invoke or the delegate, for example when the form
                // has no window handle, is caught and discarded, so it does not propagate back to
                // the code raising the event.
                this.Invoke(m);
            }
            catch (Exception)
            {
            }
        }

        private void DoneButtonClicked(object sender, EventArgs e)
        {
            // Done is enabled only when both flaps ends are set, which requires all earlier levers
            // to be finished, so every Set handler in this form has run by the time this is
            // called.
            Globals.XmlConfigFile.WriteToXML(); // write to config.xml
            // If the form was shown with ShowDialog, setting DialogResult closes it, which raises
            // FormClosing and so runs ManualCalFormCloses.
            DialogResult = DialogResult.OK;     // return to main menu
        }

        private void SetMaxRightRevButtonClicked(object sender, EventArgs e)
        {
            // Right reverser is stored in slot 0 and left reverser in slot 1, the reverse of the 1
            // and 2 numbering used for the readings and the log text.
            Globals.positionMaxValue[0] = (uint)reverser2Value;
            rightRevMaxValueDone = true;
            setMaxRightRevButton.Enabled = false;
            // The max flag is always true at this point, so the group changes only if the min end
            // was already recorded. It then locks the speed brake and both reverser groups and
            // opens the flaps group.
            if (rightRevMaxValueDone && rightRevMinValueDone)    // next
            {
                speedBrakerGroupBox.Enabled = false;
                leftRevLeverGroupBox.Enabled = false;
                rightRevLeverGroupBox.Enabled = false;
                flapsLeverGroupBox.Enabled = true;
            }
            Console.WriteLine("Rev. 2 max: " + Globals.positionMaxValue[0].ToString());
            File_io.WriteToLogFile("Rev. 2 max: " + Globals.positionMaxValue[0].ToString());
        }

        private void SetMinRightRevButtonClicked(object sender, EventArgs e)
        {
            Globals.positionMinValue[0] = (uint)reverser2Value;
            rightRevMinValueDone = true;
            setMinRightRevButton.Enabled = false;
            if (rightRevMaxValueDone && rightRevMinValueDone)    // next
            {
                speedBrakerGroupBox.Enabled = false;
                leftRevLeverGroupBox.Enabled = false;
                rightRevLeverGroupBox.Enabled = false;
                flapsLeverGroupBox.Enabled = true;
            }
            Console.WriteLine("Rev. 2 min: " + Globals.positionMinValue[0].ToString());
            File_io.WriteToLogFile("Rev. 2 min: " + Globals.positionMinValue[0].ToString());
        }

        private void SetMaxLeftRevButtonClicked(object sender, EventArgs e)
        {
            // Left reverser readings go to slot 1, and finishing both left ends unlocks the right
            // reverser group.
            Globals.positionMaxValue[1] = (uint)reverser1Value;
            leftRevMaxValueDone = true;
            setMaxLeftRevButton.Enabled = false;
            if (leftRevMaxValueDone && leftRevMinValueDone)    // next
            {
                speedBrakerGroupBox.Enabled = false;
                leftRevLeverGroupBox.Enabled = false;
                rightRevLeverGroupBox.Enabled = true;
                flapsLeverGroupBox.Enabled = false;
            }
            Console.WriteLine("Rev. 1 max: " + Globals.positionMaxValue[1].ToString());
            File_io.WriteToLogFile("Rev. 1 max: " + Globals.positionMaxValue[1].ToString());
        }

        private void SetMinLeftRevButtonClicked(object sender, EventArgs e)
        {
            Globals.positionMinValue[1] = (uint)reverser1Value;
            leftRevMinValueDone = true;
            setMinLeftRevButton.Enabled = false;
            if (leftRevMaxValueDone && leftRevMinValueDone)    // next
            {
                speedBrakerGroupBox.Enabled = false;
                leftRevLeverGroupBox.Enabled = false;
                rightRevLeverGroupBox.Enabled = true;
                flapsLeverGroupBox.Enabled = false;
            }
            Console.WriteLine("Rev. 1 min: " + Globals.positionMinValue[1].ToString());
            File_io.WriteToLogFile("Rev. 1 min: " + Globals.positionMinValue[1].ToString());
        }

        private void SetMaxFlapsButtonClicked(object sender, EventArgs e)
        {
            // Flaps use slot 6 of both arrays.
            Globals.positionMaxValue[6] = (uint)flapsValue;
            flapsMaxValueDone = true;
            setMaxFlapsButton.Enabled = false;
            // Finishing flaps disables every lever group and enables Done, the last step of the
            // sequence.
            if (flapsMaxValueDone && flapsMinValueDone)    // next
            {
                speedBrakerGroupBox.Enabled = false;
                leftRevLeverGroupBox.Enabled = false;
                rightRevLeverGroupBox.Enabled = false;
                flapsLeverGroupBox.Enabled = false;
                DoneButton.Enabled = true;
            }
            Console.WriteLine("Flaps max: " + Globals.positionMaxValue[6].ToString());
            File_io.WriteToLogFile("Flaps max: " + Globals.positionMaxValue[6].ToString());
        }

        private void SetMinFlapsButtonClicked(object sender, EventArgs e)
        {
            Globals.positionMinValue[6] = (uint)flapsValue;
            flapsMinValueDone = true;
            setMinFlapsButton.Enabled = false;
            if (flapsMaxValueDone && flapsMinValueDone)    // next
            {
                speedBrakerGroupBox.Enabled = false;
                leftRevLeverGroupBox.Enabled = false;
                rightRevLeverGroupBox.Enabled = false;
                flapsLeverGroupBox.Enabled = false;
                DoneButton.Enabled = true;
            }
            Console.WriteLine("Flaps min: " + Globals.positionMinValue[6].ToString());
            File_io.WriteToLogFile("Flaps min: " + Globals.positionMinValue[6].ToString());
        }

        private void ManualCalFormCloses(object sender, FormClosingEventArgs e)
        {
            // Unsubscribes before the modal caution dialog so no more readings are marshalled to
            // this form while it closes.
            Instance.AnalogValueChanged -= Instance_AnalogValueChanged;
            using (ManualCalibrationCautionForm manualCalCaution = new ManualCalibrationCautionForm())
            {
                // ShowDialog blocks here, so the form finishes closing only after the caution
                // dialog is dismissed.
                manualCalCaution.ShowDialog();
            }
        }

        /// <summary>
        /// Wired by the designer code and does nothing.
        /// </summary>
        private void ManualCalibrationForm_Load(object sender, EventArgs e)
        {
        }

        private void ManualCalibrationForm_Shown(object sender, EventArgs e)
        {
            // Shown fires once, after the window handle exists, so any event raised during this
            // call can be marshalled with Invoke.
            Instance.SyncIO();
        }

        private void SetMinSpeedBrakerClick(object sender, EventArgs e)
        {
            // Speed brake is stored in slot 3 of both arrays.
            Globals.positionMinValue[3] = (uint)speedBrakeValue;
            speedBrakeMinValueDone = true;
            setMinSBrakerButton.Enabled = false;
            // When both speed brake ends are recorded, the left reverser group becomes the only
            // enabled group, and Done stays disabled.
            if (speedBrakeMinValueDone && speedBrakeMaxValueDone)    // next
            {
                speedBrakerGroupBox.Enabled = false;
                leftRevLeverGroupBox.Enabled = true;
                rightRevLeverGroupBox.Enabled = false;
                flapsLeverGroupBox.Enabled = false;
                DoneButton.Enabled = false;
            }
            Console.WriteLine("SB min: " + Globals.positionMinValue[3].ToString());
            File_io.WriteToLogFile("SB min: " + Globals.positionMinValue[3].ToString());
        }

        private void SetMaxSpeedBrakerClick(object sender, EventArgs e)
        {
            Globals.positionMaxValue[3] = (uint)speedBrakeValue;
            speedBrakeMaxValueDone = true;
            setMaxSBrakerButton.Enabled = false;
            if (speedBrakeMinValueDone && speedBrakeMaxValueDone)    // next
            {
                speedBrakerGroupBox.Enabled = false;
                leftRevLeverGroupBox.Enabled = true;
                rightRevLeverGroupBox.Enabled = false;
                flapsLeverGroupBox.Enabled = false;
                DoneButton.Enabled = false;
            }
            Console.WriteLine("SB max: " + Globals.positionMaxValue[3].ToString());
            File_io.WriteToLogFile("SB max: " + Globals.positionMaxValue[3].ToString());
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Holds designer components released in Dispose. It stays null here because
        /// InitializeComponent creates none.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label leftReverserLabel;
        private Button setMaxLeftRevButton;
        private Button setMinLeftRevButton;
        private GroupBox leftRevLeverGroupBox;
        private Button setMaxRightRevButton;
        private Button setMinRightRevButton;
        private GroupBox rightRevLeverGroupBox;
        private Button setMaxFlapsButton;
        private Button setMinFlapsButton;
        private GroupBox flapsLeverGroupBox;
        private Label label1;
        private Button DoneButton;
        private Label reverser1ValueLabel;
        private Label reverser2ValueLabel;
        private Label flapsValueLabel;
        private GroupBox speedBrakerGroupBox;
        private Label speedBrakerValueLabel;
        private Button setMinSBrakerButton;
        private Button setMaxSBrakerButton;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when called through Dispose(). base.Dispose
            // then frees the form and its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManualCalibrationForm));
            this.leftReverserLabel = new Label();
            this.setMaxLeftRevButton = new Button();
            this.setMinLeftRevButton = new Button();
            this.leftRevLeverGroupBox = new GroupBox();
            this.reverser1ValueLabel = new Label();
            this.setMaxRightRevButton = new Button();
            this.setMinRightRevButton = new Button();
            this.rightRevLeverGroupBox = new GroupBox();
            this.reverser2ValueLabel = new Label();
            this.setMaxFlapsButton = new Button();
            this.setMinFlapsButton = new Button();
            this.flapsLeverGroupBox = new GroupBox();
            this.flapsValueLabel = new Label();
            this.label1 = new Label();
            this.DoneButton = new Button();
            this.speedBrakerGroupBox = new GroupBox();
            this.speedBrakerValueLabel = new Label();
            this.setMinSBrakerButton = new Button();
            this.setMaxSBrakerButton = new Button();
            this.leftRevLeverGroupBox.SuspendLayout();
            this.rightRevLeverGroupBox.SuspendLayout();
            this.flapsLeverGroupBox.SuspendLayout();
            this.speedBrakerGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // leftReverserLabel
            // 
            this.leftReverserLabel.AutoSize = true;
            this.leftReverserLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.leftReverserLabel.Location = new System.Drawing.Point(8, 38);
            this.leftReverserLabel.Margin = new Padding(2, 0, 2, 0);
            this.leftReverserLabel.Name = "leftReverserLabel";
            this.leftReverserLabel.Size = new System.Drawing.Size(0, 20);
            this.leftReverserLabel.TabIndex = 0;
            // 
            // setMaxLeftRevButton
            // 
            this.setMaxLeftRevButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.setMaxLeftRevButton.Location = new System.Drawing.Point(36, 42);
            this.setMaxLeftRevButton.Margin = new Padding(2);
            this.setMaxLeftRevButton.Name = "setMaxLeftRevButton";
            this.setMaxLeftRevButton.Size = new System.Drawing.Size(130, 38);
            this.setMaxLeftRevButton.TabIndex = 3;
            this.setMaxLeftRevButton.Text = "Set Rev. Up";
            this.setMaxLeftRevButton.UseVisualStyleBackColor = true;
            this.setMaxLeftRevButton.Click += new EventHandler(this.SetMaxLeftRevButtonClicked);
            // 
            // setMinLeftRevButton
            // 
            this.setMinLeftRevButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.setMinLeftRevButton.Location = new System.Drawing.Point(36, 222);
            this.setMinLeftRevButton.Margin = new Padding(2);
            this.setMinLeftRevButton.Name = "setMinLeftRevButton";
            this.setMinLeftRevButton.Size = new System.Drawing.Size(130, 38);
            this.setMinLeftRevButton.TabIndex = 6;
            this.setMinLeftRevButton.Text = "Set Rev. Down";
            this.setMinLeftRevButton.UseVisualStyleBackColor = true;
            this.setMinLeftRevButton.Click += new EventHandler(this.SetMinLeftRevButtonClicked);
            // 
            // leftRevLeverGroupBox
            // 
            this.leftRevLeverGroupBox.Controls.Add(this.reverser1ValueLabel);
            this.leftRevLeverGroupBox.Controls.Add(this.setMaxLeftRevButton);
            this.leftRevLeverGroupBox.Controls.Add(this.setMinLeftRevButton);
            this.leftRevLeverGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.leftRevLeverGroupBox.Location = new System.Drawing.Point(221, 49);
            this.leftRevLeverGroupBox.Margin = new Padding(2);
            this.leftRevLeverGroupBox.Name = "leftRevLeverGroupBox";
            this.leftRevLeverGroupBox.Padding = new Padding(2);
            this.leftRevLeverGroupBox.Size = new System.Drawing.Size(206, 283);
            this.leftRevLeverGroupBox.TabIndex = 7;
            this.leftRevLeverGroupBox.TabStop = false;
            this.leftRevLeverGroupBox.Text = "Calibrate left reverser lever";
            // 
            // reverser1ValueLabel
            // 
            this.reverser1ValueLabel.AutoSize = true;
            this.reverser1ValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.reverser1ValueLabel.Location = new System.Drawing.Point(32, 140);
            this.reverser1ValueLabel.Name = "reverser1ValueLabel";
            this.reverser1ValueLabel.Size = new System.Drawing.Size(126, 20);
            this.reverser1ValueLabel.TabIndex = 7;
            this.reverser1ValueLabel.Text = "Left Rev. = 0000";
            // 
            // setMaxRightRevButton
            // 
            this.setMaxRightRevButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.setMaxRightRevButton.Location = new System.Drawing.Point(40, 42);
            this.setMaxRightRevButton.Margin = new Padding(2);
            this.setMaxRightRevButton.Name = "setMaxRightRevButton";
            this.setMaxRightRevButton.Size = new System.Drawing.Size(130, 38);
            this.setMaxRightRevButton.TabIndex = 3;
            this.setMaxRightRevButton.Text = "Set Rev. Up";
            this.setMaxRightRevButton.UseVisualStyleBackColor = true;
            this.setMaxRightRevButton.Click += new EventHandler(this.SetMaxRightRevButtonClicked);
            // 
            // setMinRightRevButton
            // 
            this.setMinRightRevButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.setMinRightRevButton.Location = new System.Drawing.Point(40, 222);
            this.setMinRightRevButton.Margin = new Padding(2);
            this.setMinRightRevButton.Name = "setMinRightRevButton";
            this.setMinRightRevButton.Size = new System.Drawing.Size(130, 38);
            this.setMinRightRevButton.TabIndex = 6;
            this.setMinRightRevButton.Text = "Set Rev. Down";
            this.setMinRightRevButton.UseVisualStyleBackColor = true;
            this.setMinRightRevButton.Click += new EventHandler(this.SetMinRightRevButtonClicked);
            // 
            // rightRevLeverGroupBox
            // 
            this.rightRevLeverGroupBox.Controls.Add(this.reverser2ValueLabel);
            this.rightRevLeverGroupBox.Controls.Add(this.setMaxRightRevButton);
            this.rightRevLeverGroupBox.Controls.Add(this.setMinRightRevButton);
            this.rightRevLeverGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rightRevLeverGroupBox.Location = new System.Drawing.Point(431, 49);
            this.rightRevLeverGroupBox.Margin = new Padding(2);
            this.rightRevLeverGroupBox.Name = "rightRevLeverGroupBox";
            this.rightRevLeverGroupBox.Padding = new Padding(2);
            this.rightRevLeverGroupBox.Size = new System.Drawing.Size(206, 283);
            this.rightRevLeverGroupBox.TabIndex = 8;
            this.rightRevLeverGroupBox.TabStop = false;
            this.rightRevLeverGroupBox.Text = "Calibrate right reverser lever";
            // 
            // reverser2ValueLabel
            // 
            this.reverser2ValueLabel.AutoSize = true;
            this.reverser2ValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.reverser2ValueLabel.Location = new System.Drawing.Point(36, 140);
            this.reverser2ValueLabel.Name = "reverser2ValueLabel";
            this.reverser2ValueLabel.Size = new System.Drawing.Size(136, 20);
            this.reverser2ValueLabel.TabIndex = 8;
            this.reverser2ValueLabel.Text = "Right Rev. = 0000";
            // 
            // setMaxFlapsButton
            // 
            this.setMaxFlapsButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.setMaxFlapsButton.Location = new System.Drawing.Point(38, 222);
            this.setMaxFlapsButton.Margin = new Padding(2);
            this.setMaxFlapsButton.Name = "setMaxFlapsButton";
            this.setMaxFlapsButton.Size = new System.Drawing.Size(130, 38);
            this.setMaxFlapsButton.TabIndex = 3;
            this.setMaxFlapsButton.Text = "Set flaps 40";
            this.setMaxFlapsButton.UseVisualStyleBackColor = true;
            this.setMaxFlapsButton.Click += new EventHandler(this.SetMaxFlapsButtonClicked);
            // 
            // setMinFlapsButton
            // 
            this.setMinFlapsButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.setMinFlapsButton.Location = new System.Drawing.Point(38, 42);
            this.setMinFlapsButton.Margin = new Padding(2);
            this.setMinFlapsButton.Name = "setMinFlapsButton";
            this.setMinFlapsButton.Size = new System.Drawing.Size(130, 38);
            this.setMinFlapsButton.TabIndex = 6;
            this.setMinFlapsButton.Text = "Set flaps Up";
            this.setMinFlapsButton.UseVisualStyleBackColor = true;
            this.setMinFlapsButton.Click += new EventHandler(this.SetMinFlapsButtonClicked);
            // 
            // flapsLeverGroupBox
            // 
            this.flapsLeverGroupBox.Controls.Add(this.flapsValueLabel);
            this.flapsLeverGroupBox.Controls.Add(this.setMaxFlapsButton);
            this.flapsLeverGroupBox.Controls.Add(this.setMinFlapsButton);
            this.flapsLeverGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.flapsLeverGroupBox.Location = new System.Drawing.Point(641, 49);
            this.flapsLeverGroupBox.Margin = new Padding(2);
            this.flapsLeverGroupBox.Name = "flapsLeverGroupBox";
            this.flapsLeverGroupBox.Padding = new Padding(2);
            this.flapsLeverGroupBox.Size = new System.Drawing.Size(206, 283);
            this.flapsLeverGroupBox.TabIndex = 9;
            this.flapsLeverGroupBox.TabStop = false;
            this.flapsLeverGroupBox.Text = "Calibrate flaps lever";
            // 
            // flapsValueLabel
            // 
            this.flapsValueLabel.AutoSize = true;
            this.flapsValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.flapsValueLabel.Location = new System.Drawing.Point(34, 140);
            this.flapsValueLabel.Name = "flapsValueLabel";
            this.flapsValueLabel.Size = new System.Drawing.Size(101, 20);
            this.flapsValueLabel.TabIndex = 9;
            this.flapsValueLabel.Text = "Flaps = 0000";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(106, 15);
            this.label1.Margin = new Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(613, 24);
            this.label1.TabIndex = 10;
            this.label1.Text = "Move the corresponding lever to min, max end and press \"Set ...\" button";
            // 
            // DoneButton
            // 
            this.DoneButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DoneButton.Location = new System.Drawing.Point(379, 342);
            this.DoneButton.Margin = new Padding(2);
            this.DoneButton.Name = "DoneButton";
            this.DoneButton.Size = new System.Drawing.Size(98, 36);
            this.DoneButton.TabIndex = 11;
            this.DoneButton.Text = "Done";
            this.DoneButton.UseVisualStyleBackColor = true;
            this.DoneButton.Click += new EventHandler(this.DoneButtonClicked);
            // 
            // speedBrakerGroupBox
            // 
            this.speedBrakerGroupBox.Controls.Add(this.speedBrakerValueLabel);
            this.speedBrakerGroupBox.Controls.Add(this.setMinSBrakerButton);
            this.speedBrakerGroupBox.Controls.Add(this.setMaxSBrakerButton);
            this.speedBrakerGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.speedBrakerGroupBox.Location = new System.Drawing.Point(11, 49);
            this.speedBrakerGroupBox.Margin = new Padding(2);
            this.speedBrakerGroupBox.Name = "speedBrakerGroupBox";
            this.speedBrakerGroupBox.Padding = new Padding(2);
            this.speedBrakerGroupBox.Size = new System.Drawing.Size(206, 283);
            this.speedBrakerGroupBox.TabIndex = 8;
            this.speedBrakerGroupBox.TabStop = false;
            this.speedBrakerGroupBox.Text = "Calibrate speed brake lever";
            // 
            // speedBrakerValueLabel
            // 
            this.speedBrakerValueLabel.AutoSize = true;
            this.speedBrakerValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.speedBrakerValueLabel.Location = new System.Drawing.Point(32, 140);
            this.speedBrakerValueLabel.Name = "speedBrakerValueLabel";
            this.speedBrakerValueLabel.Size = new System.Drawing.Size(153, 20);
            this.speedBrakerValueLabel.TabIndex = 7;
            this.speedBrakerValueLabel.Text = "Speed brake = 0000";
            // 
            // setMinSBrakerButton
            // 
            this.setMinSBrakerButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.setMinSBrakerButton.Location = new System.Drawing.Point(36, 42);
            this.setMinSBrakerButton.Margin = new Padding(2);
            this.setMinSBrakerButton.Name = "setMinSBrakerButton";
            this.setMinSBrakerButton.Size = new System.Drawing.Size(130, 38);
            this.setMinSBrakerButton.TabIndex = 3;
            this.setMinSBrakerButton.Text = "Set SB Down";
            this.setMinSBrakerButton.UseVisualStyleBackColor = true;
            this.setMinSBrakerButton.Click += new EventHandler(this.SetMinSpeedBrakerClick);
            // 
            // setMaxSBrakerButton
            // 
            this.setMaxSBrakerButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.setMaxSBrakerButton.Location = new System.Drawing.Point(36, 222);
            this.setMaxSBrakerButton.Margin = new Padding(2);
            this.setMaxSBrakerButton.Name = "setMaxSBrakerButton";
            this.setMaxSBrakerButton.Size = new System.Drawing.Size(130, 38);
            this.setMaxSBrakerButton.TabIndex = 6;
            this.setMaxSBrakerButton.Text = "Set SB Up";
            this.setMaxSBrakerButton.UseVisualStyleBackColor = true;
            this.setMaxSBrakerButton.Click += new EventHandler(this.SetMaxSpeedBrakerClick);
            // 
            // ManualCalibrationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(856, 388);
            this.ControlBox = false;
            this.Controls.Add(this.speedBrakerGroupBox);
            this.Controls.Add(this.DoneButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.flapsLeverGroupBox);
            this.Controls.Add(this.rightRevLeverGroupBox);
            this.Controls.Add(this.leftRevLeverGroupBox);
            this.Controls.Add(this.leftReverserLabel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManualCalibrationForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Manual calibration";
            this.FormClosing += new FormClosingEventHandler(this.ManualCalFormCloses);
            this.Load += new EventHandler(this.ManualCalibrationForm_Load);
            this.Shown += new EventHandler(this.ManualCalibrationForm_Shown);
            this.leftRevLeverGroupBox.ResumeLayout(false);
            this.leftRevLeverGroupBox.PerformLayout();
            this.rightRevLeverGroupBox.ResumeLayout(false);
            this.rightRevLeverGroupBox.PerformLayout();
            this.flapsLeverGroupBox.ResumeLayout(false);
            this.flapsLeverGroupBox.PerformLayout();
            this.speedBrakerGroupBox.ResumeLayout(false);
            this.speedBrakerGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
