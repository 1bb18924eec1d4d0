using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using PoKeysDevice_DLL;
using Xunit;
using AV = JalsaTor.SELDENO_ReadValues.AnalogValueEnum;

using static JalsaTor.Tests.WorkDir;

namespace JalsaTor.Tests
{
    /// <summary>
    /// The quadrant's own jobs under the main window (not shown), the stand-in board opened behind the serial check
    /// (OpenQuadrant); no simulator. Calibration runs in real time.
    /// </summary>
    public class QuadrantTests
    {
        // The controllers' start values (motor speed limits, trim range) go into Globals when SELDENO_ReadValues is
        // first used; done before any GlobalsKept copies Globals, so that it does not put zeros back.
        static QuadrantTests()
        {
            RuntimeHelpers.RunClassConstructor(typeof(SELDENO_ReadValues).TypeHandle);
        }

        [Fact]
        public void TheBoardsInputsReachTheMainWindowInvertedAndAveraged()
        {
            WithQuadrant((form, tq, board) =>
            {
                // raw inputs by channel: reverser 2, reverser 1, trim, spoiler, throttle 2, throttle 1, flaps
                new[] { 500, 3600, 1500, 3000, 1000, 1200, 2200 }.CopyTo(board.AnalogInputs, 0);
                board.DigitalInputs[0] = true;          // parking brake
                board.DigitalInputs[5] = true;          // fuel cut-off 1
                Globals._seldenoCalibrated = true;      // calibrated and a simulator linked: the flaps detent is sent
                Globals._simConnected = true;
                Globals.positionMinValue[6] = 0;        // flaps range
                Globals.positionMaxValue[6] = 4095;
                foreach (string lamp in new[] { "parkingBrakeLabel", "fuelCutOff1Label", "fuelCutOff2Label" })
                    WorkDir.Field<Label>(form, lamp).Image = null;
                tq.SyncIO();                            // as the loop does after Open
                for (int i = 0; i < 24; i++)
                    Assert.True(OpenQuadrant.Poll(tq));
                tq.SyncIO();                            // as the loop does every 151st pass

                Assert.Equal(4095 - 1200, Bar(form, "throttleLever1VProgressBar"));
                Assert.Equal(SELDENO_ReadValues.Throttle1Lever.CorrectedPos(2895).ToString(), Text(form, "throttleLever1RawValueLabel"));
                float degrees = 0.014652f * SELDENO_ReadValues.Throttle1Lever.CorrectedPos(2895);
                Assert.InRange(float.Parse(Text(form, "throttleLever1DegreesLabel").TrimEnd('°')), degrees - 0.1f, degrees + 0.1f);
                Assert.Equal(4095 - 1000, Bar(form, "throttleLever2VProgressBar"));
                Assert.Equal(4095 - 3000, Bar(form, "spoilerLeverVerticalProgressBar"));
                Assert.Equal(4095 - 1500, Bar(form, "stabTrimVerticalProgressBar"));
                Assert.Equal("2595", Text(form, "actualTrimValueLabel"));
                Assert.Equal(3600, Bar(form, "reverser1VerticalProgressBar"));
                Assert.Equal(500, Bar(form, "reverser2VerticalProgressBar"));
                Assert.Equal(2200, Bar(form, "flapsLeverVerticalProgressBar"));
                Assert.Equal("2200", Text(form, "flapsLeverRawValueLabel"));
                Assert.Equal("Flaps value: 8191", Text(form, "flapsValueLabel"));
                // The on and off pictures of a lamp are one placeholder; the switch values the same handler stores
                // tell on from off.
                Assert.True(new[] { "parkingBrakeLabel", "fuelCutOff1Label", "fuelCutOff2Label" }.All(lamp => WorkDir.Field<Label>(form, lamp).Image != null));
                Assert.True(Globals.parkingBrakeSwitch && Globals.fuelCutOff1Switch && !Globals.fuelCutOff2Switch);

                // a step of throttle 1 is averaged over the last ten readings, the highest and lowest left out
                board.AnalogInputs[(int)AV.ThrottleLever1Value] = 1300;
                OpenQuadrant.Poll(tq);
                Assert.Equal(2895, Bar(form, "throttleLever1VProgressBar"));
                OpenQuadrant.Poll(tq);
                Assert.Equal((7 * 2895 + 2795) / 8, Bar(form, "throttleLever1VProgressBar"));
            });
        }

        [Fact]
        public void Serial23731SwapsTheFuelCutOffLevers()
        {
            SELDENO_ReadValues.PokeysSELDENODevice.Serial = 23731;
            try
            {
                WithQuadrant((form, tq, board) =>
                {
                    board.DigitalInputs[5] = true;      // fuel cut-off 1's input
                    tq.SyncIO();
                    Assert.True(Globals.fuelCutOff2Switch && !Globals.fuelCutOff1Switch);
                });
            }
            finally
            {
                SELDENO_ReadValues.PokeysSELDENODevice.Serial = 10000;
            }
        }

        [Fact]
        public void ALostBoardIsReconnectedAndAfterTheCountedFailuresClosed()
        {
            WithQuadrant((form, tq, board) =>
            {
                board.DisconnectDevice();
                Assert.True(OpenQuadrant.Poll(tq));
                Assert.True(board.Connected() && tq.IsOpen());

                // The stand-in board always takes a reconnect; two failed ones are given by the counter.
                PingFailures(2);
                board.DisconnectDevice();
                Assert.False(OpenQuadrant.Poll(tq));
                Assert.False(tq.IsOpen());
                PingFailures(0);
                string log = File.ReadAllText(Globals.seldeNoLogFilePath);
                Assert.Contains("Try to reconnect to: 127.0.0.1", log);
                Assert.Contains("Reconnect OK", log);
                Assert.Contains("Throttle ping failed after 3 times", log);
            });
        }

        [Fact]
        public void ManualCalibrationSetsTheEndsOfSpeedBrakeReversersAndFlaps()
        {
            WithQuadrant((form, tq, board) =>
            {
                new[] { 2000, 2000, 2047, 2000, 2000, 2000, 2000 }.CopyTo(board.AnalogInputs, 0);
                using (new Rig(tq, board))
                {
                    Globals.throttleMustBeCalibrated = true;                // due: started as RequestStart starts it
                    SELDENO_ReadValues.SELDENOCalibrator.RunWorkerAsync();
                    ManualCalibration(board);
                    SELDENO_ReadValues.SELDENOCalibrator.CancelAsync();     // part way through the motorised levers
                    Assert.True(Until(() => !SELDENO_ReadValues.SELDENOCalibrator.IsBusy, 10), "calibration did not end");
                }
                Assert.Equal(Globals.CalibartionErrorCodesEnum.OK, Globals.calibrationErrorCode);
                Assert.True(Globals.throttleMustBeCalibrated);              // still due
            });
        }

        [Fact]
        public void MotorCalibrationRecordsRangesAndSpeedsAndAStuckLeversError()
        {
            WithQuadrant((form, tq, board) =>
            {
                new[] { 2000, 2000, 2047, 2000, 1900, 2200, 2000 }.CopyTo(board.AnalogInputs, 0);
                // motor (= analog channel), direction and enable pins as DC_motorController sets them (V3 trim);
                // breakaway speed; end stops of the raw input
                Lever throttle1 = new Lever(5, 22, 24, 2, 100, 3995);
                Lever throttle2 = new Lever(4, 23, 29, 2, 100, 3995) { StuckAtMax = true };
                Lever trim = new Lever(2, 27, 28, 20, 100, 3995);
                Button calibrate = WorkDir.Field<Button>(form, "calibrateTQButton");
                using (new Rig(tq, board, throttle1, throttle2, trim))
                {
                    WorkDir.Call(calibrate, "OnClick", EventArgs.Empty);    // "TQ Calibration"
                    ManualCalibration(board);
                    Assert.True(Until(() => !calibrate.Enabled, 5));      // calibrating
                    Assert.True(Until(() => !SELDENO_ReadValues.SELDENOCalibrator.IsBusy, 90), "calibration did not end");
                }
                Assert.Equal(new uint[] { 20, 2, 2 }, new[] { Globals.minMotorSpeeds[2], Globals.minMotorSpeeds[4], Globals.minMotorSpeeds[5] });
                Assert.Equal(new uint[] { 100, 3995, 3995 }, new[] { Globals.positionMinValue[5], Globals.positionMaxValue[5], Globals.positionMaxValue[4] });
                Assert.True(Globals.minMotorVelocitys[5] > 0 && Globals.maxMotorVelocitys[5] > Globals.minMotorVelocitys[5]);
                Assert.Equal(Globals.CalibartionErrorCodesEnum.Lever2NotMovingFromMax, Globals.calibrationErrorCode);
                Assert.True(Globals._seldenoCalibrated && Globals.throttleMustBeCalibrated);
                Assert.True(calibrate.Enabled);                             // ready (its picture is a placeholder too)
                string xml = File.ReadAllText("SELDENO_CONFIG.xml");
                Assert.Contains("CALIBRATION_LEVER1_MIN_POS=\"100\"", xml);
                Assert.Contains("CALIBRATION_LEVER1_MAX_POS=\"3995\"", xml);
                Assert.Contains("CALIBRATION_TRIM_MIN_SPEED=\"20\"", xml);
            });
        }

        [Fact]
        public void ParkingBrakeAndSpeedBrakeButtonsDriveTheirMotors()
        {
            WithQuadrant((form, tq, board) =>
            {
                Click(form, "releasePB_Button");                    // from whatever state the lever was left in
                Assert.True(Until(() => board.PWMDuty[0] == 0, 5));
                Click(form, "blockPB_Button");                      // the servo on PWM 0, off after its timeout
                Assert.Equal(43000u, board.PWMDuty[0]);
                Assert.False(WorkDir.Field<Button>(form, "blockPB_Button").Enabled);
                Assert.True(Until(() => board.PWMDuty[0] == 0, 5));
                Click(form, "releasePB_Button");
                Assert.Equal(34000u, board.PWMDuty[0]);
                Assert.True(WorkDir.Field<Button>(form, "blockPB_Button").Enabled);
                Assert.True(Until(() => board.PWMDuty[0] == 0, 5));

                Click(form, "fullSB_Button");                       // spoiler motor 3: direction pin 25, enable 26
                Assert.Equal(80u * 5000, board.PWMDuty[3]);
                Assert.True(board.Outputs[25] && board.Outputs[26]);
                Click(form, "retractSB_Button");
                Assert.Equal(80u * 5000, board.PWMDuty[3]);
                Assert.False(board.Outputs[25]);
                Assert.True(Until(() => board.PWMDuty[3] == 0 && !board.Outputs[26], 5));
            });
        }

        /// <summary>
        /// Runs a test with the main window made (in a fresh working directory, Globals kept) and the board open;
        /// afterwards stops a calibration still running and closes the board.
        /// </summary>
        static void WithQuadrant(Action<JalsaTor, SELDENO_ReadValues, PoKeysDevice> test)
        {
            using (new WorkDir())
            using (new GlobalsKept())
            {
                using (JalsaTor form = new JalsaTor(new string[0]))
                {
                    IntPtr handle = form.Handle;    // Invoke needs the window; it is not shown, so nothing else starts
                    SELDENO_ReadValues tq = WorkDir.Field<SELDENO_ReadValues>(form, "TQInterface");
                    try
                    {
                        test(form, tq, OpenQuadrant.Open(tq));
                    }
                    finally
                    {
                        SELDENO_ReadValues.SELDENOCalibrator.CancelAsync();
                        Until(() =>
                        {
                            Form open = (Form)Dialog<ManualCalibrationForm>() ?? Dialog<ManualCalibrationCautionForm>();
                            if (open != null && open.Visible)
                                open.BeginInvoke((MethodInvoker)open.Close);
                            return !SELDENO_ReadValues.SELDENOCalibrator.IsBusy;
                        }, 10);
                        OpenQuadrant.Close(tq);
                    }
                }
            }
        }

        /// <summary>
        /// Drives the manual calibration dialog the calibrator opens: each lever to each end, its "Set" button once
        /// enabled, then Done, which saves the ends, and the caution's OK.
        /// </summary>
        static void ManualCalibration(PoKeysDevice board)
        {
            ManualCalibrationForm dialog = null;
            Assert.True(Until(() => (dialog = Dialog<ManualCalibrationForm>()) != null, 10), "no manual calibration");
            // in the middle neither "Set" button of the left reverser
            Assert.True(Until(() => WorkDir.Field<Label>(dialog, "reverser1ValueLabel").Text.EndsWith("2000"), 5));
            Assert.False(WorkDir.Field<Button>(dialog, "setMinLeftRevButton").Enabled || WorkDir.Field<Button>(dialog, "setMaxLeftRevButton").Enabled);
            // channel, raw input and the reading it gives (the spoiler's inverted), label, button, saved as
            var ends = new (AV channel, int raw, int reading, string label, string button, string saved)[]
            {
                (AV.SpoilerLeverValue, 3800, 295, "speedBrakerValueLabel", "setMinSBrakerButton", "SPOILER_MIN_POS"),
                (AV.SpoilerLeverValue, 200, 3895, "speedBrakerValueLabel", "setMaxSBrakerButton", "SPOILER_MAX_POS"),
                (AV.ReverserLever1Value, 300, 300, "reverser1ValueLabel", "setMinLeftRevButton", "REV1_LEVER_MIN_POS"),
                (AV.ReverserLever1Value, 3800, 3800, "reverser1ValueLabel", "setMaxLeftRevButton", "REV1_LEVER_MAX_POS"),
                (AV.ReverserLever2Value, 310, 310, "reverser2ValueLabel", "setMinRightRevButton", "REV2_LEVER_MIN_POS"),
                (AV.ReverserLever2Value, 3810, 3810, "reverser2ValueLabel", "setMaxRightRevButton", "REV2_LEVER_MAX_POS"),
                (AV.FlapsLeverValue, 320, 320, "flapsValueLabel", "setMinFlapsButton", "FLAPS_LEVER_MIN_POS"),
                (AV.FlapsLeverValue, 3820, 3820, "flapsValueLabel", "setMaxFlapsButton", "FLAPS_LEVER_MAX_POS"),
            };
            foreach (var end in ends)
            {
                board.AnalogInputs[(int)end.channel] = end.raw;
                Label label = WorkDir.Field<Label>(dialog, end.label);
                Button button = WorkDir.Field<Button>(dialog, end.button);
                Assert.True(Until(() => label.Text.EndsWith(end.reading.ToString("0000")) && button.Enabled, 10), end.button + " not enabled");
                dialog.BeginInvoke((MethodInvoker)button.PerformClick);
                Assert.True(Until(() => !button.Enabled, 5), end.button);
            }
            Button done = WorkDir.Field<Button>(dialog, "DoneButton");
            Assert.True(Until(() => done.Enabled, 5));
            dialog.BeginInvoke((MethodInvoker)done.PerformClick);
            ManualCalibrationCautionForm caution = null;
            Assert.True(Until(() => (caution = Dialog<ManualCalibrationCautionForm>()) != null, 10), "no caution");
            string xml = File.ReadAllText("SELDENO_CONFIG.xml");
            foreach (var end in ends)
                Assert.Contains("CALIBRATION_" + end.saved + "=\"" + end.reading + "\"", xml);
            caution.BeginInvoke((MethodInvoker)WorkDir.Field<Button>(caution, "okButton").PerformClick);
            Assert.True(Until(() => Dialog<ManualCalibrationForm>() == null && Dialog<ManualCalibrationCautionForm>() == null, 10));
        }

        /// <summary>A dialog the calibrator has open on its own thread, or null.</summary>
        static T Dialog<T>() where T : Form
        {
            try
            {
                return Application.OpenForms.OfType<T>().FirstOrDefault();
            }
            catch (InvalidOperationException)       // the list changed meanwhile
            {
                return null;
            }
        }

        static void PingFailures(int count)
        {
            typeof(SELDENO_ReadValues).GetField("SELDENOPingFailedCounter", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, count);
        }

        static void Click(Form form, string button)
        {
            WorkDir.Call(WorkDir.Field<Button>(form, button), "OnClick", EventArgs.Empty);
        }

        static int Bar(Form form, string bar)
        {
            return WorkDir.Field<VerticalProgressBar>(form, bar).Value;
        }

        static string Text(Form form, string label)
        {
            return WorkDir.Field<Label>(form, label).Text;
        }

        /// <summary>Waits, serving the window's messages, until the condition holds or the seconds pass.</summary>
        static bool Until(Func<bool> condition, int seconds)
        {
            Stopwatch waited = Stopwatch.StartNew();
            while (!condition())
            {
                if (waited.Elapsed.TotalSeconds > seconds)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// A motor and the lever it moves, as the board's outputs command it: from its breakaway speed up (a PWM duty
        /// is speed × 5000) the lever travels speed²/40 + 0.5 counts per 40 ms, within its end stops; the direction
        /// pin high (backward) lowers the raw input, which raises the reading (4095 minus it). A lever stuck at its
        /// max end does not leave it.
        /// </summary>
        sealed class Lever
        {
            readonly int motor, directionPin, enablePin, breakaway, lowest;
            int highest;
            double raw = -1;
            public bool StuckAtMax;

            public Lever(int motor, int directionPin, int enablePin, int breakaway, int lowest, int highest)
            {
                this.motor = motor; this.directionPin = directionPin; this.enablePin = enablePin; this.breakaway = breakaway;
                this.lowest = lowest; this.highest = highest;
            }

            public void Move(PoKeysDevice board, double periods)
            {
                if (raw < 0)
                    raw = board.AnalogInputs[motor];
                uint speed = board.PWMDuty[motor] / 5000;
                if (board.Outputs[enablePin] && speed >= breakaway)
                    raw += (board.Outputs[directionPin] ? -1 : 1) * (speed * speed / 40.0 + 0.5) * periods;
                raw = Math.Max(lowest, Math.Min(highest, raw));
                if (StuckAtMax && raw == lowest)
                    highest = lowest;
                board.AnalogInputs[motor] = (int)raw;
            }
        }

        /// <summary>The hand on the levers and the poll loop's Run state, every 40 ms on a thread of their own.</summary>
        sealed class Rig : IDisposable
        {
            readonly Thread thread;
            volatile bool stop;

            public Rig(SELDENO_ReadValues tq, PoKeysDevice board, params Lever[] levers)
            {
                thread = new Thread(() =>
                {
                    Stopwatch running = Stopwatch.StartNew();
                    double last = 0;
                    while (!stop && running.Elapsed.TotalSeconds < 120)
                    {
                        double now = running.Elapsed.TotalMilliseconds;
                        foreach (Lever lever in levers)
                            lever.Move(board, Math.Min(now - last, 200) / 40);
                        last = now;
                        OpenQuadrant.Poll(tq);
                        Thread.Sleep(40);
                    }
                }) { IsBackground = true };
                thread.Start();
            }

            public void Dispose()
            {
                stop = true;
                Until(() => thread.Join(0), 5);
            }
        }
    }
}
