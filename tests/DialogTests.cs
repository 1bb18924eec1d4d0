/*
 * Shows the program's input dialogs modally, types into their controls and clicks their buttons,
 * then checks what they store in Globals and the config file. Each test runs inside WorkDir and
 * GlobalsKept scopes. Drive runs the steps from the dialog's Shown handler on the UI thread, while
 * a 50 ms WinForms timer closes and counts message boxes and closes the dialog after 10 s. After
 * each refused OK a step records the message box count, DialogResult and the stored value, so a
 * refusal shows as one more message box, DialogResult None and an unchanged global.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

using static JalsaTor.Tests.WorkDir;

namespace JalsaTor.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// Reset by each Drive call and raised by its timer, so within a dialog's steps it counts
        /// cumulatively: 1 after the first refusal, 2 after the second.
        /// </summary>
        static int messageBoxes;

        [Fact]
        public void CalibrationCautionSavesDontShowAgainAndReportsClosed()
        {
            using (new WorkDir())
            using (new GlobalsKept())
            {
                // Both start cleared, so the asserts can only pass if the dialog set them.
                Globals._dontshowCalibrationWarningAgain = false;
                Globals.calibrationDoneText = "";
                using (Calibration_Form dialog = new Calibration_Form("", "Caution calibration", ""))
                {
                    Assert.Equal(DialogResult.OK, Drive(dialog, () =>
                    {
                        WorkDir.Field<CheckBox>(dialog, "dontShowAgainCheckBox").Checked = true;
                        Click(dialog, "okButton");
                    }));
                }
                Assert.True(Globals._dontshowCalibrationWarningAgain);
                // The flag is also written as an attribute of SELDENO_CONFIG.xml in the working
                // directory.
                Assert.Equal("True", XDocument.Load("SELDENO_CONFIG.xml").Root.Attribute("DONT_SHOW_CALIBRATION_WARNING").Value);
                Assert.Equal("Closed", Globals.calibrationDoneText);
            }
        }

        [Fact]
        public void TrimOffsetDialogStoresHexOffsetAndValuesRefusesBadInputCancelKeeps()
        {
            using (new WorkDir())
            using (new GlobalsKept())
            {
                // A known start value, so each refused click can show it still reads 9093.
                Globals.trimOffset = 0x9093;
                List<string> refused = new List<string>();
                using (OffsetInputForm dialog = new OffsetInputForm("", "Offset Input for trim", "Globals.trimOffset"))
                {
                    Assert.Equal(DialogResult.OK, Drive(dialog, () =>
                    {
                        // G is not a hex digit, so this OK must be refused.
                        Type(dialog, "offsetTextBox", "0xG1");
                        Type(dialog, "trimUpValueTextBox", "3");
                        Type(dialog, "trimDownValueTextBox", "4");
                        Click(dialog, "okButton");
                        refused.Add(messageBoxes + " " + dialog.DialogResult + " " + Globals.trimOffset.ToString("X"));
                        // Lower-case hex without a 0x prefix is accepted and stored as 0x66C0.
                        Type(dialog, "offsetTextBox", "66c0");
                        // 256 is refused while 255 is accepted next, so the up value is bounded at
                        // 255.
                        Type(dialog, "trimUpValueTextBox", "256");
                        Click(dialog, "okButton");
                        refused.Add(messageBoxes + " " + dialog.DialogResult + " " + Globals.trimOffset.ToString("X"));
                        Type(dialog, "trimUpValueTextBox", "255");
                        Click(dialog, "okButton");
                    }));
                }
                Assert.Equal(new[] { "1 None 9093", "2 None 9093" }, refused);
                Assert.Equal(0x66C0, Globals.trimOffset);
                Assert.Equal(255, Globals.trimUpValue);
                // The down value typed before the first refusal is still in its box and is stored
                // by the final OK.
                Assert.Equal(4, Globals.trimDownValue);

                using (OffsetInputForm dialog = new OffsetInputForm("", "Offset Input for trim", "Globals.trimOffset"))
                {
                    Assert.Equal(DialogResult.Cancel, Drive(dialog, () =>
                    {
                        // A changed box followed by Cancel must leave all three stored values as
                        // they were.
                        Type(dialog, "offsetTextBox", "0");
                        Click(dialog, "cancelButton");
                    }));
                }
                Assert.Equal(new[] { 0x66C0, 255, 4 }, new[] { Globals.trimOffset, Globals.trimUpValue, Globals.trimDownValue });
            }
        }

        [Fact]
        public void LeverOffsetDialogStoresHexOffsetOfItsLeverRefusesBadInputCancelClears()
        {
            using (new WorkDir())
            using (new GlobalsKept())
            {
                // Both levers start set, so the test can show that only the lever named in the
                // dialog's third argument changes.
                Globals.throttleLever1Offset = 0x1111;
                Globals.throttleLever2Offset = 0x2222;
                List<string> refused = new List<string>();
                using (WordOffsetInputForm dialog = new WordOffsetInputForm("", "Offset Input", "throttleLever2"))
                {
                    Assert.Equal(DialogResult.OK, Drive(dialog, () =>
                    {
                        // X is not a hex digit, so this OK must be refused.
                        Type(dialog, "offsetTextBox", "088X");
                        Click(dialog, "okButton");
                        refused.Add(messageBoxes + " " + dialog.DialogResult + " " + Globals.throttleLever2Offset.ToString("X"));
                        Type(dialog, "offsetTextBox", "0x088C");
                        Click(dialog, "okButton");
                    }));
                }
                Assert.Equal(new[] { "1 None 2222" }, refused);
                Assert.Equal(0x88C, Globals.throttleLever2Offset);
                Assert.Equal(0x1111, Globals.throttleLever1Offset);

                using (WordOffsetInputForm dialog = new WordOffsetInputForm("", "Offset Input", "throttleLever1"))
                {
                    // Cancel on the lever 1 dialog sets that lever's offset to 0 and leaves lever
                    // 2's offset as it was.
                    Assert.Equal(DialogResult.Cancel, Drive(dialog, () => Click(dialog, "cancelButton")));
                }
                Assert.Equal(0, Globals.throttleLever1Offset);
                Assert.Equal(0x88C, Globals.throttleLever2Offset);
            }
        }

        [Fact]
        public void ButtonDialogStoresPickedJoystickAndTwoPressedButtonsRefusesTooFewCancelKeeps()
        {
            using (new WorkDir())
            using (new GlobalsKept())
            using (DevicesFile devices = new DevicesFile())
            {
                Guid yoke = Guid.NewGuid();
                Guid pedals = Guid.NewGuid();
                // Each line gives a controller's name, its GUID and, after the second semicolon,
                // the buttons it holds pressed; both lines start with none pressed.
                devices.Write("Yoke;" + yoke + ";", "Pedals;" + pedals + ";");
                JoystickInterface joystick = new JoystickInterface();
                // Empty, so the stored GUID proves the dialog's pick.
                Globals.joystickGuid = Guid.Empty;
                List<string> refused = new List<string>();
                try
                {
                    using (ButtonInputForm dialog = new ButtonInputForm("", "Button Input for trim", joystick))
                    {
                        Assert.Equal(DialogResult.OK, Drive(dialog, () =>
                        {
                            // OK with no buttons pressed is refused.
                            Click(dialog, "okButton");
                            refused.Add(messageBoxes + " " + dialog.DialogResult);
                            // Index 1 is the second line of the file, the pedals.
                            WorkDir.Field<ComboBox>(dialog, "joystickComboBox").SelectedIndex = 1;
                            devices.Write("Yoke;" + yoke + ";", "Pedals;" + pedals + ";3");
                            // The dialog picks up button 3 as trim up; WaitFor holds the steps
                            // until the label shows it.
                            WaitFor(dialog, "trimUpButtonLabel", "Trim up: B-3");
                            // One button alone is still refused, giving the second message box.
                            Click(dialog, "okButton");
                            refused.Add(messageBoxes + " " + dialog.DialogResult);
                            // Rewriting the line releases button 3 and presses 7, which becomes
                            // trim down.
                            devices.Write("Yoke;" + yoke + ";", "Pedals;" + pedals + ";7");
                            WaitFor(dialog, "trimDownButtonLabel", "Trim down: B-7");
                            Click(dialog, "okButton");
                        }));
                    }
                    Assert.Equal(new[] { "1 None", "2 None" }, refused);
                    Assert.Equal(pedals, Globals.joystickGuid);
                    Assert.Equal("Pedals", Globals.joystickName);
                    Assert.Equal(3, Globals.trimUpButton);
                    Assert.Equal(7, Globals.trimDownButton);

                    using (ButtonInputForm dialog = new ButtonInputForm("", "Button Input for trim", joystick))
                    {
                        Assert.Equal(DialogResult.Cancel, Drive(dialog, () =>
                        {
                            // Picks the yoke and presses its button 1, then cancels; the asserts
                            // below show none of it is stored.
                            WorkDir.Field<ComboBox>(dialog, "joystickComboBox").SelectedIndex = 0;
                            devices.Write("Yoke;" + yoke + ";1", "Pedals;" + pedals + ";");
                            WaitFor(dialog, "trimUpButtonLabel", "Trim up: B-1");
                            Click(dialog, "cancelButton");
                        }));
                    }
                    Assert.Equal(pedals, Globals.joystickGuid);
                    Assert.Equal(3, Globals.trimUpButton);
                    Assert.Equal(7, Globals.trimDownButton);
                }
                finally
                {
                    // Runs even when an assertion fails.
                    joystick.StopCapture();
                }
            }
        }

        /// <summary>
        /// Shows the dialog modally, as the program does, and runs the steps once it is shown.
        /// Message boxes are closed and counted in messageBoxes; a dialog still open after 10 s is
        /// closed, so a fault fails the test instead of hanging it.
        /// </summary>
        static DialogResult Drive(Form dialog, Action steps)
        {
            // Reset per call, so the counts recorded in the steps belong to this dialog alone.
            messageBoxes = 0;
            Exception fault = null;
            // A message box still listed in OpenForms on the next tick is not closed or counted a
            // second time.
            HashSet<Form> closed = new HashSet<Form>();
            Stopwatch watch = Stopwatch.StartNew();
            DialogResult result;
            using (System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                closer.Tick += (sender, e) =>
                {
                    // The array copy lets forms close while the loop runs over them.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        if (form.GetType().Name.Contains("MessageBox") && closed.Add(form))
                        {
                            form.Close();
                            messageBoxes++;
                        }
                    }
                    // Closing the dialog makes ShowDialog return; the assert below then fails the
                    // test.
                    if (watch.ElapsedMilliseconds > 10000) dialog.Close();
                };
                // Shown fires once the dialog is visible inside its modal loop, so the steps run
                // on the UI thread and the timer keeps ticking while a message box they open is
                // shown.
                dialog.Shown += (sender, e) =>
                {
                    try { steps(); }
                    catch (Exception ex) { fault = ex; dialog.Close(); }
                };
                closer.Start();
                result = dialog.ShowDialog();
            }
            if (fault != null) throw new Exception("A step failed", fault);
            // A dialog the timer closed after 10 s fails here, even though ShowDialog returned.
            Assert.True(watch.ElapsedMilliseconds < 10000, "the dialog did not close");
            return result;
        }
    }
}
