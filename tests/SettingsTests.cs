/*
 * Drives the main window JalsaTor through its controls as a user would and checks that each
 * setting lands in SELDENO_CONFIG.xml and as a "Name => Value" line in the log, then that a newly
 * built window shows it again. Every test runs in a WorkDir under GlobalsKept; before a restart
 * most tests reset the Globals concerned, so the second window can only get the value from the
 * file. A control change that opens a modal dialog is answered by Dialog<T>, a WinForms timer
 * armed before the change and disposed after it. Settings returns attribute values in the order
 * asked for.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

using static JalsaTor.Tests.WorkDir;

namespace JalsaTor.Tests
{
    /// <summary>
    /// Each main-window setting is changed through its control, then found in the settings file
    /// and the log, then shown again by a second main window (the restart).
    /// </summary>
    public class SettingsTests
    {
        [Fact]
        public void AddOnAndAvionicsChoicesAreSavedAndLoggedAddOnComesBack()
        {
            using (new WorkDir())
            using (new GlobalsKept())
            {
                using (JalsaTor form = Start())
                {
                    form.avionicsSuiteComboBox.SelectedIndex = 1;
                    form.aircraftAddonComboBox.SelectedIndex = 5;
                }
                // Avionics index 1 and add-on index 5 are saved under these names; the window is
                // already disposed here, so the file holds what the changes wrote.
                Assert.Equal(new[] { "ProSim737", "IXEG737" }, Settings("AVIONICS_TYPE", "ADDON_TYPE"));
                Assert.Contains("AvionicsType => ProSim737", Log());
                Assert.Contains("AddOnType => IXEG737", Log());

                // AVIONICS_TYPE is not read back (File_io): the running program detects the suite.
                using (JalsaTor form = Start())
                {
                    Assert.Equal("IXEG 737", form.aircraftAddonComboBox.Text);
                }
            }
        }

        [Fact]
        public void TrimSourceOffsetThenButtonAreSavedWithTheirLabelsButtonComesBackAutoResets()
        {
            // The four trim attributes that both Offset and Auto write, read twice below.
            string[] trim = { "TRIM_TYPE_SELECTION", "TRIM_UP_OFFSET", "TRIM_UP_VALUE", "TRIM_DOWN_VALUE" };
            using (new WorkDir())
            using (new GlobalsKept())
            using (DevicesFile devices = new DevicesFile())
            {
                // A fresh Guid, so the JOYSTICK_GUID found in the file can only come from this
                // device list.
                Guid pedals = Guid.NewGuid();
                devices.Write("Pedals;" + pedals + ";");      // one joystick is enough for Button
                using (JalsaTor form = Start())
                using (Dialog<OffsetInputForm>(dialog =>
                {
                    // Typed without 0x; the main window later shows it as 0x66C0.
                    Type(dialog, "offsetTextBox", "66C0");
                    Type(dialog, "trimUpValueTextBox", "3");
                    Type(dialog, "trimDownValueTextBox", "4");
                    Click(dialog, "okButton");
                }))
                using (Dialog<ButtonInputForm>(dialog =>
                {
                    // Picks the only listed joystick; the rewrites below then report button 3 and
                    // then 7, which the dialog shows as B-3 and B-7.
                    WorkDir.Field<ComboBox>(dialog, "joystickComboBox").SelectedIndex = 0;
                    devices.Write("Pedals;" + pedals + ";3");
                    WaitFor(dialog, "trimUpButtonLabel", "Trim up: B-3");
                    devices.Write("Pedals;" + pedals + ";7");
                    WaitFor(dialog, "trimDownButtonLabel", "Trim down: B-7");
                    Click(dialog, "okButton");
                }))
                {
                    try
                    {
                        // Index 1 is Offset: the change opens the OffsetInputForm answered above,
                        // whose timer matches only that dialog type.
                        WorkDir.Field<ComboBox>(form, "trimComboBox").SelectedIndex = 1;
                        Assert.Equal(new[] { "0x66C0", "Trim up: 3", "Trim down: 4" }, TrimLabels(form));
                        Assert.Equal(new[] { "Offset", "0x66C0", "3", "4" }, Settings(trim));
                        Assert.Contains("TrimType => Offset", Log());

                        // Index 2 is Button: it opens the ButtonInputForm, and the saved joystick
                        // name and button numbers come from the device list.
                        WorkDir.Field<ComboBox>(form, "trimComboBox").SelectedIndex = 2;
                        Assert.Equal(new[] { "Pedals", "Trim up: B-3", "Trim down: B-7" }, TrimLabels(form));
                        Assert.Equal(new[] { "Button", pedals.ToString(), "Pedals", "3", "7" }, Settings("TRIM_TYPE_SELECTION", "JOYSTICK_GUID", "JOYSTICK_NAME", "TRIM_UP_BUTTON", "TRIM_DOWN_BUTTON"));
                        Assert.Contains("TrimType => Button", Log());
                    }
                    finally
                    {
                        // Stops the window's joystick capture even when an assertion above fails.
                        WorkDir.Field<JoystickInterface>(form, "JoystickInput").StopCapture();
                    }
                }

                // Clears the joystick fields so that, after the restart, Pedals and B-3/B-7 can
                // only come from the file.
                Globals.joystickGuid = Guid.Empty;
                Globals.joystickName = "";
                Globals.trimUpButton = Globals.trimDownButton = 0;
                using (JalsaTor form = Start())
                {
                    try
                    {
                        // No Dialog timer is armed for this window, as loading Button from the
                        // file needs no input.
                        Assert.Equal(2, WorkDir.Field<ComboBox>(form, "trimComboBox").SelectedIndex);
                        Assert.Equal(new[] { "Pedals", "Trim up: B-3", "Trim down: B-7" }, TrimLabels(form));

                        WorkDir.Field<ComboBox>(form, "trimComboBox").SelectedIndex = 0;
                        // Auto (index 0) saves fixed values in place of the typed 0x66C0, 3 and 4.
                        Assert.Equal(new[] { "Auto", "0x9093", "2", "1" }, Settings(trim));
                        Assert.Contains("TrimType => Auto", Log());
                    }
                    finally
                    {
                        WorkDir.Field<JoystickInterface>(form, "JoystickInput").StopCapture();
                    }
                }
            }
        }

        [Fact]
        public void ThrottleLeverTypesOffsetAndAxisAreSavedAndComeBack()
        {
            using (new WorkDir())
            using (new GlobalsKept())
            {
                Globals.showAdditionalFeaturesOption = true;
                using (JalsaTor form = Start())
                using (Dialog<WordOffsetInputForm>(dialog => { Type(dialog, "offsetTextBox", "088C"); Click(dialog, "okButton"); }))
                {
                    form.throttleLever1ComboBox.SelectedIndex = 1;
                    // Index 3 is Axis, which the file records for lever 2.
                    form.throttleLever2ComboBox.SelectedIndex = 3;
                    Assert.Equal("0x88C", form.throttle1ResultLabel.Text);
                }
                Assert.Equal(new[] { "Offset", "0x88C", "Axis" }, Settings("THROTTLE_LEVER1_TYPE_SELECTION", "THROTTLE_LEVER1_OFFSET", "THROTTLE_LEVER2_TYPE_SELECTION"));
                Assert.Contains("Throttle1LeverType => Offset", Log());
                Assert.Contains("Throttle2LeverType => Axis", Log());

                // Both types go back to Auto so the restart's indexes 1 and 3 can only come from
                // the file.
                Globals.ThrottleLever1Type = Globals.ThrottleLever2Type = Globals.ControlTypeEnum.Auto;
                using (JalsaTor form = Start())
                using (Dialog<WordOffsetInputForm>(dialog => { Type(dialog, "offsetTextBox", "0924"); Click(dialog, "okButton"); }))
                {
                    Assert.Equal(new[] { 1, 3 }, new[] { form.throttleLever1ComboBox.SelectedIndex, form.throttleLever2ComboBox.SelectedIndex });
                    Assert.Equal("0x88C", form.throttle1ResultLabel.Text);

                    // Swaps the levers: lever 2 becomes Offset, answered by the dialog above with
                    // 0924, and lever 1 becomes Axis.
                    form.throttleLever1ComboBox.SelectedIndex = 3;
                    form.throttleLever2ComboBox.SelectedIndex = 1;
                }

                Globals.ThrottleLever1Type = Globals.ThrottleLever2Type = Globals.ControlTypeEnum.Auto;
                using (JalsaTor form = Start())
                {
                    Assert.Equal(new[] { 3, 1 }, new[] { form.throttleLever1ComboBox.SelectedIndex, form.throttleLever2ComboBox.SelectedIndex });
                    // Lever 2's offset typed in the second window comes back from the file as
                    // 0x924.
                    Assert.Equal("0x924", form.throttle2ResultLabel.Text);
                }
            }
        }

        [Fact]
        public void StabTrimOffAndIntensityAreSavedAndComeBackOutOfRangeSpeedLoadsAs50()
        {
            Func<int> deadBand = () => WorkDir.Field<int>(SELDENO_ReadValues.StabTrimWheels, "deadBand");
            // The dead band is a private field of the shared StabTrimWheels object, which
            // GlobalsKept does not cover, so it is saved here and set back in finally.
            int oldDeadBand = deadBand();
            using (new WorkDir())
            using (new GlobalsKept())
            {
                try
                {
                    // Starts unchecked so that ticking the box is a change that gets saved.
                    Globals.autopilotTrimInhibit = false;
                    using (JalsaTor form = Start())
                    {
                        TrackBar intensity = WorkDir.Field<TrackBar>(form, "stabTrimIntensityTrackBar");
                        WorkDir.Field<CheckBox>(form, "autopilotTrimInhibitCheckBox").Checked = true;
                        // Track bar position and saved speed differ by 5: 95 gives a dead band and
                        // TRIMSPEED_VALUE of 100.
                        intensity.Value = 95;
                        WorkDir.Call(intensity, "OnScroll", EventArgs.Empty);   // what moving the thumb raises
                        Assert.Equal(100, deadBand());
                    }
                    Assert.Equal(new[] { "True", "100" }, Settings("AUTOPILOT_TRIM_INHIBIT", "TRIMSPEED_VALUE"));
                    Assert.Contains("TrimInhibit => True", Log());
                    Assert.Contains("StabTrimDeadband => 100", Log());

                    // Resets both Globals so the checked box and 95 after the restart can only
                    // come from the file.
                    Globals.autopilotTrimInhibit = false;
                    Globals.trimSpeedValue = 50;
                    using (JalsaTor form = Start())
                    {
                        Assert.True(WorkDir.Field<CheckBox>(form, "autopilotTrimInhibitCheckBox").Checked);
                        Assert.Equal(95, WorkDir.Field<TrackBar>(form, "stabTrimIntensityTrackBar").Value);
                        Assert.Equal(100, deadBand());
                    }

                    // Below the track bar's range: File_io loads it as 50.
                    XDocument file = XDocument.Load("SELDENO_CONFIG.xml");
                    file.Root.SetAttributeValue("TRIMSPEED_VALUE", "4");
                    file.Save("SELDENO_CONFIG.xml");
                    using (JalsaTor form = Start())
                    {
                        // The loaded 50 puts the track bar at 50 - 5 = 45.
                        Assert.Equal(45, WorkDir.Field<TrackBar>(form, "stabTrimIntensityTrackBar").Value);
                        Assert.Equal(50, deadBand());
                    }
                }
                finally
                {
                    SELDENO_ReadValues.StabTrimWheels.SetDeadBand(oldDeadBand);
                }
            }
        }

        [Fact]
        public void TqOptionsAreEachSavedWhenChangedAndShownAgainAfterRestart()
        {
            // The six option boxes of TQ_OptionsForm; with the UDP radio button they make the
            // seven settings checked below.
            string[] boxes = { "pBrakeLightOptionCheckBox", "trimOptionCheckBox", "manualTrimOptionCheckBox", "manualThrottleOptionCheckBox", "tqAsJoystickOptioncheckBox", "playTrimSoundCheckBox" };
            // Reads the dialog as seven "True"/"False" strings, the boxes in list order and the
            // UDP button last.
            Func<Form, string[]> shown = dialog => boxes.Select(box => WorkDir.Field<CheckBox>(dialog, box).Checked)
                .Concat(new[] { WorkDir.Field<RadioButton>(dialog, "udpRadioButton").Checked }).Select(on => on.ToString()).ToArray();
            // Set inside the second dialog's steps and asserted once the dialog is closed.
            string[] after = null;
            using (new WorkDir())
            using (new GlobalsKept())
            {
                // All off and TCP first, so each tick and the UDP choice below is a change.
                AllOptionsOffAndTcp();
                using (JalsaTor form = Start())
                using (Dialog<TQ_OptionsForm>(dialog =>
                {
                    foreach (string box in boxes) WorkDir.Field<CheckBox>(dialog, box).Checked = true;
                    WorkDir.Field<RadioButton>(dialog, "udpRadioButton").Checked = true;
                    Click(dialog, "button1");
                }))
                {
                    // The window is never shown, so the button's click handler is invoked directly
                    // to open the dialog.
                    WorkDir.Call(form, "tqOptionsButton_Click", form, EventArgs.Empty);
                }
                Assert.Equal(new[] { "True", "True", "True", "True", "True", "True", "UDP" }, Settings("OPTION_ENERGIZE_STATE_OF_AIRCRAFT_INFLUENCES_PB_LIGHT",
                    "OPTION_ENERGIZE_STATE_OF_AIRCRAFT_INFLUENCES_TRIM", "OPTION_MANUAL_TRIM_DISCONNECTS_AUTOPILOT", "OPTION_MANUAL_THROTTLE_WILL_BE_RECOGNISED",
                    "OPTION_SHOW_ADDITIONAL_FEATURES", "OPTION_PLAY_TRIMSOUND_WHILE_TRIMMING", "OPTION_TCP_IP_CONNECTION"));
                foreach (string line in new[] { "AircraftEnergizingStateInfluencesPB_Light => True", "AircraftEnergizingStateInfluencesTrim => True",
                    "ManualTrimDisconnectsAp => True", "ManualThrottlePossible => True", "TreatTqLikeJoystickOption => True", "PlayTrimSound => True", "TQ_ipConnection => UDP" })
                {
                    Assert.Contains("Option " + line, Log());
                }

                // Reset before the restart, so seven True values in the reopened dialog can only
                // come from the file.
                AllOptionsOffAndTcp();
                using (JalsaTor form = Start())
                using (Dialog<TQ_OptionsForm>(dialog => { after = shown(dialog); Click(dialog, "button1"); }))
                {
                    WorkDir.Call(form, "tqOptionsButton_Click", form, EventArgs.Empty);
                }
                Assert.Equal(Enumerable.Repeat("True", 7), after);
            }
        }

        /// <summary>
        /// Turns all six options off and selects TCP, the opposite of what the options test sets.
        /// </summary>
        static void AllOptionsOffAndTcp()
        {
            Globals.aircraftEngergizingStateInfluencesPB_Light = Globals.aircraftEngergizingStateInfluencesTrim = false;
            Globals.manualTrimDisconnectsAutopilotOption = Globals.manualThrottleDisconnectsAutothrottleOption = false;
            Globals.showAdditionalFeaturesOption = Globals.trimSoundShouldPlay = false;
            Globals.tcpIpConnectionSettings = Globals.TCP_IP_ConnectionSettings.TCP;
        }

        // The main window as the program makes it, not shown, so nothing it starts on Shown runs.
        static JalsaTor Start()
        {
            return new JalsaTor(new string[0]);
        }

        static string[] Settings(params string[] names)
        {
            // Reads the file fresh on each call; a missing attribute makes .Value throw on null,
            // failing the test.
            XElement settings = XDocument.Load("SELDENO_CONFIG.xml").Root;
            return names.Select(name => settings.Attribute(name).Value).ToArray();
        }

        static string[] TrimLabels(JalsaTor form)
        {
            // Result, trim-up and trim-down labels, in that order.
            return new[] { "trimResultLabel", "trimUpInputValueLabel", "trimDownInputValueLabel" }.Select(name => WorkDir.Field<Label>(form, name).Text).ToArray();
        }

        /// <summary>
        /// Fills in the modal dialog of type T the main window opens, once it has been shown for a
        /// moment (so its Shown handler has run), as a user would. A failing step, or a dialog
        /// still open 10 s after it appeared, closes every modal window, so the test fails instead
        /// of hanging. Dispose the returned timer after the step that opens the dialog.
        /// </summary>
        static System.Windows.Forms.Timer Dialog<T>(Action<T> steps) where T : Form
        {
            // A WinForms timer ticks on the UI thread, and only while messages are pumped, such as
            // inside the modal loop of the dialog it waits for.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            Stopwatch seen = null;
            bool done = false;
            timer.Tick += (sender, e) =>
            {
                // The most recently opened visible modal form of type T, so a dialog of another
                // type is left to its own timer.
                T dialog = Application.OpenForms.OfType<T>().LastOrDefault(form => form.Visible && form.Modal && !form.IsDisposed);
                if (dialog == null) return;
                // Both delays count from the first tick that sees the dialog, not from Start.
                if (seen == null) seen = Stopwatch.StartNew();
                if (seen.ElapsedMilliseconds > 10000)
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToArray()) form.Close();
                }
                else if (!done && seen.ElapsedMilliseconds >= 100)
                {
                    done = true;
                    // Run outside the tick, so the tick can still close a message box a step opened.
                    dialog.BeginInvoke((MethodInvoker)delegate
                    {
                        // A failing step closes the dialog so its ShowDialog returns; the test
                        // then fails on the assertions after it.
                        try { steps(dialog); }
                        catch { dialog.Close(); }
                    });
                }
            };
            timer.Start();
            return timer;
        }
    }
}
