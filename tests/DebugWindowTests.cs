/*
 * Checks that driving a throttle motor while its lever reading stays put is counted as a motor
 * error, and that the debug window shows that count and the lever's state. The test creates the
 * window, connects the lever's device to the loopback address, sets the motor's speed once, waits
 * past the settle time and then runs the input check. It reads private fields by reflection, and
 * cleanup stops the motor, disconnects and closes the window.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace JalsaTor.Tests
{
    public class DebugWindowTests
    {
        [Fact]
        public void ThrottleMotorDrivenAgainstAStillLeverShowsItsErrorCount()
        {
            using (new WorkDir())
            using (DebugWindowForm window = new DebugWindowForm("", "Debug", "", null))
            {
                // Reading Handle forces the window's native handle to be created before the lever
                // starts reporting.
                IntPtr handle = window.Handle;
                DC_motorController lever = SELDENO_ReadValues.Throttle1Lever;
                SELDENO_ReadValues.PokeysSELDENODevice.ConnectToNetworkDevice("127.0.0.1");
                try
                {
                    // Drive the throttle motor towards a far target while the lever stays at 1000.
                    bool reached = false;
                    DC_motorController.MotorDirection direction = DC_motorController.MotorDirection.Stop;
                    // Govenor gets target 3000 and position 1000, and fills reached and direction
                    // by ref; its returned power and that direction go to SetSpeed.
                    lever.SetSpeed((float)lever.Govenor(3000, 1000, ref reached, ref direction), direction);
                    Thread.Sleep(1600);     // past the 1500 ms settle time of the throttle check
                    // The check gets the same target and position and the direction Govenor chose,
                    // so a motor driven while the lever has not moved counts as an error.
                    lever.DetectUserInput(3000, 1000, direction, true);

                    int errors = WorkDir.Field<int>(lever, "motorErrorCounter");
                    Assert.True(errors > 0);
                    // The progress bar must hold exactly the lever's counter value.
                    Assert.Equal(errors, WorkDir.Field<ProgressBar>(window, "motor1ErrorCounterVerticalProgressBar").Value);
                    string text = WorkDir.Field<Label>(window, "throttleLever1DebugLabel").Text;
                    Assert.Contains(" Backward power: 50 ", text);
                    // 3000 − 1000 = 2000 left to go, as the lever never moved.
                    Assert.EndsWith(" distanceToGo: 2000", text);
                }
                finally
                {
                    lever.Stop(DC_motorController.MotorStates.Coast);
                    SELDENO_ReadValues.PokeysSELDENODevice.DisconnectDevice();
                    window.Close();     // drops the window's subscriptions
                }
            }
        }
    }
}
