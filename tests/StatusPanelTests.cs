/*
 * Calls the main window's UI_UpdateTimerTick handler by reflection, first with a quadrant opened
 * through OpenQuadrant on the window's TQInterface and then after closing it. While connected, the
 * status labels show the connection, address and the board's serial, version and firmware, the
 * picture changes and the tray icon reads Connected. After the loss, labels fall back to "---",
 * lever 1's progress bar to 0, the parking brake lamp is replaced and the tray text reads Not
 * connected.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PoKeysDevice_DLL;
using Xunit;

using static JalsaTor.Tests.WorkDir;

namespace JalsaTor.Tests
{
    public class StatusPanelTests
    {
        [Fact]
        public void TimerTickShowsTheOpenQuadrantThenResetsOnDisconnect()
        {
            using (new WorkDir())
            {
                using (JalsaTor form = new JalsaTor(new string[0]))
                {
                    IntPtr handle = form.Handle;    // the tick invokes on the form's thread
                    SELDENO_ReadValues tq = WorkDir.Field<SELDENO_ReadValues>(form, "TQInterface");
                    Func<string, Label> label = name => WorkDir.Field<Label>(form, name);
                    try
                    {
                        WorkDir.Call(form, "UI_UpdateTimerTick", form, EventArgs.Empty);   // settles a state left by an earlier form
                        // Images are compared by reference, so the picture before connecting is
                        // kept to see that the tick replaced it.
                        Image picture = label("seldeNoPictureLabel").Image;
                        // The returned board supplies the serial, version and firmware the labels
                        // must match.
                        PoKeysDevice board = OpenQuadrant.Open(tq);

                        WorkDir.Call(form, "UI_UpdateTimerTick", form, EventArgs.Empty);
                        Assert.Equal("Connection Status: TCP Connected", label("connectedToTQLabel").Text);
                        Assert.Equal("IP address: 127.0.0.1", label("ipAddressLabel").Text);
                        Assert.Equal("Serial number: " + board.Serial, label("serialNumberLabel").Text);
                        Assert.Equal("Version number: " + board.VersionMajor + "." + board.VersionMinor, label("versionNumberLabel").Text);
                        Assert.Equal("Firmware number: " + board.FirmwareVersion, label("firmwareNumberLabel").Text);
                        // The resource images are placeholders that all look alike, so only their change is seen.
                        Assert.NotSame(picture, label("seldeNoPictureLabel").Image);
                        // Taken again so the disconnect's change can be seen the same way.
                        picture = label("seldeNoPictureLabel").Image;
                        Assert.Equal("Connected", WorkDir.Field<NotifyIcon>(form, "PRIRATOR_NotifyIcon").Text);

                        // A lever value and a switch lamp as the reader leaves them, then the quadrant is lost.
                        WorkDir.Field<ProgressBar>(form, "throttleLever1VProgressBar").Value = 20;
                        Image lamp = label("parkingBrakeLabel").Image = Properties.Resources.led_red_on;
                        OpenQuadrant.Close(tq);

                        WorkDir.Call(form, "UI_UpdateTimerTick", form, EventArgs.Empty);
                        Assert.Equal("Connection Status: Not connected", label("connectedToTQLabel").Text);
                        Assert.Equal("IP address: ---", label("ipAddressLabel").Text);
                        Assert.Equal("Serial number: ---", label("serialNumberLabel").Text);
                        Assert.NotSame(picture, label("seldeNoPictureLabel").Image);
                        Assert.Equal(0, WorkDir.Field<ProgressBar>(form, "throttleLever1VProgressBar").Value);
                        Assert.NotSame(lamp, label("parkingBrakeLabel").Image);
                        Assert.Equal("Not connected", WorkDir.Field<NotifyIcon>(form, "PRIRATOR_NotifyIcon").Text);
                    }
                    finally
                    {
                        // Closes the quadrant even when an assertion fails; on success it was
                        // already closed above.
                        OpenQuadrant.Close(tq);
                    }
                }
            }
        }
    }
}
