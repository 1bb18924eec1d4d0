/*
 * These tests exercise the ProSim737 link by calling its non-public members by name through
 * WorkDir.Call. They cover decoding peer text into the shared Globals.proSimTCP_InterfaceDataType,
 * queuing MCP commands in Globals.proSimWriteQueue when the autothrottle is suspended and resumed,
 * flushing that queue to a stream, and the listener reconnecting after its peer closes. Because
 * Globals is static and shared, each test restores it afterwards. The socket tests run over
 * loopback and use the Accept and Read helpers below, which poll with timeouts so a missing peer
 * fails the test instead of hanging it.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace JalsaTor.Tests
{
    public class ProSimTests
    {
        // The lines as ProSim737 sends them, split the way the listener splits a read.
        static void Decode(string peerText)
        {
            // Regex.Split leaves an empty last element after the final "\r\n", as a real read
            // would. The cast to object passes the array as one argument rather than as the
            // argument list.
            WorkDir.Call(typeof(FsInterface), "Decode_proSim737_TCP_Data", (object)Regex.Split(peerText, "\r\n", RegexOptions.None));
        }

        [Fact]
        public void DecoderSetsTheValuesTheQuadrantReads()
        {
            try
            {
                // The malformed "I_FIRE_2 = 1 = 1" comes after "I_FIRE_2 = 0". If it were decoded,
                // Engine2IsOnFire would end up true.
                Decode("I_MIP_PARKING_BRAKE = 1\r\nI_FIRE_1 = 1\r\nI_FIRE_2 = 0\r\nB_AC_POWER = 1\r\nB_DC_POWER = 1\r\nG_THROTTLE_LEFT = 0.5\r\nG_THROTTLE_RIGHT = 1.0\r\nI_FIRE_2 = 1 = 1\r\n");
                Globals.proSimTCP_InterfaceDataTag d = Globals.proSimTCP_InterfaceDataType;
                Assert.True(d.ParkingBrakeLightIsOn && d.Engine1IsOnFire && d.AcPowerIsAvailable && d.DcPowerIsAvailable);
                Assert.False(d.Engine2IsOnFire);                    // a line with two "=" is ignored
                Assert.Equal(32, d.ThrottleLever1MotorCommand);     // 0.0..1.0 times 64
                Assert.Equal(64, d.ThrottleLever2MotorCommand);
            }
            finally
            {
                // The decoded values are static, so the struct is reset to all false and zero for
                // the tests that follow.
                Globals.proSimTCP_InterfaceDataType = default(Globals.proSimTCP_InterfaceDataTag);
            }
        }

        [Fact]
        public void ServoPowerMakesAutothrottleAndCmdOrCwsMakesAutopilotEngaged()
        {
            try
            {
                // Each decode changes only the lines it names, and the other side keeps its last
                // value. The trace is left 0 and right 2 gives engaged; right 0 gives off; left 1
                // gives engaged again.
                Decode("B_THROTTLE_SERVO_POWER_LEFT = 0\r\nB_THROTTLE_SERVO_POWER_RIGHT = 2\r\n");
                Assert.True(Globals.proSimTCP_InterfaceDataType.AtIsEngaged);     // anything but "0" is power
                Decode("B_THROTTLE_SERVO_POWER_RIGHT = 0\r\n");
                Assert.False(Globals.proSimTCP_InterfaceDataType.AtIsEngaged);
                Decode("B_THROTTLE_SERVO_POWER_LEFT = 1\r\n");
                Assert.True(Globals.proSimTCP_InterfaceDataType.AtIsEngaged);

                Decode("I_MCP_CWS_B = 1\r\n");
                Assert.True(Globals.proSimTCP_InterfaceDataType.ApIsEngaged);
                // CMD A on and CWS B off still counts as engaged, because either mode is enough.
                Decode("I_MCP_CMD_A = 1\r\nI_MCP_CWS_B = 0\r\n");
                Assert.True(Globals.proSimTCP_InterfaceDataType.ApIsEngaged);
                Decode("I_MCP_CMD_A = 2\r\n");                                  // only "1" engages
                Assert.False(Globals.proSimTCP_InterfaceDataType.ApIsEngaged);
            }
            finally
            {
                Globals.proSimTCP_InterfaceDataType = default(Globals.proSimTCP_InterfaceDataTag);
            }
        }

        [Fact]
        public void ResumeReEngagesOnlyTheModeEngagedAtTheSuspend()
        {
            using (new GlobalsKept())
            {
                Globals.AvionicsType = Globals.AvionicsTypeEnum.ProSim737;
                // A fresh queue holds only the commands this test causes.
                Globals.proSimWriteQueue = new ConcurrentQueue<string>();
                Globals.proSimTCP_InterfaceDataType.SpeedIsEngaged = true;
                SELDENO_ReadValues.SuspendAutoThrottle = true;      // the pilot moves the levers
                SELDENO_ReadValues.SuspendAutoThrottle = false;
                Globals.proSimTCP_InterfaceDataType.SpeedIsEngaged = false;     // then turns speed hold off
                SELDENO_ReadValues.SuspendAutoThrottle = true;
                SELDENO_ReadValues.SuspendAutoThrottle = false;
                // Each queued command ends in "\r\n". Joining with "|" and removing "\r\n|" and
                // the trailing line break gives four entries, two per suspend and resume cycle.
                Assert.Equal("S_MCP_SPEED = Pushed|S_MCP_SPEED = Off|S_MCP_SPEED = Pushed|S_MCP_SPEED = Off",
                    string.Join("|", Globals.proSimWriteQueue).Replace("\r\n|", "|").TrimEnd());
            }
        }

        [Fact]
        public void QueuedCommandsAreWrittenToTheStreamInOrder()
        {
            // Port 0 lets the system choose a free port, which is read back from LocalEndpoint
            // when connecting.
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, ((IPEndPoint)server.LocalEndpoint).Port);
                    using (TcpClient peer = server.AcceptTcpClient())
                    {
                        WorkDir.Call(typeof(SELDENO_ReadValues), "writeDataToProSimComInterface", "S_THROTTLE_TOGA = Pushed");
                        WorkDir.Call(typeof(SELDENO_ReadValues), "writeDataToProSimComInterface", "A_THROTTLE_LEFT = 12");
                        WorkDir.Call(typeof(SELDENO_ReadValues), "writeDataToProSimComInterface", "S_THROTTLE_TOGA = Off");
                        // The writer returns true after sending the queued lines and false when
                        // the queue is already empty.
                        Assert.True((bool)WorkDir.Call(typeof(FsInterface), "writeTCP_ValuesFromTqTo_proSim", client.GetStream()));
                        Assert.True(Globals.proSimWriteQueue.IsEmpty);
                        Assert.False((bool)WorkDir.Call(typeof(FsInterface), "writeTCP_ValuesFromTqTo_proSim", client.GetStream()));

                        string expected = "S_THROTTLE_TOGA = Pushed\r\nA_THROTTLE_LEFT = 12\r\nS_THROTTLE_TOGA = Off\r\n";
                        // The expected text is 26 + 22 + 23 = 71 characters, so Read returns once
                        // all three lines have arrived.
                        Assert.Equal(expected, Read(peer, expected.Length, 5000));
                    }
                }
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void LinkReconnectsWhenThePeerGoesAway()
        {
            // The link's address is fixed: the peer listens where ProSim737 does.
            TcpListener server = new TcpListener(IPAddress.Loopback, 8091);
            server.Start();
            try
            {
                // The link connects to the listener opened on 8091 and first sends its 19 "filter"
                // subscription lines.
                WorkDir.Call(typeof(FsInterface), "start_proSim737TCP_Listener");
                using (TcpClient first = Accept(server, 5000))
                {
                    string filters = Read(first, 0, 10000);
                    Assert.Equal(19, Regex.Matches(filters, "filter [A-Z0-9_]+\r\n").Count);
                }

                // Closed after the subscription: the link must notice and connect again.
                using (TcpClient second = Accept(server, 5000))
                {
                    WorkDir.Call(typeof(FsInterface), "stop_proSim737TCP_Listener");
                    // A length of int.MaxValue is never reached, so this returns only when the
                    // link closes its end after the stop.
                    Read(second, int.MaxValue, 10000);       // until the link closes its end
                }
            }
            finally
            {
                // Stopping again here leaves no link running if an assertion above failed.
                WorkDir.Call(typeof(FsInterface), "stop_proSim737TCP_Listener");
                server.Stop();
            }
        }

        static TcpClient Accept(TcpListener server, int timeoutMs)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Pending is polled every 20 ms, so a connection that never comes fails the test
            // instead of blocking AcceptTcpClient forever.
            while (!server.Pending())
            {
                Assert.True(watch.ElapsedMilliseconds < timeoutMs, "no connection");
                System.Threading.Thread.Sleep(20);
            }
            return server.AcceptTcpClient();
        }

        // Reads until length characters came (0: the 19 filter lines, int.MaxValue: the close).
        static string Read(TcpClient peer, int length, int timeoutMs)
        {
            StringBuilder text = new StringBuilder();
            byte[] buffer = new byte[4096];
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < timeoutMs)
            {
                // The poll waits 100000 µs, which is 100 ms, so the timeout is checked about ten
                // times a second even when nothing arrives.
                if (!peer.Client.Poll(100000, SelectMode.SelectRead))
                {
                    continue;
                }
                int count = peer.GetStream().Read(buffer, 0, buffer.Length);
                // Zero bytes means the peer closed the connection.
                if (count == 0)
                {
                    Assert.Equal(int.MaxValue, length);         // closed only where the close is awaited
                    return text.ToString();
                }
                text.Append(Encoding.ASCII.GetString(buffer, 0, count));
                // With length 0, the read ends at the last filter line. Otherwise it ends once at
                // least length characters have arrived.
                if (length == 0 ? text.ToString().Contains("filter I_FIRE_2\r\n") : text.Length >= length)
                {
                    return text.ToString();
                }
            }
            // The message carries whatever text did arrive.
            throw new TimeoutException("peer read timed out: " + text);
        }
    }
}
