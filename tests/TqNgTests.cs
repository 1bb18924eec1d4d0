using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Xunit;
using Timer = System.Timers.Timer;

using static JalsaTor.Tests.WorkDir;

namespace JalsaTor.Tests
{
    /// <summary>
    /// A TQ NG unit on this machine: it sends from 127.0.0.1 to the multicast group and takes the
    /// motor commands on 127.0.0.2 (the sender's own socket holds the talker port on 127.0.0.1).
    /// </summary>
    public class TqNgTests
    {
        // Marker, header {length, device, action, serial 7}, levers 1 and 2, marker.
        static byte[] Datagram(byte action, ushort lever1 = 0, ushort lever2 = 0, ushort head = 0xDCBA, ushort length = 13, ushort foot = 0xABCD)
        {
            // BinaryWriter writes little-endian, so the head 0xDCBA goes out as BA-DC. With the
            // defaults the frame is 2+2+3+2+2+2 = 13 bytes, which matches the default length
            // field.
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write(head);
            writer.Write(length);
            // The device byte is always 0 and the serial is always 7. Only the action byte varies.
            writer.Write(new byte[] { 0, action, 7 });
            writer.Write(lever1);
            writer.Write(lever2);
            writer.Write(foot);
            return stream.ToArray();
        }

        static void Send(UdpClient unit, byte[] datagram)
        {
            // The datagram goes to the multicast group and listen port from Globals, sent from the
            // unit's loopback socket on an ephemeral port.
            unit.Send(datagram, datagram.Length, new IPEndPoint(IPAddress.Parse(Globals.multicastIp), Globals.tqNG_ListenPort));
        }

        static SELDENO_ReadValues.udpRxPayloadTag Levers()
        {
            // The last datagram the listener accepted is read from a private static field. Its
            // payload carries the lever positions.
            return WorkDir.Field<SELDENO_ReadValues.udpRxDatagramFromTQTag>(typeof(SELDENO_ReadValues), "udpRxDatagramFromTQ").udpRxPayload;
        }

        static void SetStatic(string name, object value)
        {
            // Only private static fields are found here, so a misspelt name makes GetField return
            // null and the call throws.
            typeof(SELDENO_ReadValues).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
        }

        static void ResetLink()
        {
            // All three pieces of link state are cleared so that one test's activity counter or
            // stored levers cannot leak into the next.
            Globals.tqNG_UDP_InterfaceActive = false;
            SetStatic("tqNG_TxUDP_InterfaceActiveCounter", 0);
            SetStatic("udpRxDatagramFromTQ", new SELDENO_ReadValues.udpRxDatagramFromTQTag());
        }

        // The listener looks at its flag after each datagram, so a last short one ends it.
        static void StopListener(UdpClient unit)
        {
            SetStatic("doReceiveNG_UDP_Datagrams", false);
            // The send is repeated on each check until the stop message is logged, in case a
            // datagram arrives before the flag is seen.
            Within(15000, () => { Send(unit, new byte[1]); return Log().Contains("Stopping PRIRATOR TQ NG interface"); });
        }

        [Fact]
        public void UnitRunsThePollLoopWithoutABoardAndTakesMotorCommandsUntilItFallsSilent()
        {
            string oldAddress = Environment.GetEnvironmentVariable("TQNG_TALKER_ADDRESS");
            using (new WorkDir())
            using (UdpClient unit = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            using (UdpClient unitReceiver = new UdpClient())
            {
                // ReuseAddress has to be set before Bind to take effect.
                unitReceiver.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                unitReceiver.Client.Bind(new IPEndPoint(IPAddress.Parse("127.0.0.2"), Globals.tqNG_TalkerPort));
                // The talker address is overridden only around the constructor and then restored.
                // A null old value removes the variable.
                Environment.SetEnvironmentVariable("TQNG_TALKER_ADDRESS", "127.0.0.2");
                SELDENO_ReadValues reader = new SELDENO_ReadValues();
                Environment.SetEnvironmentVariable("TQNG_TALKER_ADDRESS", oldAddress);
                BackgroundWorker poll = WorkDir.Field<BackgroundWorker>(typeof(SELDENO_ReadValues), "SELDENOValueReaderWriter");
                Timer sendTimer = WorkDir.Field<Timer>(typeof(SELDENO_ReadValues), "UDP_TQNGInterfaceSendTimer");
                // The same lock is taken that guards writes to the outgoing payload, so the send
                // timer never sees it half built.
                lock (Globals._tqNG_UDP_InterfaceWriteSyncLock)
                {
                    // What FsInterface fills in from the simulator while the link is active.
                    SELDENO_ReadValues.udpTxDatagramToTQ.udpTxPayload = new SELDENO_ReadValues.udpTxPayloadTag
                    {
                        UdpTxAutothrottleActive = true,
                        UdpTxThrottleLever1MotorCommand = 4096,
                        UdpTxThrottleLever2MotorCommand = 8192,
                        UdpTxSpoilerLeverMotorCommand = 5000,
                        UdpTxStabilizerTrimWheelMotorCommand = -300
                    };
                }
                ResetLink();
                poll.RunWorkerAsync();
                try
                {
                    Assert.True(Within(15000, () => Log().Contains("Starting PRIRATOR TQ NG interface")));

                    // Sign of life and lever data every 100 ms until the first motor command comes back.
                    IPEndPoint from = null;
                    byte[] command = null;
                    // At most 100 rounds of about 100 ms, so about 10 s before the test gives up.
                    for (int i = 0; i < 100 && command == null; i++)
                    {
                        Send(unit, Datagram(0));
                        Send(unit, Datagram(1, 1234, 3456));
                        Thread.Sleep(100);
                        if (unitReceiver.Available > 0)
                            command = unitReceiver.Receive(ref from);
                    }
                    // In the expected frame the values are little-endian: 4096 is 00-10, 8192 is
                    // 00-20, 5000 is 88-13 and -300 is D4-FE. The flags AT true and AP false
                    // appear as 01-00.
                    Assert.NotNull(command);
                    Assert.True(Globals.tqNG_UDP_InterfaceActive);
                    Assert.True(sendTimer.Enabled);
                    // Marker, length 19, device, data write, the unit's serial, AT, AP, lever 1, lever 2, spoiler, trim, marker.
                    Assert.Equal("BA-DC-13-00-00-01-07-01-00-00-10-00-20-88-13-D4-FE-CD-AB", BitConverter.ToString(command));
                    // 1234 and 3456 are the lever values sent in the action-1 datagrams.
                    Assert.Equal(1234, Levers().udpRxThrottleLever1Position);
                    Assert.Equal(3456, Levers().udpRxThrottleLever2Position);

                    // Silent: 60 poll cycles later the link and its sender stop.
                    Assert.True(Within(15000, () => !Globals.tqNG_UDP_InterfaceActive));
                    // Once the link is marked inactive, the motor-command sender must be stopped
                    // too.
                    Assert.False(sendTimer.Enabled);
                }
                finally
                {
                    // Both loops are stopped before shared statics are reset, so neither can
                    // rewrite them afterwards.
                    reader.RequestStop();
                    StopListener(unit);
                    Within(15000, () => Log().Contains("PRIRATOR poll thread terminated"));
                    sendTimer.Enabled = false;
                    // The outgoing datagram is replaced so the test's motor commands do not remain
                    // for later tests.
                    SELDENO_ReadValues.udpTxDatagramToTQ = new SELDENO_ReadValues.udpTxDatagramToTQTag();
                    ResetLink();
                }
            }
        }

        [Fact]
        public void ListenerDropsDatagramsWithAWrongMarkerOrLength()
        {
            using (new WorkDir())
            using (UdpClient unit = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                ResetLink();
                SetStatic("doReceiveNG_UDP_Datagrams", true);
                // Only the listener runs here, with its flag set beforehand so it does not stop
                // after the first datagram.
                WorkDir.Call(typeof(SELDENO_ReadValues), "TQ_NG_UDP_Listener");
                try
                {
                    Assert.True(Within(15000, () => Log().Contains("Starting PRIRATOR TQ NG interface")));
                    // Each of these first four frames is wrong in exactly one way: head marker,
                    // foot marker, length field, or total size.
                    Send(unit, Datagram(0, head: 0xDCBB));
                    Send(unit, Datagram(0, foot: 0xABCE));
                    Send(unit, Datagram(0, length: 14));
                    Send(unit, Datagram(0, length: 12).Take(12).ToArray());    // shorter than a frame: no field is read
                    Send(unit, Datagram(1, 1234, 3456));                       // read after all of the above
                    Assert.True(Within(15000, () => Levers().udpRxThrottleLever2Position == 3456));
                    // Neither the rejected frames nor a lever frame alone marks the link active or
                    // moves its counter.
                    Assert.False(Globals.tqNG_UDP_InterfaceActive);
                    Assert.Equal(0, WorkDir.Field<int>(typeof(SELDENO_ReadValues), "tqNG_TxUDP_InterfaceActiveCounter"));
                }
                finally
                {
                    StopListener(unit);
                    ResetLink();
                }
            }
        }
    }
}
