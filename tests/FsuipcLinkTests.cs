/*
 * Tests the simulator link against a file of FSUIPC offsets whose path is set through an
 * environment variable. Simulator writes that file, and the first test starts the form's
 * FsInterface and watches FS_Connected events and the data-rate label through detection, a drop
 * when the file is deleted and a reconnect. The second test starts copies of sleep under avionics
 * program names and calls checkAvionicsType by reflection. The third feeds value changes straight
 * to OnFSValueChanged for three engage offsets. Each test restores in finally the globals and the
 * environment variable it changes.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

using static JalsaTor.Tests.WorkDir;

namespace JalsaTor.Tests
{
    public class FsuipcLinkTests
    {
        // The simulator: an offsets file with the type at 0x3308, the X-Plane flag at 0x6FFF and
        // the frame rate at 0x0274, moved into place whole.
        static void Simulator(string path, short simType, byte xPlaneFlag, short frameRate)
        {
            // 65536 bytes covers every 16-bit offset, 0x0000 to 0xFFFF.
            byte[] offsets = new byte[65536];
            BitConverter.GetBytes(simType).CopyTo(offsets, 0x3308);
            offsets[0x6FFF] = xPlaneFlag;
            BitConverter.GetBytes(frameRate).CopyTo(offsets, 0x0274);
            // The image is written under another name and then moved, so a reader sees either no
            // file or a whole one; Move throws if the file already exists, so each call needs it
            // absent.
            File.WriteAllBytes(path + ".new", offsets);
            File.Move(path + ".new", path);
        }

        // Waits with the form's messages pumped, as the supervision thread invokes on the form.
        static JalsaTor NewForm()
        {
            JalsaTor form = new JalsaTor(new string[0]);
            // Reading Handle creates the native handle that the supervision thread's invokes onto
            // the form need.
            IntPtr handle = form.Handle;
            return form;
        }

        [Fact]
        public void SimulatorTypeReachesFsConnectedAndAFailedProcessDropsTheLink()
        {
            // Kept so the finally block can put the variable back.
            string oldFile = Environment.GetEnvironmentVariable(FsuipcSdk.Fsuipc.OffsetsFileVariable);
            using (WorkDir dir = new WorkDir())
            using (JalsaTor form = NewForm())
            {
                string offsets = Path.Combine(dir.Path, "offsets.bin");
                Environment.SetEnvironmentVariable(FsuipcSdk.Fsuipc.OffsetsFileVariable, offsets);
                FsInterface fs = WorkDir.Field<FsInterface>(form, "FSInterface");
                Label dataRate = WorkDir.Field<Label>(form, "fsDatarateValueLabel");
                BlockingCollection<Globals.FsEnumType> connected = new BlockingCollection<Globals.FsEnumType>();
                fs.FS_Connected += (s, e) => connected.Add(e.fsType);
                Globals.FsEnumType type = Globals.FsEnumType.None;
                fs.RequestStart();
                try
                {
                    // No simulator: none is reported connected, and the retries write nothing to the log.
                    Assert.False(Within(3000, () => connected.Count > 0 || Globals._simConnected));
                    Assert.DoesNotContain("FSUIPC_Open failed", Log());

                    Simulator(offsets, 8, 1, 1024);     // FSX code with the X-Plane flag, 32 frames/s
                    // TryTake removes the event, so each later wait sees only a new one.
                    Assert.True(Within(15000, () => connected.TryTake(out type)));
                    Assert.Equal(Globals.FsEnumType.X_Plane, type);
                    // The raw 1024 at 0x0274 shows as 32 on the label.
                    Assert.True(Within(15000, () => dataRate.Text == "32"));
                    Assert.True(Globals._simConnected);
                    Assert.Contains("X-Plane found", Log());

                    File.Delete(offsets);               // the next Process fails
                    Assert.True(Within(15000, () => connected.TryTake(out type)));
                    Assert.Equal(Globals.FsEnumType.None, type);
                    Assert.True(Within(15000, () => dataRate.Text == "0"));
                    // After the drop the rate label reads 0 and the link no longer counts as
                    // connected.
                    Assert.False(Globals._simConnected);

                    Simulator(offsets, 12, 0, 1024);    // back; Prepar3D v4 counts as Prepar3D
                    Assert.True(Within(15000, () => connected.TryTake(out type)));
                    Assert.Equal(Globals.FsEnumType.P3D, type);
                    Assert.Equal(Globals.FsEnumType.P3D, Globals._fsType);
                    Assert.True(Within(15000, () => dataRate.Text == "32"));     // the same rate as before the drop
                }
                finally
                {
                    // The supervision worker is a static field, so it is read from the type; the
                    // wait lets it finish before the form is disposed.
                    fs.RequestStop();
                    Within(15000, () => !WorkDir.Field<BackgroundWorker>(typeof(FsInterface), "FsSupervisionThread").IsBusy);
                    using (UdpClient wake = new UdpClient())    // the CYRIREX listener sees its stop flag on the next datagram
                    {
                        wake.Send(new byte[2], 2, "127.0.0.1", Globals.cyrirexListenPort);
                    }
                    // Waiting for this log line keeps the listener from outliving the test.
                    Within(15000, () => Log().Contains("Stopping PRIRATOR TQ CYRIREX interface"));
                    Globals.FSUIPC_InterfaceActive = false;     // left set by a stop while connected
                    Globals._simConnected = false;
                    // Restoring a null value removes the variable.
                    Environment.SetEnvironmentVariable(FsuipcSdk.Fsuipc.OffsetsFileVariable, oldFile);
                }
            }
        }

        [Fact]
        public void AvionicsSuiteIsFoundByProcessName()
        {
            Globals.AvionicsTypeEnum oldType = Globals.AvionicsType;
            using (WorkDir dir = new WorkDir())
            {
                BlockingCollection<Globals.AvionicsTypeEnum> changed = new BlockingCollection<Globals.AvionicsTypeEnum>();
                FsInterface fs = new FsInterface();
                fs.AvionicsTypeChanged += (s, e) => changed.Add(e.avionicsType);
                Globals.AvionicsTypeEnum type = Globals.AvionicsTypeEnum.None;
                try
                {
                    // A first check, with its events drained, leaves only the events caused by the
                    // processes below.
                    WorkDir.Call(fs, "checkAvionicsType");
                    while (changed.TryTake(out type)) { }
                    // A process named Server counts as SimAvionics, one named MCP as Project
                    // Magenta.
                    foreach (var suite in new[] { Tuple.Create("Server", Globals.AvionicsTypeEnum.SimAvionics), Tuple.Create("MCP", Globals.AvionicsTypeEnum.ProjectMagenta) })
                    {
                        string program = Path.Combine(dir.Path, suite.Item1);
                        // The process name comes from the file name, so a copy of sleep is enough.
                        File.Copy("/bin/sleep", program);
                        using (Process process = Process.Start(new ProcessStartInfo(program, "30") { UseShellExecute = false }))
                        {
                            // Checked again until the new process bears its name, as the slow tick does.
                            Assert.True(Within(15000, () => { WorkDir.Call(fs, "checkAvionicsType"); return changed.TryTake(out type); }));
                            Assert.Equal(suite.Item2, type);
                            Assert.Equal(suite.Item2, Globals.AvionicsType);
                            // Waiting for the exit lets the next check see the process gone and
                            // report None.
                            process.Kill();
                            process.WaitForExit();
                        }
                        WorkDir.Call(fs, "checkAvionicsType");
                        Assert.True(changed.TryTake(out type));
                        Assert.Equal(Globals.AvionicsTypeEnum.None, type);
                    }
                    Assert.Contains("Project Magenta found", Log());
                }
                finally
                {
                    Globals.AvionicsType = oldType;
                }
            }
        }

        [Fact]
        public void AutothrottleFlipFlopResetsWhenAnEngageOffsetReadsZero()
        {
            byte oldSwitch = Globals.AT_SwitchEngaged;
            using (new WorkDir())
            using (JalsaTor form = NewForm())
            {
                FsInterface fs = WorkDir.Field<FsInterface>(form, "FSInterface");
                Globals.AT_SwitchEngaged = 1;       // the flip-flop latches Set only with the A/T switch on
                try
                {
                    // Each engage offset must reset the flip-flop on 0 and leave it Set on 1.
                    foreach (int offset in new[] { 0x04F0, 0x6535, 0x9409 })
                    {
                        SELDENO_ReadValues.ThrottleQ_ATEngagementFlipFlop = SELDENO_ReadValues.FlipFlopEnum.Set;
                        // Calls the private handler by reflection, so no simulator is needed.
                        WorkDir.Call(fs, "OnFSValueChanged", new FsInterface.FSEventArgs { offset = offset, fsValue = 1 });
                        Assert.Equal(SELDENO_ReadValues.FlipFlopEnum.Set, SELDENO_ReadValues.ThrottleQ_ATEngagementFlipFlop);
                        WorkDir.Call(fs, "OnFSValueChanged", new FsInterface.FSEventArgs { offset = offset, fsValue = 0 });
                        Assert.Equal(SELDENO_ReadValues.FlipFlopEnum.Reset, SELDENO_ReadValues.ThrottleQ_ATEngagementFlipFlop);
                    }
                }
                finally
                {
                    // Puts the flip-flop and switch back for later tests.
                    SELDENO_ReadValues.ThrottleQ_ATEngagementFlipFlop = SELDENO_ReadValues.FlipFlopEnum.Reset;
                    Globals.AT_SwitchEngaged = oldSwitch;
                }
            }
        }
    }
}
