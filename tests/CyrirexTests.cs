/*
 * Tests the CYRIREX flight-deck UDP link in both directions, working through FsInterface and
 * SELDENO_ReadValues statics and Globals by reflection. FlightDeck builds the inbound datagram
 * that the first two tests send to Globals.cyrirexListenPort, and Received reads back what the
 * listener last stored. StopListener clears the listener's loop flag and then wakes its blocking
 * receive with an ignored datagram, so each test that starts a listener must call it. The third
 * test listens on Globals.amstTalkerPort for the quadrant's 42-byte datagrams. Each test puts the
 * Globals it changed back in its finally block.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Xunit;

using static JalsaTor.Tests.WorkDir;

namespace JalsaTor.Tests
{
    /// <summary>The CYRIREX (older name AMST) flight-deck link: 52-byte datagrams in, 42-byte datagrams out.</summary>
    public class CyrirexTests
    {
        /// <summary>
        /// A transaction number that only the test's ignored or keep-alive datagrams carry, so
        /// finding it in Received() would show that one of them was stored.
        /// </summary>
        const uint Marker = 0xBAD;

        /// <summary>The flight deck's datagram: battery and parking-brake lamp on, levers 8000 / 12000, A/T on in
        /// speed mode, A/P on, on ground, ground speed 25, 30 frames/s; `length` cuts or pads it.</summary>
        static byte[] FlightDeck(uint txn, byte type = 0x41, byte stream = 1, ushort msg = 1, ushort header = 52, int length = 52)
        {
            MemoryStream data = new MemoryStream();
            BinaryWriter w = new BinaryWriter(data);
            // Header, 18 bytes: length field, message type, stream, message id, transaction
            // number, then an 8-byte time of 0.0.
            w.Write(header); w.Write(type); w.Write(stream); w.Write(msg); w.Write(txn); w.Write(0.0);
            // Field sizes add up to 52 bytes: 18 header, then 10 here, 8 on the next line and 16
            // on the line after.
            w.Write(true); w.Write(true); w.Write((ushort)8000); w.Write((ushort)12000); w.Write((ushort)0); w.Write((short)0);
            w.Write(true); w.Write(false); w.Write(true); w.Write(true); w.Write(false); w.Write(false); w.Write(false); w.Write(false);
            // The 2500 and 3000 arrive as ground speed 25 and frame rate 30, going by the first
            // test's assertions.
            w.Write((byte)0); w.Write(true); w.Write((ushort)0); w.Write((ushort)0); w.Write(2500u); w.Write(3000u); w.Write(false); w.Write(false);
            byte[] bytes = new byte[length];
            // With length 51 the last byte is lost; with 53 a zero byte is added, so the length
            // field (52) no longer matches the datagram's size.
            Array.Copy(data.ToArray(), bytes, Math.Min(length, 52));
            return bytes;
        }

        static Globals.udpDatagramFlightDeck2TQTag Received()
        {
            return WorkDir.Field<Globals.udpDatagramFlightDeck2TQTag>(typeof(FsInterface), "udpDatagramFromFlightdeck");
        }

        /// <summary>Ends the listener: it reads its stop flag after the next datagram, here one it ignores.</summary>
        static void StopListener(UdpClient peer)
        {
            typeof(FsInterface).GetField("doReceiveCyrirexUDP_Datagrams", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
            // Stream 2 is ignored, but receiving it lets the listener get past its blocking read
            // and see the cleared flag.
            peer.Send(FlightDeck(0, stream: 2), 52, "127.0.0.1", Globals.cyrirexListenPort);
            // The wait's result is not asserted, so cleanup goes on even if the log line never
            // shows.
            Within(15000, () => Log().Contains("Stopping PRIRATOR TQ CYRIREX interface"));
        }

        [Fact]
        public void FlightDeckDatagramsConnectDriveTheQuadrantValuesAndTheLinkDropsWhenTheyStop()
        {
            // Saved so the finally block can put the offsets-file variable back for later tests.
            string oldFile = Environment.GetEnvironmentVariable(FsuipcSdk.Fsuipc.OffsetsFileVariable);
            using (new WorkDir())
            using (UdpClient peer = new UdpClient())
            {
                Environment.SetEnvironmentVariable(FsuipcSdk.Fsuipc.OffsetsFileVariable, null);   // no FSUIPC: the flight deck becomes the simulator
                // Blocking collections let the test thread wait, with a timeout, on events raised
                // on other threads.
                BlockingCollection<Globals.FsEnumType> connected = new BlockingCollection<Globals.FsEnumType>();
                BlockingCollection<int> frameRates = new BlockingCollection<int>();
                FsInterface fs = new FsInterface();
                fs.FS_Connected += (s, e) => connected.Add(e.fsType);
                // Only value events at 0x274 are kept; the test expects them to carry the 30
                // frames/s sent in each datagram.
                fs.FS_ValueChanged += (s, e) => { if (e.offset == 0x274) frameRates.Add(e.fsValue); };
                Globals.FsEnumType type;
                int frameRate;
                bool sending = true;
                Thread flightDeck = new Thread(() =>
                {
                    // The volatile read lets the loop see the test thread's stop at once.
                    for (uint txn = 0; Volatile.Read(ref sending); txn++)
                    {
                        peer.Send(FlightDeck(txn), 52, "127.0.0.1", Globals.cyrirexListenPort);
                        Thread.Sleep(40);
                    }
                });
                Globals._seldenoInitialised = true;     // quadrant up and calibrated, as its poll loop and calibration set them
                Globals._seldenoCalibrated = true;
                // Starts the supervision worker, which logs the CYRIREX listener's start when no
                // offsets file is set.
                fs.RequestStart();
                try
                {
                    Assert.True(Within(15000, () => Log().Contains("Starting PRIRATOR TQ CYRIREX interface")));
                    // The sender starts only after the listener is up, so the first datagrams are
                    // not sent before it listens.
                    flightDeck.Start();
                    Assert.True(connected.TryTake(out type, 15000));
                    Assert.Equal(Globals.FsEnumType.CYRIREX, type);
                    Assert.True(frameRates.TryTake(out frameRate, 15000));
                    Assert.Equal(30, frameRate);
                    // Keeps polling until every lamp, lever and mode value from the datagram has
                    // reached Globals.
                    Assert.True(Within(15000, () => Globals.batteryOfAircraftOn && Globals.parkingBrakeSet
                        && Globals.throttleLever1MotorCommand == 8000 && Globals.throttleLever2MotorCommand == 12000
                        && Globals.autoThrottleActive && Globals.autopilotEngagementStatus && Globals.aircraftGroundspeed == 25
                        && Globals._simConnected));

                    Volatile.Write(ref sending, false);
                    flightDeck.Join();
                    // Started only after the sender has stopped, so it measures the time from the
                    // last datagram to the disconnect.
                    Stopwatch silence = Stopwatch.StartNew();
                    Assert.True(connected.TryTake(out type, 15000));
                    Assert.Equal(Globals.FsEnumType.None, type);
                    Assert.InRange(silence.ElapsedMilliseconds, 2000, 5000);     // 60 cycles of 40 ms
                    Assert.False(Globals.cyrirexUDP_InterfaceActive);
                    Assert.False(Globals._simConnected);
                }
                finally
                {
                    // Repeated here because an assertion may have failed while the sender was
                    // still running.
                    Volatile.Write(ref sending, false);
                    if (flightDeck.IsAlive) flightDeck.Join();
                    fs.RequestStop();
                    // The listener is stopped only after the supervision worker has finished.
                    Within(15000, () => !WorkDir.Field<BackgroundWorker>(typeof(FsInterface), "FsSupervisionThread").IsBusy);
                    StopListener(peer);
                    Globals._seldenoInitialised = false;
                    Globals._seldenoCalibrated = false;
                    Globals.cyrirexUDP_InterfaceActive = false;
                    Environment.SetEnvironmentVariable(FsuipcSdk.Fsuipc.OffsetsFileVariable, oldFile);
                }
            }
        }

        [Fact]
        public void ListenerIgnoresDatagramsOfAnotherLengthStreamOrMessageTypeAndOtherTypesOnlyKeepTheLinkAlive()
        {
            using (new WorkDir())
            using (UdpClient peer = new UdpClient())
            {
                // Starts false, so a later true can only come from the keep-alive datagram.
                Globals.cyrirexUDP_InterfaceActive = false;
                typeof(FsInterface).GetField("doReceiveCyrirexUDP_Datagrams", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
                // Runs the listener directly, without the supervision worker.
                WorkDir.Call(typeof(FsInterface), "CyrirexUDP_Listener");
                try
                {
                    Assert.True(Within(15000, () => Log().Contains("Starting PRIRATOR TQ CYRIREX interface")));
                    // A length field of 50, against 52 for all the others: each wait below can
                    // only pass once the next datagram has really been read.
                    byte[] shortOne = FlightDeck(Marker, header: 50, length: 50);
                    byte[][] ignored =
                    {
                        FlightDeck(Marker, length: 51),     // shorter than its length field
                        FlightDeck(Marker, length: 53),     // longer
                        FlightDeck(Marker, stream: 2),
                        FlightDeck(Marker, msg: 2),
                    };
                    foreach (byte[] datagram in ignored)
                    {
                        // The listener stores each datagram's length field first; 50 then 52 shows it took both.
                        peer.Send(shortOne, shortOne.Length, "127.0.0.1", Globals.cyrirexListenPort);
                        Assert.True(Within(15000, () => Received().LengthOfMessage == 50));
                        peer.Send(datagram, datagram.Length, "127.0.0.1", Globals.cyrirexListenPort);
                        Assert.True(Within(15000, () => Received().LengthOfMessage == 52));
                        Assert.False(Globals.cyrirexUDP_InterfaceActive);
                        // A rejected datagram may update the stored length field but not the
                        // transaction number.
                        Assert.NotEqual(Marker, Received().TransactionNum);
                    }

                    // Type 0x42 keeps the link alive: it sets the active flag, but its payload is
                    // not stored.
                    byte[] keepAlive = FlightDeck(Marker, type: 0x42);
                    peer.Send(keepAlive, keepAlive.Length, "127.0.0.1", Globals.cyrirexListenPort);
                    Assert.True(Within(15000, () => Globals.cyrirexUDP_InterfaceActive));
                    Assert.NotEqual(Marker, Received().TransactionNum);
                }
                finally
                {
                    StopListener(peer);
                    Globals.cyrirexUDP_InterfaceActive = false;
                }
            }
        }

        [Fact]
        public void QuadrantDatagramReachesTheFlightDeckWithItsLayoutAndTheTimerRepeatsIt()
        {
            Globals.AvionicsTypeEnum oldType = Globals.AvionicsType;
            System.Timers.Timer timer = null;
            using (new WorkDir())
            using (UdpClient flightDeck = new UdpClient(new IPEndPoint(IPAddress.Loopback, Globals.amstTalkerPort)))
            {
                new SELDENO_ReadValues();                                   // wires the send timer and opens the sender
                // Fetched so the test can switch the timer on and off as the poll loop would, and
                // so the finally block can stop it.
                timer = WorkDir.Field<System.Timers.Timer>(typeof(SELDENO_ReadValues), "UDP_AMSTInterfaceSendTimer");
                // With this timeout a missing datagram makes Receive throw instead of hanging the
                // test.
                flightDeck.Client.ReceiveTimeout = 15000;
                IPEndPoint from = null;
                Globals.AvionicsType = Globals.AvionicsTypeEnum.None;
                Globals.cyrirexUDP_InterfaceActive = true;                  // as a flight-deck datagram sets it
                try
                {
                    // Each value change sends one datagram; 1234 must come back at byte 26.
                    SELDENO_ReadValues.processThrottle1Value(1234);          // lever 1 moved
                    byte[] first = flightDeck.Receive(ref from);
                    SELDENO_ReadValues.ThrottleQ_RaiseStabTrimElecNormal(false);     // main elec cutout
                    byte[] second = flightDeck.Receive(ref from);

                    // Expected layout: size 42 at byte 0, type 0x41 at 2, stream 1 at 3, message 1
                    // at 4, transaction number at 6, time in milliseconds at 10.
                    Assert.Equal(42, second.Length);
                    Assert.Equal(42, BitConverter.ToUInt16(second, 0));
                    Assert.Equal(0x41, second[2]);
                    Assert.Equal(1, second[3]);
                    Assert.Equal(1, BitConverter.ToUInt16(second, 4));
                    // Transaction numbers go up by one with each datagram sent.
                    Assert.Equal(BitConverter.ToUInt32(first, 6) + 1, BitConverter.ToUInt32(second, 6));
                    // The time field is compared against local time in milliseconds since year 1;
                    // it must lie within 5 s before now.
                    Assert.InRange(DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond - BitConverter.ToDouble(second, 10), 0, 5000);
                    Assert.Equal(1234, BitConverter.ToUInt16(second, 26));
                    // Byte 39 set to 1 stands for main elec cutout, as sent by the call at the
                    // line before.
                    Assert.Equal(1, second[39]);

                    // The poll loop's Run state sets the timer from the link flag on each 40 ms pass.
                    for (Stopwatch run = Stopwatch.StartNew(); run.ElapsedMilliseconds < 1200; Thread.Sleep(40))
                        timer.Enabled = Globals.cyrirexUDP_InterfaceActive;
                    // The timer sends these two, keeping the count going and repeating the lever
                    // value from before.
                    byte[] third = flightDeck.Receive(ref from);
                    byte[] fourth = flightDeck.Receive(ref from);
                    Assert.Equal(BitConverter.ToUInt32(second, 6) + 1, BitConverter.ToUInt32(third, 6));
                    Assert.Equal(BitConverter.ToUInt32(third, 6) + 1, BitConverter.ToUInt32(fourth, 6));
                    Assert.Equal(1234, BitConverter.ToUInt16(fourth, 26));
                }
                finally
                {
                    // Stops the timer so it sends no more after the test.
                    if (timer != null) timer.Enabled = false;
                    Globals.cyrirexUDP_InterfaceActive = false;
                    Globals.AvionicsType = oldType;
                }
            }
        }
    }
}
