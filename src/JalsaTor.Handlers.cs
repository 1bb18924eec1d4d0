/*
 * Event handlers for the main form that turn dropdown choices, joystick buttons, on-screen buttons
 * and throttle-quadrant notifications into values in the shared Globals state and into label, LED,
 * progress-bar and track-bar updates. Every write to the process values that other code reads is
 * made under Globals._processValuesReadWriteSyncLock. Throttle-quadrant notifications are
 * marshalled onto the UI thread with Invoke, and each handler swallows the exception Invoke
 * raises. Configuration dropdowns log the resulting choice and then rewrite the XML configuration
 * file. Commands such as parking-brake blocking, spoiler movement and calibration are passed
 * straight to SELDENO_ReadValues.
 */
using JalsaTor.Properties;
using System;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace JalsaTor
{
    public partial class JalsaTor : Form
    {
        /// <summary>
        /// Triggered when trim type dropdown is changed
        /// </summary>
        /// <param name="sender">Event Handler</param>
        /// <param name="e">Arguments</param>
        private void trimUpBoxSelectionChanged(object sender, EventArgs e)
        {
            //Since input selection is readonly, we can safely ignore user trying to select nothing
            ComboBox comboBox = (ComboBox)sender;      

            // While firstTimeTrimUpInput is set, a selection change does nothing at all: no mode
            // is applied, nothing is logged and the XML file is not written.
            if (!firstTimeTrimUpInput)
            {
                // The combo box item order must match the enum order, because SelectedIndex is
                // cast directly. An index with no matching case skips the switch, but the current
                // TrimType is still logged and saved below.
                Globals.ControlTypeEnum controlTypeEnum = (Globals.ControlTypeEnum)comboBox.SelectedIndex;
                switch (controlTypeEnum)
                {
                    // Auto hides the three trim labels, since they only describe a user-chosen
                    // offset or joystick.
                    case Globals.ControlTypeEnum.Auto:
                        {
                            trimResultLabel.Visible = false;
                            trimUpInputValueLabel.Visible = false;
                            trimDownInputValueLabel.Visible = false;

                            // A fixed trim offset is written here. A later switch back to Auto
                            // after an Offset entry overwrites the user's offset.
                            Globals.trimOffset = 0x9093;

                            // These codes match the ones the joystick handlers write to
                            // stabTrimYokeSwitch: 2 for trim up and 1 for trim down.
                            Globals.trimUpValue = 2;
                            Globals.trimDownValue = 1;

                            Globals.TrimType = Globals.ControlTypeEnum.Auto;

                            break;
                        }
                    case Globals.ControlTypeEnum.Offset:
                        {
                            
                            // The dialog is modal, so the lines after ShowDialog only run once it
                            // has closed. Globals.trimOffset is read afterwards as the result, and
                            // the using block disposes the form.
                            using (OffsetInputForm offsetWindow = new OffsetInputForm("Please use a Byte offset of your choice, input in HEX", "Offset Input for trim", "Globals.trimOffset"))
                            {
                                //Wait until we have pressed OK and the result is ready
                                offsetWindow.ShowDialog();

                                //Convert to HEX and present in our label
                                string offset_hex = Convert.ToString(Globals.trimOffset, 16);
                                // Convert.ToString with base 16 gives lowercase digits, so the
                                // value is upper-cased and prefixed. For example, 0x1a2b becomes
                                // "1a2b" and is shown as "0x1A2B".
                                offset_hex = "0x" + offset_hex.ToUpper();

                                // The label texts are set whatever the outcome; only their
                                // visibility below depends on a usable offset.
                                trimResultLabel.Text = offset_hex;
                                trimUpInputValueLabel.Text = "Trim up: " + Globals.trimUpValue.ToString();
                                trimDownInputValueLabel.Text = "Trim down: " + Globals.trimDownValue.ToString();

                                //If we pressed ok and everything fits, then keep going
                                if (Globals.trimOffset > 0x00)
                                {
                                    // A positive offset keeps the Offset mode and shows the offset
                                    // together with the current up and down values.
                                    trimResultLabel.Visible = true;
                                    trimUpInputValueLabel.Visible = true;
                                    trimDownInputValueLabel.Visible = true;

                                    Globals.TrimType = Globals.ControlTypeEnum.Offset;

                                }
                                else
                                {
                                    // A zero or negative offset falls back to Auto and hides the
                                    // labels. Globals.trimOffset itself keeps the value that was
                                    // read.
                                    trimResultLabel.Visible = false;
                                    trimUpInputValueLabel.Visible = false;
                                    trimDownInputValueLabel.Visible = false;

                                    Globals.TrimType = Globals.ControlTypeEnum.Auto;
                                }
                            }
                            
                            break;
                        }
                    case Globals.ControlTypeEnum.Button:
                        {
                            // The labels are hidden before the dialog opens, so they stay hidden
                            // if the fallback branch below is taken.
                            trimResultLabel.Visible = false;
                            trimUpInputValueLabel.Visible = false;
                            trimDownInputValueLabel.Visible = false;

                            // JoystickInput is passed to the dialog so it can watch the same
                            // joystick source that raises the button events handled further down.
                            using (ButtonInputForm buttonWindow = new ButtonInputForm("Please use a Joystick of your choice, and press buttons", "Button Input for trim", JoystickInput))
                            {
                                //Wait until we have pressed OK and the result is ready
                                buttonWindow.ShowDialog();

                                // The Button choice is kept when at least one joystick is
                                // listed; with none the mode falls back to Auto whatever
                                // buttons were pressed in the dialog.
                                if (JoystickInterface.JoystickDescriptorList.Count > 0)
                                {
                                    trimResultLabel.Visible = true;
                                    trimUpInputValueLabel.Visible = true;
                                    trimDownInputValueLabel.Visible = true;

                                    // The labels show the joystick name and the two button numbers
                                    // prefixed with "B-". For example, trimUpButton 3 is shown as
                                    // "Trim up: B-3".
                                    trimResultLabel.Text = Globals.joystickName;
                                    trimUpInputValueLabel.Text = "Trim up: B-" + Globals.trimUpButton.ToString();
                                    trimDownInputValueLabel.Text = "Trim down: B-" + Globals.trimDownButton.ToString();

                                    Globals.TrimType = Globals.ControlTypeEnum.Button;
                                }
                                else
                                {
                                    trimResultLabel.Visible = false;
                                    trimUpInputValueLabel.Visible = false;
                                    trimDownInputValueLabel.Visible = false;

                                    Globals.TrimType = Globals.ControlTypeEnum.Auto;
                                }
                            }
                            
                            break;
                        }
                }

                // This runs after every case, including the fallbacks to Auto, so the log and the
                // saved file always reflect the mode actually applied rather than the one the user
                // picked.
                File_io.WriteToLogFile("TrimType => " + Globals.TrimType.ToString());
                Globals.XmlConfigFile.WriteToXML();
            }
        }

        /// <summary>
        /// Triggered when AddOn type dropdown is changed
        /// </summary>
        /// <param name="sender">Event Handler</param>
        /// <param name="e">Arguments</param>
        private void addOnSelectionChanged(object sender, EventArgs e)
        {
            //Since input selection is readonly, we can safely ignore user trying to select nothing
            ComboBox comboBox = (ComboBox)sender;
            
            // The lock is held across the XML write as well, so other threads waiting on the
            // process-values lock block until the file has been written.
            lock (Globals._processValuesReadWriteSyncLock)
            {
                // Each case assigns the same enum member it matched, so the net effect is
                // AddOnType = the cast index. An index outside the listed members leaves AddOnType
                // unchanged but still logs and saves it.
                Globals.AddOnTypeEnum addOnTypeEnum = (Globals.AddOnTypeEnum)comboBox.SelectedIndex;
                switch (addOnTypeEnum)
                {
                    case Globals.AddOnTypeEnum.None:
                        {
                            Globals.AddOnType = Globals.AddOnTypeEnum.None;
                            
                            break;
                        }
                    case Globals.AddOnTypeEnum.JetstreamProSim737:
                        {
                            Globals.AddOnType = Globals.AddOnTypeEnum.JetstreamProSim737;

                            break;
                        }
                    case Globals.AddOnTypeEnum.IFly:
                        {
                            Globals.AddOnType = Globals.AddOnTypeEnum.IFly;

                            break;
                        }
                    case Globals.AddOnTypeEnum.PMDG737:
                        {
                            Globals.AddOnType = Globals.AddOnTypeEnum.PMDG737;

                            break;
                        }
                    case Globals.AddOnTypeEnum.X_737:
                        {
                            Globals.AddOnType = Globals.AddOnTypeEnum.X_737;

                            break;
                        }
                    case Globals.AddOnTypeEnum.IXEG737:
                        {
                            Globals.AddOnType = Globals.AddOnTypeEnum.IXEG737;

                            break;
                        }
                }

                // The value is logged after the switch, so the log shows the add-on type actually
                // stored.
                File_io.WriteToLogFile("AddOnType => " + Globals.AddOnType.ToString());
                Globals.XmlConfigFile.WriteToXML();
            }
        }

        /// <summary>
        /// Triggered when Avionics type dropdown is changed
        /// </summary>
        /// <param name="sender">Event Handler</param>
        /// <param name="e">Arguments</param>
        private void avionicsSelectionChanged(object sender, EventArgs e)
        {
            //Since input selection is readonly, we can safely ignore user trying to select nothing
            ComboBox comboBox = (ComboBox)sender;

            // The avionics choice is applied, logged and saved under the lock, so readers of
            // AvionicsType never see the save racing the assignment.
            lock (Globals._processValuesReadWriteSyncLock)
            {
                // As with the other dropdowns, the item order must line up with AvionicsTypeEnum;
                // an unmatched index leaves AvionicsType as it was.
                Globals.AvionicsTypeEnum avionicsType = (Globals.AvionicsTypeEnum)comboBox.SelectedIndex;
                switch (avionicsType)
                {
                    case Globals.AvionicsTypeEnum.None:
                        {
                            Globals.AvionicsType = Globals.AvionicsTypeEnum.None;

                            break;
                        }
                    case Globals.AvionicsTypeEnum.SimAvionics:
                        {
                            Globals.AvionicsType = Globals.AvionicsTypeEnum.SimAvionics;

                            break;
                        }
                    case Globals.AvionicsTypeEnum.ProjectMagenta:
                        {
                            Globals.AvionicsType = Globals.AvionicsTypeEnum.ProjectMagenta;

                            break;
                        }
                    case Globals.AvionicsTypeEnum.ProSim737:
                        {
                            Globals.AvionicsType = Globals.AvionicsTypeEnum.ProSim737;

                            break;
                        }
                }
                // Logging and saving follow the switch, so they record the stored value even when
                // no case matched.
                File_io.WriteToLogFile("AvionicsType => " + Globals.AvionicsType.ToString());
                Globals.XmlConfigFile.WriteToXML();
            }
        }

        /// <summary>
        /// Triggered when joystick button is released
        /// </summary>
        /// <param name="sender">Event Handler</param>
        /// <param name="e">Arguments</param>
        private void JoystickInput_JoystickButtonReleased(object sender, JoystickInterface.JoystickButtonEventArgs e)
        {
            // Releasing either assigned trim button returns stabTrimYokeSwitch to 0 (no trim). Any
            // other button is ignored.
            lock (Globals._processValuesReadWriteSyncLock)
            {
                // The two checks are independent ifs, so if the up and down buttons were assigned
                // the same number, both apply; on release the result is 0 either way.
                if (e.ButtonOffset == Globals.trimUpButton)
                {
                    Globals.stabTrimYokeSwitch = 0;
                }
                if (e.ButtonOffset == Globals.trimDownButton)
                {
                    Globals.stabTrimYokeSwitch = 0;
                }
            }
        }

        /// <summary>
        /// Triggered when joystick button is pressed
        /// </summary>
        /// <param name="sender">Event Handler</param>
        /// <param name="e">Arguments</param>
        private void JoystickInput_JoystickButtonPressed(object sender, JoystickInterface.JoystickButtonEventArgs e)
        {
            // Pressing writes the trim direction code: 2 for up and 1 for down. This handler
            // touches only Globals, so it needs no Invoke.
            lock(Globals._processValuesReadWriteSyncLock)
            {
                if (e.ButtonOffset == Globals.trimUpButton)
                {
                    Globals.stabTrimYokeSwitch = 2;
                }

                // Because this check follows the up check, a button assigned to both directions
                // ends with stabTrimYokeSwitch at 1.
                if (e.ButtonOffset == Globals.trimDownButton)
                {
                    Globals.stabTrimYokeSwitch = 1;
                }
            };
        }

        /// <summary>
        /// Triggered when a digital value is notified from TQ
        /// </summary>
        /// <param name="sender">Event Handler</param>
        /// <param name="e">Event Arguments</param>
        private void TQInterface_DigitalValueChanged(object sender, SELDENO_ReadValues.TQDigitalEventArgs e)
        {
            try
            {
                // Invoke runs the delegate on the UI thread and waits for it to finish. The
                // control updates are therefore safe, and each Globals write still takes the lock
                // because other threads read those values.
                Invoke((MethodInvoker)delegate
                {
                    switch (e.ValueNumber)
                    {
                        case SELDENO_ReadValues.DigitalValueEnum.ParkingBrakeSwitch:
                            // Each digital case follows the same order: store the switch state
                            // under the lock, then release the lock before changing the LED image,
                            // so the lock is not held during UI work.
                            lock (Globals._processValuesReadWriteSyncLock)
                            {
                                Globals.parkingBrakeSwitch = e.DigitalValue;
                            }

                            // A true value shows the red LED as on, and false shows it as off.
                            parkingBrakeLabel.Image = e.DigitalValue ? Resources.led_red_on : Resources.led_red_off;
                            break;
                        case SELDENO_ReadValues.DigitalValueEnum.ToGaLever1:
                            lock (Globals._processValuesReadWriteSyncLock)
                            {
                                Globals.toGa1Switch = e.DigitalValue;

                            }

                            togaSwitch1Label.Image = e.DigitalValue ? Resources.led_red_on : Resources.led_red_off;
                            break;
                        case SELDENO_ReadValues.DigitalValueEnum.ToGaLever2:
                            lock (Globals._processValuesReadWriteSyncLock)
                            {
                                Globals.toGa2Switch = e.DigitalValue;
                            }

                            togaSwitch2Label.Image = e.DigitalValue ? Resources.led_red_on : Resources.led_red_off;
                            break;
                        case SELDENO_ReadValues.DigitalValueEnum.AT_DisconnectLever1:
                            lock (Globals._processValuesReadWriteSyncLock)
                            {
                                Globals.atDisconnect1Switch = e.DigitalValue;
                            }

                            atDisconnect1Label.Image = e.DigitalValue ? Resources.led_red_on : Resources.led_red_off;
                            break;
                        case SELDENO_ReadValues.DigitalValueEnum.AT_DisconnectLever2:
                            lock (Globals._processValuesReadWriteSyncLock)
                            {
                                Globals.atDisconnect2Switch = e.DigitalValue;
                            }

                            atDisconnect2Label.Image = e.DigitalValue ? Resources.led_red_on : Resources.led_red_off;
                            break;
                        case SELDENO_ReadValues.DigitalValueEnum.FuelCutOffLever1:
                            lock (Globals._processValuesReadWriteSyncLock)
                            {
                                Globals.fuelCutOff1Switch = e.DigitalValue;
                            }

                            fuelCutOff1Label.Image = e.DigitalValue ? Resources.led_red_on : Resources.led_red_off;
                            break;
                        case SELDENO_ReadValues.DigitalValueEnum.FuelCutOffLever2:
                            lock (Globals._processValuesReadWriteSyncLock)
                            {
                                Globals.fuelCutOff2Switch = e.DigitalValue;
                            }

                            fuelCutOff2Label.Image = e.DigitalValue ? Resources.led_red_on : Resources.led_red_off;
                            break;
                        case SELDENO_ReadValues.DigitalValueEnum.StabTrimManSwitch:
                            lock (Globals._processValuesReadWriteSyncLock)
                            {
                                Globals.stabTrimManElecNormalSwitch = e.DigitalValue;
                            }

                            stabTrimElecNormLabel.Image = e.DigitalValue ? Resources.led_red_on : Resources.led_red_off;
                            break;
                        case SELDENO_ReadValues.DigitalValueEnum.HornCutoutSwitch:
                            lock (Globals._processValuesReadWriteSyncLock)
                            {
                                Globals.hornCutOutSwitch = e.DigitalValue;
                            }

                            hornCutoutLabel.Image = e.DigitalValue ? Resources.led_red_on : Resources.led_red_off;
                            break;
                        case SELDENO_ReadValues.DigitalValueEnum.StabTrimAP_Switch:
                            lock (Globals._processValuesReadWriteSyncLock)
                            {
                                Globals.stabTrimAutopilotNormalSwitch = e.DigitalValue;
                            }

                            stabTrimAPNormLabel.Image = e.DigitalValue ? Resources.led_red_on : Resources.led_red_off;
                            break;
                        case SELDENO_ReadValues.DigitalValueEnum.PTT_Switch:
                            lock (Globals._processValuesReadWriteSyncLock)
                            {
                                // The PTT and AP-disconnect switches are only stored; no LED on
                                // the form reflects them.
                                Globals.yokePttSwitch = e.DigitalValue;
                            }
                            break;
                        case SELDENO_ReadValues.DigitalValueEnum.AP_DisconnectSwitch:
                            lock (Globals._processValuesReadWriteSyncLock)
                            {
                                Globals.yokeApDisconnectSwitch = e.DigitalValue;
                            }
                            break;
                        case SELDENO_ReadValues.DigitalValueEnum.YokeTrimUpSwitch:
                            lock (Globals._processValuesReadWriteSyncLock)
                            {
                                Globals.yokeTrimUpSwitch = e.DigitalValue;
                            }

                            // The yoke trim-up switch uses the small green LED images rather than
                            // the red ones.
                            trimUpLabel.Image = e.DigitalValue ? Resources.led_green_on_klein : Resources.led_green_off_klein;
                            break;
                        case SELDENO_ReadValues.DigitalValueEnum.CalibrationReady:
                            // CalibrationReady drives the calibration status image and the
                            // calibrate button, and writes no Globals value.
                            if (e.DigitalValue)
                            {
                                calibrationStatusLabel.Image = Resources.ReadyLogo;

                                // Enabling MinimizeTimer on ready is the only place in these
                                // handlers that starts it.
                                MinimizeTimer.Enabled = true;

                                calibrateTQButton.Enabled = true;
                            }
                            else
                            {
                                // While not ready, the calibrate button is disabled, so
                                // calibration cannot be requested again until the ready
                                // notification re-enables it.
                                calibrationStatusLabel.Image = Resources.calibrating_logo;

                                calibrateTQButton.Enabled = false;
                            }
                            break;
                        // Watchdog and Last notifications are accepted and ignored.
                        case SELDENO_ReadValues.DigitalValueEnum.UsbConnectionWatchdog:
                            break;
                        case SELDENO_ReadValues.DigitalValueEnum.Last:
                            break;
                    }
                });
            }
            catch (Exception)
            {
                //Something went wrong, might be that form is closing and the Invoke function does not complete
            }
        }

        /// <summary>
        /// Triggered when an analog value is notified from TQ
        /// </summary>
        /// <param name="sender">Event Handler</param>
        /// <param name="e">Event Arguments</param>
        private void TQInterface_AnalogValueChanged(object sender, SELDENO_ReadValues.TQAnalogEventArgs e)
        {
            try
            {
                // Any exception raised inside the delegate, for example a progress-bar or
                // track-bar value outside its Minimum/Maximum, comes back through Invoke. It is
                // swallowed by the catch below, and the remaining updates for that notification
                // are skipped.
                Invoke((MethodInvoker)delegate
                {
                    switch (e.ValueNumber)
                    {

                        case SELDENO_ReadValues.AnalogValueEnum.ThrottleLever1Value:
                            // The corrected position feeds the track bar and number label, while
                            // the raw reading feeds Globals and the progress bar.
                            int corrated_throttle1 = SELDENO_ReadValues.Throttle1Lever.CorrectedPos(e.AnalogValue);

                            lock (Globals._processValuesReadWriteSyncLock)
                            {
                                // For the throttle and spoiler levers Globals keeps the raw
                                // resistor reading. For the reversers and flaps it keeps the
                                // corrected value instead.
                                Globals.throttleLever1ResistorPosition = e.AnalogValue;
                            }

                            // The angle and velocity are read from the lever object rather than
                            // the event. "{0:00.0}" pads to two integer digits, so 5.27 is shown
                            // as "05.3°", and Math.Abs drops the direction of motion.
                            throttleLever1DegreesLabel.Text = String.Format("{0:00.0}°", SELDENO_ReadValues.Throttle1Lever.MeasuredLeverAngle);
                            throttleLever1degreesPerSecLabel.Text = String.Format("{0:00.0}°/s", Math.Abs(SELDENO_ReadValues.Throttle1Lever.MeasuredMotorVelocity));

                            // The raw reading must lie within the progress bar's range, or the
                            // setter throws and the rest of this case is skipped.
                            throttleLever1VProgressBar.Value = e.AnalogValue;
                            throttleLever1RawValueLabel.Text = corrated_throttle1.ToString();
                            throttleLever1TrackBar.Value = corrated_throttle1;
                            break;
                        case SELDENO_ReadValues.AnalogValueEnum.ThrottleLever2Value:
                            int corrated_throttle2 = SELDENO_ReadValues.Throttle2Lever.CorrectedPos(e.AnalogValue);

                            lock (Globals._processValuesReadWriteSyncLock)
                            {
                                Globals.throttleLever2ResistorPosition = e.AnalogValue;
                            }

                            throttleLever2DegreesLabel.Text = String.Format("{0:00.0}°", SELDENO_ReadValues.Throttle2Lever.MeasuredLeverAngle);
                            throttleLever2degreesPerSecLabel.Text = String.Format("{0:00.0}°/s", Math.Abs(SELDENO_ReadValues.Throttle2Lever.MeasuredMotorVelocity));

                            throttleLever2VProgressBar.Value = e.AnalogValue;
                            throttleLever2RawValueLabel.Text = corrated_throttle2.ToString();
                            throttleLever2TrackBar.Value = corrated_throttle2;
                            break;
                        case SELDENO_ReadValues.AnalogValueEnum.SpoilerLeverValue:
                            int spoiler_pos = SELDENO_ReadValues.SpoilerLever.CorrectedPos(e.AnalogValue);


                            lock (Globals._processValuesReadWriteSyncLock)
                            {
                                Globals.spoilerLeverResistorPosition = e.AnalogValue;
                            }

                            spoilerLeverVerticalProgressBar.Value = e.AnalogValue;
                            spoilerLeverRawValuelabel.Text = spoiler_pos.ToString();
                            // The spoiler track bar is inverted against 4095: a corrected position
                            // of 0 shows as 4095, and 1000 shows as 3095.
                            spoilerLeverTrackBar.Value = 4095 - spoiler_pos;
                            break;
                        case SELDENO_ReadValues.AnalogValueEnum.StabtrimWheelValue:
                            lock (Globals._processValuesReadWriteSyncLock)
                            {
                                // The raw reading and the event's SpecialValue1 are both stored in
                                // one locked block, so a reader never sees one updated without the
                                // other.
                                Globals.stabTrimResistorPosition = e.AnalogValue;
                                Globals.stabTrimResistorPositionCorrected = e.SpecialValue1;
                            }

                            // The stab trim speed uses two decimals, so 1.234 is shown as
                            // "1.23°/s".
                            stabTrimDegreesPerSecLabel.Text = String.Format("{0:0.00}°/s", Math.Abs(SELDENO_ReadValues.StabTrimWheels.MeasuredMotorVelocity));

                            stabTrimVerticalProgressBar.Value = e.AnalogValue;
                            actualTrimValueLabel.Text = e.AnalogValue.ToString();
                            stabTrimTrackBar.Value = e.SpecialValue;
                            break;
                        case SELDENO_ReadValues.AnalogValueEnum.ReverserLever1Value:
                            int reverser_1 = SELDENO_ReadValues.Reverser1Lever.CorrectedPos(e.AnalogValue);

                            lock (Globals._processValuesReadWriteSyncLock)
                            {
                                // The corrected reverser position, not the raw reading, is what
                                // Globals receives here; the progress bar still shows the raw
                                // value.
                                Globals.revLever1ResistorPosition = reverser_1;
                            }

                            reverser1VerticalProgressBar.Value = e.AnalogValue;
                            reverserLever1RawValueLabel.Text = reverser_1.ToString();
                            reverser1LeverTrackBar.Value = reverser_1;
                            break;
                        case SELDENO_ReadValues.AnalogValueEnum.ReverserLever2Value:
                            int reverser_2 = SELDENO_ReadValues.Reverser2Lever.CorrectedPos(e.AnalogValue);

                            lock (Globals._processValuesReadWriteSyncLock)
                            {
                                Globals.revLever2ResistorPosition = reverser_2;
                            }

                            reverser2VerticalProgressBar.Value = e.AnalogValue;
                            reverserLever2RawValueLabel.Text = reverser_2.ToString();
                            reverser2LeverTrackBar.Value = reverser_2;
                            break;
                        case SELDENO_ReadValues.AnalogValueEnum.FlapsLeverValue:
                            // The corrected flaps value goes into Globals, the number label and
                            // the track bar; the progress bar shows the raw reading.
                            int flaps_detend = SELDENO_ReadValues.FlapsLever.CorrectedPos(e.AnalogValue);

                            lock (Globals._processValuesReadWriteSyncLock)
                            {
                                Globals.flapsDetendResistorPosition = flaps_detend;
                            }

                            flapsLeverVerticalProgressBar.Value = e.AnalogValue;
                            flapsLeverRawValueLabel.Text = flaps_detend.ToString();
                            // flapsToSimValue is displayed as Globals currently holds it; this
                            // handler does not compute it.
                            flapsValueLabel.Text = "Flaps value: " + Convert.ToString(Globals.flapsToSimValue);
                            // Like the spoiler, the flaps track bar is inverted against 4095, so a
                            // corrected value of 4095 sits at 0.
                            flapsLeverTrackBar.Value = (4095 - flaps_detend);
                            break;
                    }
                });
            }
            catch (Exception)
            {
                //Something went wrong, might be that form is closing and the Invoke function does not complete
            }
        }

        /// <summary>
        /// Triggered when debug button is clicked
        /// </summary>
        /// <param name="sender">Event Handler</param>
        /// <param name="e">Event Arguments</param>
        private void pmdgTestClick(object sender, EventArgs e)
        {
            // The debug window receives TQInterface and is shown modally; the using block disposes
            // it once it closes.
            using (DebugWindowForm debugWindow = new DebugWindowForm("", "Debug", "", TQInterface))
            {
                debugWindow.ShowDialog();
            }
        }

        #region Windows functions
        private void MinimizeMainWindow()
        {
            try
            {
                // Going through Invoke lets this be called from a non-UI thread; exceptions, such
                // as those raised while the form is closing, are swallowed.
                Invoke((MethodInvoker)delegate
                {
                    WindowState = FormWindowState.Minimized;

                    // ShowInTaskbar stays true, so the minimized window keeps its taskbar button.
                    ShowInTaskbar = true;
                });
            }
            catch (Exception)
            {
                //Something went wrong, might be that form is closing and the Invoke function does not complete
            }
        }

        /// <summary>
        /// When the user presses on the minimized window, then
        /// maximize the window again
        /// </summary>
        /// <param name="sender">Event Handler</param>
        /// <param name="e">Event Arguments</param>
        private void bringWindowToMax(object sender, MouseEventArgs e)
        {
            // The window is restored to Normal, not to the Maximized state.
            WindowState = FormWindowState.Normal;
            ShowInTaskbar = true;
        }
        #endregion

        #region Throttle q functions
        /// <summary>
        /// Event run when parking brake is blocked
        /// </summary>
        /// <param name="sender">Event Handler</param>
        /// <param name="e">Event Arguments</param>
        private void blockPB_ButtonPressed(object sender, EventArgs e)
        {
            // The quadrant is told to hold the parking brake applied. The two buttons are then
            // swapped, so only the opposite action can be clicked.
            SELDENO_ReadValues.ThrottleQ_BlockParkingBrake(SELDENO_ReadValues.ParkingBrakeStateEnum.Applied);
            blockPB_Button.Enabled = false;
            releasePB_Button.Enabled = true;
        }

        /// <summary>
        /// Event run when parking brake is released
        /// </summary>
        /// <param name="sender">Event Handler</param>
        /// <param name="e">Event Arguments</param>
        private void releasePB_ButtonPressed(object sender, EventArgs e)
        {
            // The release mirrors the block handler: the command is sent first, then the buttons
            // swap back.
            SELDENO_ReadValues.ThrottleQ_BlockParkingBrake(SELDENO_ReadValues.ParkingBrakeStateEnum.Released);
            blockPB_Button.Enabled = true;
            releasePB_Button.Enabled = false;
        }

        /// <summary>
        /// Event which runs when CalibrateTQButton is clicked
        /// </summary>
        /// <param name="sender">Event Handler</param>
        /// <param name="e">Event Arguments</param>
        private void CalibrateTQ_Click(object sender, EventArgs e)
        {
            // The flag is set on every click, even when a calibration run is already in progress
            // and no new run is started.
            Globals.throttleMustBeCalibrated = true;

            // The IsBusy check keeps RunWorkerAsync from being called again while the calibrator
            // is still running.
            if (!SELDENO_ReadValues.SELDENOCalibrator.IsBusy)
            {
                SELDENO_ReadValues.SELDENOCalibrator.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Event which runs when tqOptionsButton is clicked
        /// </summary>
        /// <param name="sender">Event Handler</param>
        /// <param name="e">Event Arguments</param>
        private void tqOptionsButton_Click(object sender, EventArgs e)
        {
            // The options form is modal and is disposed by the using block after it closes.
            using(TQ_OptionsForm optionsWindow = new TQ_OptionsForm())
            {
                optionsWindow.ShowDialog();
            }
        }
        #endregion

        #region Spoiler functions
        private void retractSB_ButtonPressed(object sender, EventArgs e)
        {
            // Retraction takes no position argument, unlike deployment below.
            SELDENO_ReadValues.ThrottleQ_RetractSpoilers();
        }
        private void fullSB_ButtonPressed(object sender, EventArgs e)
        {
            // Full deployment passes 4095, the same top value that the spoiler and flaps track
            // bars are inverted against.
            SELDENO_ReadValues.ThrottleQ_DeploySpoilers(4095);
        }
        #endregion

        #region Trim functions
        private void trimUpButtonPressed(object sender, MouseEventArgs e)
        {
            Globals.trimDownValue = 2;
        }

        /// <summary>
        /// These mouse handlers write Globals.trimDownValue directly, without taking the
        /// process-values lock.
        /// </summary>
        private void trimUpButtonReleased(object sender, MouseEventArgs e)
        {
            Globals.trimDownValue = 0;
        }

        /// <summary>
        /// Pressing the on-screen trim-down button writes 1, the same down code used by Auto mode
        /// and the joystick handler.
        /// </summary>
        private void trimDownButtonPressed(object sender, MouseEventArgs e)
        {
            Globals.trimDownValue = 1;
        }

        /// <summary>
        /// Releasing the on-screen trim-down button writes 0.
        /// </summary>
        private void trimDownButtonReleased(object sender, MouseEventArgs e)
        {
            Globals.trimDownValue = 0;
        }
        #endregion
        
        /// <summary>
        /// Triggered when flaps lever dropdown is changed
        /// </summary>
        /// <param name="sender">Event Handler</param>
        /// <param name="e">Arguments</param>
        private void flapsLeverComboBoxChanged(object sender, EventArgs e)
        {
            //Since input selection is readonly, we can safely ignore user trying to select nothing
            ComboBox comboBox = (ComboBox)sender;

            // The combo box is not read here; the type logged and saved is the one already held in
            // Globals.FlapsLeverType.
            File_io.WriteToLogFile("FlapsLeverType => " + Globals.FlapsLeverType.ToString());
            Globals.XmlConfigFile.WriteToXML();
        }

        /// <summary>
        /// Triggered when spoiler lever dropdown is changed
        /// </summary>
        /// <param name="sender">Event Handler</param>
        /// <param name="e">Arguments</param>
        private void spoilerLeverComboBoxChanged(object sender, EventArgs e)
        {
            //Since input selection is readonly, we can safely ignore user trying to select nothing
            ComboBox comboBox = (ComboBox)sender;

            // As with flaps, the logged and saved spoiler lever type comes from
            // Globals.SpoilerLeverType, not from the combo box.
            File_io.WriteToLogFile("SpoilerLeverType => " + Globals.SpoilerLeverType.ToString());
            Globals.XmlConfigFile.WriteToXML();
        }

        protected override void Dispose(bool disposing)
        {
            // The designer's components container is disposed only on an explicit Dispose
            // (disposing true) and only if it was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base Form is disposed last, after the form's own components.
            base.Dispose(disposing);
        }
    }
}
