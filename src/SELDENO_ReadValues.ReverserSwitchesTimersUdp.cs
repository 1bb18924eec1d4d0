/*
 * Turns throttle-quadrant switch events into simulator commands and drives the quadrant's own
 * outputs. Horn cutout and reverser switch handlers branch on AvionicsType, and for AvionicsType
 * None also on the UDP flag or AddOnType. They then write FSUIPC offsets, PMDG SimConnect events,
 * ProSim interface strings or the shared UDP datagram record. Reverser lock solenoids, the
 * flight-detend output and servo PWM channels go to the PoKeys device, always under
 * _pokeysReadWriteSyncLock and only while it reports Connected. Timer callbacks each do one
 * deferred action and then disable their own timer. The UDP half packs the 42-byte datagram sent
 * to the loopback port and runs a background receiver that checks and decodes datagrams from the
 * NG quadrant.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SharpDX;
using SharpDX.DirectInput;
using System.Net.Sockets;
using System.Net;
using static JalsaTor.Globals;
using static JalsaTor.File_io;
using static JalsaTor.Serial_io;
using static System.BitConverter;
using static System.DateTime;
using static PoKeysDevice_DLL.PoKeysDeviceData;
using static System.Convert;
using static System.Console;
using static PMDG_SDK.PMDGEvents;
using System.Timers;
using System.Threading.Tasks;
using System.Runtime.InteropServices;


namespace JalsaTor
{
    partial class SELDENO_ReadValues
    {
        /// <summary>
        /// Sends the horn cutout state to whichever avionics or add-on is configured. Only the UDP
        /// path and the SimAvionics and ProSim737 paths also send the release; the PMDG737 path
        /// sends on press only. Other avionics and add-on types do nothing.
        /// </summary>
        static void ThrottleQ_RaiseHornCutout(bool hornCutoutPushed)
        {
            // error and pending are only ref arguments for the FSUIPC calls; their values are
            // never checked afterwards.
            int error = 0;
            int pending = 0;


            switch (AvionicsType)
            {

                case AvionicsTypeEnum.None:
                    // With the UDP interface active, the state goes into the shared datagram
                    // record and a datagram is sent at once, rather than waiting for the next
                    // timer tick.
                    if (cyrirexUDP_InterfaceActive)
                    {
                        if (hornCutoutPushed)
                        {
                            // The flag is set under the write lock so a datagram being packed at
                            // the same time never reads a half-updated record.
                            lock (_cyrirexUDP_InterfaceWriteSyncLock)
                            {
                                udpDatagramToFlightdeck.HornCutoutCommand = true;
                            }
                            // Called outside the lock because the writer takes the same lock
                            // itself.
                            writeCYRIREX_TQ2FlightdeckUDP_Datagram();
                        }
                        else
                        {
                            // Blocks the calling thread for one second before clearing the flag.
                            // Even a very short press therefore stays set in the record for at
                            // least a second, so periodic sends can pick it up too.
                            System.Threading.Thread.Sleep(1000);
                            lock (_cyrirexUDP_InterfaceWriteSyncLock)
                            {
                                udpDatagramToFlightdeck.HornCutoutCommand = false;
                            }
                            writeCYRIREX_TQ2FlightdeckUDP_Datagram();
                        }
                    }
                    else
                    {
                        switch (AddOnType)
                        {
                            case AddOnTypeEnum.None:
                                break;

                            case AddOnTypeEnum.JetstreamProSim737:
                                break;

                            case AddOnTypeEnum.IFly:
                                break;

                            case AddOnTypeEnum.X_737:
                                break;

                            case AddOnTypeEnum.PMDG737:
                                // Nothing is sent while SimConnect is down, and a release is never
                                // sent on this path.
                                if (SimconnectConnected)
                                {
                                    lock (_simConnectReadWriteSyncLock)
                                    {
                                        if (hornCutoutPushed)
                                        {
                                            PMDG_I_O.SetSimData(EVT_CONTROL_STAND_HORN_CUTOUT_SWITCH, 0x20000000);
                                        }
                                    }
                                }
                                break;

                            default:
                                break;
                        }
                    }
                    break;

                case AvionicsTypeEnum.SimAvionics:
                    // The write and the Process call stay together under the FSUIPC lock so no
                    // other thread's writes are flushed in between. Process runs only when Write
                    // reports success.
                    lock (_fsuipcReadWriteSyncLock)
                    {
                        if (hornCutoutPushed)
                        {
                            // Press and release write two different values to the same offset.
                            if (Fsuipc.FSUIPC_Write(0x53FE, 0x0442, ref error, ref pending))
                            {
                                Fsuipc.FSUIPC_Process(ref pending);
                            }
                        }
                        else
                        {
                            if (Fsuipc.FSUIPC_Write(0x53FE, 0x0441, ref error, ref pending))
                            {
                                Fsuipc.FSUIPC_Process(ref pending);
                            }
                        }
                    }
                    break;

                case AvionicsTypeEnum.ProSim737:
                    if (hornCutoutPushed)
                    {
                        writeDataToProSimComInterface("S_THROTTLE_GEAR_WARNING_CUTOUT = Pushed");
                    }
                    else
                    {
                        writeDataToProSimComInterface("S_THROTTLE_GEAR_WARNING_CUTOUT = Off");
                    }
                    break;

                case AvionicsTypeEnum.ProjectMagenta:
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Switches one PoKeys output on or off to match releaseFlightDetend. The output index is
        /// taken from trimTimerIntervall as it stands.
        /// </summary>
        static void ThrottleQ_RaiseReleaseFlightDetend(bool releaseFlightDetend)
        {
            lock (_pokeysReadWriteSyncLock)
            {
                if (PokeysSELDENODevice.Connected())
                {
                    // Skipped quietly when the device is not connected; the state is not cached,
                    // so the next call tries again.
                    PokeysSELDENODevice.SetOutput(trimTimerIntervall, releaseFlightDetend);
                }
            }
        }

        /// <summary>
        /// Energises output 32 to release reverser stage 1. reverserStage1Released prevents
        /// rewriting the same state.
        /// </summary>
        static void ThrottleQ_ReleaseReverserLeverStage1()
        {
            // firstTimeAfterInit forces the first write after start-up whatever the cached flag
            // says, so the hardware and the flag start out agreeing.
            if (!reverserStage1Released || firstTimeAfterInit)
            {
                lock (_pokeysReadWriteSyncLock)
                {
                    if (PokeysSELDENODevice.Connected())
                    {
                        PokeysSELDENODevice.SetOutput(32, true);
                        // Both flags change only after a write to a connected device. A call made
                        // while disconnected leaves them unchanged, so a later call retries.
                        reverserStage1Released = true;
                        firstTimeAfterInit = false;
                    }
                }
            }
        }

        /// <summary>
        /// Energises output 33 to release reverser stage 2. There is no first-time override here,
        /// unlike stage 1.
        /// </summary>
        static void ThrottleQ_ReleaseReverserLeverStage2()
        {
            if (!reverserStage2Released)
            {
                lock (_pokeysReadWriteSyncLock)
                {
                    if (PokeysSELDENODevice.Connected())
                    {
                        PokeysSELDENODevice.SetOutput(33, true);
                        reverserStage2Released = true;
                    }
                }
                // The stage-2 activation timer is disabled whenever stage 2 was not yet marked
                // released, even when the device was disconnected and no output was written.
                ReverserActivateStage2Timer.Enabled = false;
            }
        }

        /// <summary>
        /// Mirror of the stage-1 release: clears output 32. It is skipped when already blocked,
        /// except for the first call after start-up.
        /// </summary>
        static void ThrottleQ_BlockReverserLeverStage1()
        {
            if (reverserStage1Released || firstTimeAfterInit)
            {
                lock (_pokeysReadWriteSyncLock)
                {
                    if (PokeysSELDENODevice.Connected())
                    {
                        PokeysSELDENODevice.SetOutput(32, false);
                        reverserStage1Released = false;
                        firstTimeAfterInit = false;
                    }
                }
            }
        }

        /// <summary>
        /// Clears output 33 only if stage 2 is marked released, and then clears the flag.
        /// </summary>
        static void ThrottleQ_BlockReverserLeverStage2()
        {
            if (reverserStage2Released)
            {
                lock (_pokeysReadWriteSyncLock)
                {
                    if (PokeysSELDENODevice.Connected())
                    {
                        PokeysSELDENODevice.SetOutput(33, false);
                        reverserStage2Released = false;
                    }
                }
            }
        }

        /// <summary>
        /// Records the left reverser switch state and passes it to the configured avionics.
        /// Engaging writes a fixed reverse value only while autothrottle is not active. Disengaging
        /// writes zero only while _syncIO is false. ProSim737 gets 15 or 0 without the autothrottle
        /// check.
        /// </summary>
        static void ThrottleQ_RaiseLeftReverserSwitch(bool leftReverserSwitchEngaged)
        {
            int error = 0;
            int pending = 0;

            bool autoThrottleActiveVariable = false;

            // Stored before any branching, so it tracks the switch even when no avionics path
            // runs.
            leftReverserSwitchActivated = leftReverserSwitchEngaged;

            switch (AvionicsType)
            {
                case AvionicsTypeEnum.None:
                    // With the UDP interface active nothing is sent from here.
                    if (!cyrirexUDP_InterfaceActive)
                    {
                        switch (AddOnType)
                        {
                            case AddOnTypeEnum.None:
                            case AddOnTypeEnum.JetstreamProSim737:
                            case AddOnTypeEnum.IFly:
                            case AddOnTypeEnum.X_737:
                            case AddOnTypeEnum.PMDG737:
                                if (leftReverserSwitchEngaged)
                                {
                                    lock (_processValuesReadWriteSyncLock)
                                    {
                                        // autoThrottleActive is copied under its own lock and the
                                        // lock is released before the FSUIPC lock is taken. The
                                        // two locks are therefore never held at the same time.
                                        autoThrottleActiveVariable = autoThrottleActive;
                                    }
                                    if (!autoThrottleActiveVariable)
                                    {
                                        lock (_fsuipcReadWriteSyncLock)
                                        {
                                            // For example, engaging with autothrottle off writes
                                            // the short -15 to 0x088C; with autothrottle on
                                            // nothing is written and the offset keeps its old
                                            // value.
                                            if (Fsuipc.FSUIPC_Write(0x088C, (short)-15, ref error, ref pending))
                                            {
                                                Fsuipc.FSUIPC_Process(ref pending);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // While _syncIO is true the release writes nothing, so the
                                    // offset keeps the last value written.
                                    if (!_syncIO)
                                    {
                                        lock (_fsuipcReadWriteSyncLock)
                                        {
                                            if (Fsuipc.FSUIPC_Write(0x088C, (short)0, ref error, ref pending))
                                            {
                                                Fsuipc.FSUIPC_Process(ref pending);
                                            }
                                        }
                                    }
                                }
                                break;

                            default:
                                break;
                        }
                    }
                    break;

                case AvionicsTypeEnum.ProjectMagenta:
                    if (leftReverserSwitchEngaged)
                    {
                        lock (_processValuesReadWriteSyncLock)
                        {
                            autoThrottleActiveVariable = autoThrottleActive;
                        }
                        if (!autoThrottleActiveVariable)
                        {
                            lock (_fsuipcReadWriteSyncLock)
                            {
                                if (Fsuipc.FSUIPC_Write(0x088C, (short)-15, ref error, ref pending))
                                {
                                    Fsuipc.FSUIPC_Process(ref pending);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (!_syncIO)
                        {
                            lock (_fsuipcReadWriteSyncLock)
                            {
                                if (Fsuipc.FSUIPC_Write(0x088C, (short)0, ref error, ref pending))
                                {
                                    Fsuipc.FSUIPC_Process(ref pending);
                                }
                            }
                        }
                    }
                    break;

                case AvionicsTypeEnum.SimAvionics:
                    if (leftReverserSwitchEngaged)
                    {
                        lock (_processValuesReadWriteSyncLock)
                        {
                            autoThrottleActiveVariable = autoThrottleActive;
                        }
                        if (!autoThrottleActiveVariable)
                        {
                            lock (_fsuipcReadWriteSyncLock)
                            {
                                // SimAvionics uses its own offset and the value -32 instead of
                                // -15.
                                if (Fsuipc.FSUIPC_Write(0x52DA, (short)-32, ref error, ref pending))
                                {
                                    Fsuipc.FSUIPC_Process(ref pending);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (!_syncIO)
                        {
                            lock (_fsuipcReadWriteSyncLock)
                            {
                                if (Fsuipc.FSUIPC_Write(0x52DA, (short)0, ref error, ref pending))
                                {
                                    Fsuipc.FSUIPC_Process(ref pending);
                                }
                            }
                        }
                    }
                    break;

                case AvionicsTypeEnum.ProSim737:
                    if (leftReverserSwitchEngaged)
                    {
                        // ProSim gets the positive 15, with no autothrottle check.
                        writeDataToProSimComInterface("A_THROTTLE_REVERSE_LEFT = 15");
                    }
                    else
                    {
                        if (!_syncIO)
                        {
                            writeDataToProSimComInterface("A_THROTTLE_REVERSE_LEFT = 0");
                        }
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Right-hand twin of the left reverser handler. It uses offset 0x0924 in place of 0x088C
        /// and 0x52DC in place of 0x52DA, with the same autothrottle and _syncIO rules.
        /// </summary>
        static void ThrottleQ_RaiseRightReverserSwitch(bool rightReverserSwitchEngaged)
        {
            int error = 0;
            int pending = 0;

            bool autoThrottleActiveVariable = false;

            // Stored before the switch, as on the left side.
            rightReverserSwitchActivated = rightReverserSwitchEngaged;

            switch (AvionicsType)
            {
                case AvionicsTypeEnum.None:
                    if (!cyrirexUDP_InterfaceActive)
                    {
                        switch (AddOnType)
                        {
                            case AddOnTypeEnum.None:
                            case AddOnTypeEnum.JetstreamProSim737:
                            case AddOnTypeEnum.IFly:
                            case AddOnTypeEnum.X_737:
                            case AddOnTypeEnum.PMDG737:
                                if (rightReverserSwitchEngaged)
                                {
                                    lock (_processValuesReadWriteSyncLock)
                                    {
                                        autoThrottleActiveVariable = autoThrottleActive;
                                    }
                                    if (!autoThrottleActiveVariable)
                                    {
                                        lock (_fsuipcReadWriteSyncLock)
                                        {
                                            if (Fsuipc.FSUIPC_Write(0x0924, (short)-15, ref error, ref pending))
                                            {
                                                Fsuipc.FSUIPC_Process(ref pending);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (!_syncIO)
                                    {
                                        lock (_fsuipcReadWriteSyncLock)
                                        {
                                            if (Fsuipc.FSUIPC_Write(0x0924, (short)0, ref error, ref pending))
                                            {
                                                Fsuipc.FSUIPC_Process(ref pending);
                                            }
                                        }
                                    }
                                }
                                break;

                            default:
                                break;
                        }
                    }
                    break;

                case AvionicsTypeEnum.SimAvionics:
                    if (rightReverserSwitchEngaged)
                    {
                        lock (_processValuesReadWriteSyncLock)
                        {
                            autoThrottleActiveVariable = autoThrottleActive;
                        }
                        if (!autoThrottleActiveVariable)
                        {
                            lock (_fsuipcReadWriteSyncLock)
                            {
                                // Same -32 value as the left SimAvionics path, on the right-hand
                                // offset.
                                if (Fsuipc.FSUIPC_Write(0x52DC, (short)-32, ref error, ref pending))
                                {
                                    Fsuipc.FSUIPC_Process(ref pending);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (!_syncIO)
                        {
                            lock (_fsuipcReadWriteSyncLock)
                            {
                                if (Fsuipc.FSUIPC_Write(0x52DC, (short)0, ref error, ref pending))
                                {
                                    Fsuipc.FSUIPC_Process(ref pending);
                                }
                            }
                        }
                    }
                    break;

                case AvionicsTypeEnum.ProjectMagenta:
                    if (rightReverserSwitchEngaged)
                    {
                        lock (_processValuesReadWriteSyncLock)
                        {
                            autoThrottleActiveVariable = autoThrottleActive;
                        }
                        if (!autoThrottleActiveVariable)
                        {
                            lock (_fsuipcReadWriteSyncLock)
                            {
                                if (Fsuipc.FSUIPC_Write(0x0924, (short)-15, ref error, ref pending))
                                {
                                    Fsuipc.FSUIPC_Process(ref pending);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (!_syncIO)
                        {
                            lock (_fsuipcReadWriteSyncLock)
                            {
                                if (Fsuipc.FSUIPC_Write(0x0924, (short)0, ref error, ref pending))
                                {
                                    Fsuipc.FSUIPC_Process(ref pending);
                                }
                            }
                        }
                    }
                    break;

                case AvionicsTypeEnum.ProSim737:
                    if (rightReverserSwitchEngaged)
                    {
                        writeDataToProSimComInterface("A_THROTTLE_REVERSE_RIGHT = 15");
                    }
                    else
                    {
                        if (!_syncIO)
                        {
                            writeDataToProSimComInterface("A_THROTTLE_REVERSE_RIGHT = 0");
                        }
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Timer callback that stops the parking brake servo: it zeroes PWM channel 0 and sends the
        /// whole motorSpeeds array, so channel 1 is resent at its current value.
        /// </summary>
        private static void ParkingBrakeServoOff(object sender, ElapsedEventArgs e)
        {
            motorSpeeds[0] = 0;

            lock (_pokeysReadWriteSyncLock)
            {
                if (PokeysSELDENODevice.Connected())
                {
                    PokeysSELDENODevice.SetPWMOutputsFast(ref motorSpeeds);
                }
            }
            // Disabled after one run, which makes the timer a one-shot timeout; it must be enabled
            // again to fire again.
            ParkBrakeServoTimeoutTimer.Enabled = false;
        }

        /// <summary>
        /// Each tick flips parkingBrakeBlinkToggle and sets the light to the new value, so two
        /// ticks make one on/off blink cycle.
        /// </summary>
        private void ParkingBrakeBlinkTick()
        {
            if (parkingBrakeBlinkToggle)
            {
                parkingBrakeBlinkToggle = false;
                ThrottleQ_RaiseParkingBrakeLight(false);
            }
            else
            {
                parkingBrakeBlinkToggle = true;
                ThrottleQ_RaiseParkingBrakeLight(true);
            }
        }

        /// <summary>
        /// Same as the parking brake timeout but for PWM channel 1, then the trim timer disables
        /// itself.
        /// </summary>
        private static void TrimServoOff(object sender, ElapsedEventArgs e)
        {
            motorSpeeds[1] = 0;

            lock (_pokeysReadWriteSyncLock)
            {
                if (PokeysSELDENODevice.Connected())
                {
                    PokeysSELDENODevice.SetPWMOutputsFast(ref motorSpeeds);
                }
            }
            TrimServoTimeoutTimer.Enabled = false;
        }


        /// <summary>
        /// Deferred update: on the timer tick it raises an analog-change event carrying throttle
        /// lever 1's current raw position, then disables the timer. The value sent is read when the
        /// timer fires, not when it was started.
        /// </summary>
        private void UpdateThrottle1Value(object sender, ElapsedEventArgs e)
        {
            TQAnalogEventArgs updateNr1ThrottleLever = new TQAnalogEventArgs();
            updateNr1ThrottleLever.ValueNumber = AnalogValueEnum.ThrottleLever1Value;
            updateNr1ThrottleLever.AnalogValue = Throttle1Lever.RawLeverPosition;
            OnAnalogValueChanged(updateNr1ThrottleLever);
            Throttle1UpdateTimer.Enabled = false;
        }

        /// <summary>
        /// Same as UpdateThrottle1Value for lever 2 and its own timer.
        /// </summary>
        private void UpdateThrottle2Value(object sender, ElapsedEventArgs e)
        {
            TQAnalogEventArgs updateNr2ThrottleLever = new TQAnalogEventArgs();
            updateNr2ThrottleLever.ValueNumber = AnalogValueEnum.ThrottleLever2Value;
            updateNr2ThrottleLever.AnalogValue = Throttle2Lever.RawLeverPosition;
            OnAnalogValueChanged(updateNr2ThrottleLever);
            Throttle2UpdateTimer.Enabled = false;
        }

        /// <summary>
        /// Acts only when the offset is 0x9016 and additionalInfo is true; in every other case it
        /// just disables OffsetResetTimer.
        /// </summary>
        private static void ResetOffsetValue(object sender, ElapsedEventArgs e, int offsetToReset, bool additionalInfo)
        {
            // The single & evaluates both operands; with two bools the result matches &&.
            if ((offsetToReset == 0x9016) & additionalInfo)
            {
                // Pushed followed directly by Off gives a momentary press of the MCP speed
                // control.
                writeDataToProSimComInterface("S_MCP_SPEED = Pushed");
                writeDataToProSimComInterface("S_MCP_SPEED = Off");
            }
            OffsetResetTimer.Enabled = false;
        }

        /// <summary>
        /// One-shot timer callback that sends the trim wheel event once while SimConnect is
        /// connected, then disables its own timer.
        /// </summary>
        private void UpdatePMDG_TrimIndicator(object sender, ElapsedEventArgs e)
        {
            if (SimconnectConnected)
            {
                lock (_simConnectReadWriteSyncLock)
                {
                    PMDG_I_O.SetSimData(EVT_CONTROL_STAND_TRIM_WHEEL, 0x20000000);
                }
            }
            PMDG_TrimIndicatorUpdateTimer.Enabled = false;
        }

        /// <summary>
        /// Periodic send of the current datagram record, so the receiver gets the state even when
        /// no switch changes.
        /// </summary>
        public void udpAMST_SendTimerTick()
        {
            writeCYRIREX_TQ2FlightdeckUDP_Datagram();
        }


        /// <summary>
        /// Packs udpDatagramToFlightdeck into a fixed 42-byte buffer and sends it to the connected
        /// AMST endpoint. Multi-byte fields use BitConverter, so they come out in host byte order.
        /// Each bool takes one byte, 1 or 0.
        /// </summary>
        private static void writeCYRIREX_TQ2FlightdeckUDP_Datagram()
        {
            // The buffer is allocated per call and filled under the lock, so the send itself runs
            // without holding the lock.
            byte[] tqUDP_Datagram = new byte[42];

            lock (_cyrirexUDP_InterfaceWriteSyncLock)
            {
                udpDatagramToFlightdeck.LengthOfMessage = 42;
                // Bytes 0-1 hold the length. The next field starts at byte 2, so the length
                // field's type must stay two bytes wide or the layout shifts.
                Array.Copy(BitConverter.GetBytes(udpDatagramToFlightdeck.LengthOfMessage), 0, tqUDP_Datagram, 0, Marshal.SizeOf(udpDatagramToFlightdeck.LengthOfMessage));

                udpDatagramToFlightdeck.TypeOfMessage = ToByte(AmstDatagramEnum.AmstEvent);
                // Type at byte 2 and stream id at byte 3, one byte each; MsgTypeId follows at 4
                // and takes bytes 4-5.
                Array.Copy(BitConverter.GetBytes(udpDatagramToFlightdeck.TypeOfMessage), 0, tqUDP_Datagram, 2, Marshal.SizeOf(udpDatagramToFlightdeck.TypeOfMessage));

                udpDatagramToFlightdeck.DataStreamId = 1;
                Array.Copy(BitConverter.GetBytes(udpDatagramToFlightdeck.DataStreamId), 0, tqUDP_Datagram, 3, Marshal.SizeOf(udpDatagramToFlightdeck.DataStreamId));

                udpDatagramToFlightdeck.MsgTypeId = 1;
                Array.Copy(BitConverter.GetBytes(udpDatagramToFlightdeck.MsgTypeId), 0, tqUDP_Datagram, 4, Marshal.SizeOf(udpDatagramToFlightdeck.MsgTypeId));

                // Post-increment under the lock gives every packed datagram its own transaction
                // number, bytes 6-9.
                udpDatagramToFlightdeck.TransactionNum = transactionNumber++;
                Array.Copy(BitConverter.GetBytes(udpDatagramToFlightdeck.TransactionNum), 0, tqUDP_Datagram, 6, Marshal.SizeOf(udpDatagramToFlightdeck.TransactionNum));

                // Milliseconds since 1 Jan 0001 in local time, for example 10,000,000 ticks become
                // 1,000 ms. Bytes 10-17 are taken, matching the 8-byte size passed.
                udpDatagramToFlightdeck.TimeStamp = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
                Array.Copy(BitConverter.GetBytes(udpDatagramToFlightdeck.TimeStamp), 0, tqUDP_Datagram, 10, Marshal.SizeOf<double>(udpDatagramToFlightdeck.TimeStamp));

                // Bytes 18-23 are six one-byte command flags in a fixed order; the copy length is
                // pinned to 1.
                Array.Copy(BitConverter.GetBytes(udpDatagramToFlightdeck.AutopilotDisconnectCommand), 0, tqUDP_Datagram, 18, 1);

                Array.Copy(BitConverter.GetBytes(udpDatagramToFlightdeck.AutothrottleDisconnectCommand), 0, tqUDP_Datagram, 19, 1);

                Array.Copy(BitConverter.GetBytes(udpDatagramToFlightdeck.ParkingBrakeCommand), 0, tqUDP_Datagram, 20, 1);

                Array.Copy(BitConverter.GetBytes(udpDatagramToFlightdeck.FuelCutoffLever1Command), 0, tqUDP_Datagram, 21, 1);

                Array.Copy(BitConverter.GetBytes(udpDatagramToFlightdeck.FuelCutoffLever2Command), 0, tqUDP_Datagram, 22, 1);

                Array.Copy(BitConverter.GetBytes(udpDatagramToFlightdeck.TOGA_Command), 0, tqUDP_Datagram, 23, 1);

                // Bytes 24-35 hold six unsigned 16-bit lever values in a row, two bytes each.
                Array.Copy(BitConverter.GetBytes(udpDatagramToFlightdeck.FlapsLeverCommand), 0, tqUDP_Datagram, 24, Marshal.SizeOf<UInt16>(udpDatagramToFlightdeck.FlapsLeverCommand));

                Array.Copy(BitConverter.GetBytes(udpDatagramToFlightdeck.ThrottleLever1Position), 0, tqUDP_Datagram, 26, Marshal.SizeOf<UInt16>(udpDatagramToFlightdeck.ThrottleLever1Position));

                Array.Copy(BitConverter.GetBytes(udpDatagramToFlightdeck.ReverserLever1Position), 0, tqUDP_Datagram, 28, Marshal.SizeOf<UInt16>(udpDatagramToFlightdeck.ReverserLever1Position));

                Array.Copy(BitConverter.GetBytes(udpDatagramToFlightdeck.ThrottleLever2Position), 0, tqUDP_Datagram, 30, Marshal.SizeOf<UInt16>(udpDatagramToFlightdeck.ThrottleLever2Position));

                Array.Copy(BitConverter.GetBytes(udpDatagramToFlightdeck.ReverserLever2Position), 0, tqUDP_Datagram, 32, Marshal.SizeOf<UInt16>(udpDatagramToFlightdeck.ReverserLever2Position));

                Array.Copy(BitConverter.GetBytes(udpDatagramToFlightdeck.SpoilerLeverPosition), 0, tqUDP_Datagram, 34, Marshal.SizeOf<UInt16>(udpDatagramToFlightdeck.SpoilerLeverPosition));

                // The trim indicator is signed 16-bit at bytes 36-37.
                Array.Copy(BitConverter.GetBytes(udpDatagramToFlightdeck.StabilizerTrimIndicatorPosition), 0, tqUDP_Datagram, 36, Marshal.SizeOf<Int16>(udpDatagramToFlightdeck.StabilizerTrimIndicatorPosition));

                // Bytes 38-41 are the last four one-byte flags; the last one ends exactly at the
                // 42-byte length.
                Array.Copy(BitConverter.GetBytes(udpDatagramToFlightdeck.HornCutoutCommand), 0, tqUDP_Datagram, 38, 1);

                Array.Copy(BitConverter.GetBytes(udpDatagramToFlightdeck.StabTrimMainElecCmd), 0, tqUDP_Datagram, 39, 1);

                Array.Copy(BitConverter.GetBytes(udpDatagramToFlightdeck.StabTrimAutopilotCmd), 0, tqUDP_Datagram, 40, 1);

                Array.Copy(BitConverter.GetBytes(udpDatagramToFlightdeck.ThrottleOverrideCmd), 0, tqUDP_Datagram, 41, 1);
            }
            try
            {
                // Send uses the default remote set by Connect in initTheAMST_IP_Interface, so that
                // method must have succeeded first.
                udpAMST_Sender.Send(tqUDP_Datagram, tqUDP_Datagram.Length);
            }
            catch (Exception ex)
            {
                // A failed send is only logged to the console; the datagram is dropped and the
                // transaction number has already moved on.
                Console.WriteLine("UDP sending Exception: " + ex + DateTime.Now.ToString(" => HH:mm:ss:fff tt"));
            }
        }

        /// <summary>
        /// Creates the sender for the NG quadrant and fixes its default remote endpoint. It returns
        /// false on any exception.
        /// </summary>
        private static bool initTheTQ_IP_Interface()
        {
            try
            {
                // The endpoint is a subnet broadcast address on the talker port (the setting
                // TQNG_TALKER_ADDRESS replaces it); the client is bound to that same port locally,
                // so a second instance on this machine fails here and false is returned.
                var tqNG_NetworkEndpoint = new IPEndPoint(IPAddress.Parse(Environment.GetEnvironmentVariable("TQNG_TALKER_ADDRESS") ?? "192.168.0.255"), tqNG_TalkerPort);
                udpTqNgSender = new UdpClient(tqNG_TalkerPort);
                IPAddress multicast = IPAddress.Parse(multicastIp);
                udpTqNgSender.Connect(tqNG_NetworkEndpoint);
            }
            catch (Exception ex)
            {
                Console.WriteLine(DateTime.Now.ToString(" => HH:mm:ss:fff tt ") + "Init multicast Exception: " + ex);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Creates the AMST client and connects it to the loopback address on amstTalkerPort. For
        /// UDP, Connect only fixes the default remote and sends nothing. Returns false if either
        /// step throws.
        /// </summary>
        private static bool initTheAMST_IP_Interface()
        {
            try
            {
                udpAMST_Sender = new UdpClient();
                udpAMST_Sender.Connect(IPAddress.Loopback, amstTalkerPort);
            }
            catch (Exception ex)
            {
                Console.WriteLine(DateTime.Now.ToString("HH:mm:ss:fff tt") + ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Starts a background task that receives datagrams from the NG quadrant on tqNG_ListenPort
        /// and updates the shared receive record. The method returns at once.
        /// </summary>
        private static void TQ_NG_UDP_Listener()
        {
            IPEndPoint endPoint = new IPEndPoint(IPAddress.Any, tqNG_ListenPort);
            Task.Run(async () =>
            {
                // The using block closes the client when the loop ends. The loop tests
                // doReceiveNG_UDP_Datagrams only between receives, so clearing it takes effect
                // after the next datagram arrives.
                using (var udpClient = new UdpClient(endPoint))
                {
                    IPAddress multicast = IPAddress.Parse(multicastIp);
                    udpClient.JoinMulticastGroup(multicast);
                    File_io.WriteToLogFile("Starting PRIRATOR TQ NG interface");
                    while (doReceiveNG_UDP_Datagrams)
                    {
                        var receivedResults = await udpClient.ReceiveAsync();
                        // Minimum size is a 2-byte head marker, header, payload and a 2-byte foot
                        // marker. Shorter datagrams are dropped before any field is read.
                        if (receivedResults.Buffer.Length < (2 + Marshal.SizeOf(udpRxDatagramFromTQ.udpRxHeader) + Marshal.SizeOf(udpRxDatagramFromTQ.udpRxPayload) + 2))
                        {
                            continue;
                        }
                        // The length field sits at byte 2 and is stored before the markers are
                        // checked. The buffer must match it exactly, so a datagram with trailing
                        // bytes is ignored.
                        udpRxDatagramFromTQ.udpRxHeader.udpRxLengthOfMessage = ToUInt16(receivedResults.Buffer, 2);
                        if (receivedResults.Buffer.Length == udpRxDatagramFromTQ.udpRxHeader.udpRxLengthOfMessage)
                        {
                            udpRxDatagramFromTQ.udpRxChecksumDataHead = ToUInt16(receivedResults.Buffer, 0);
                            // The foot marker is read right after the payload, at 2 + header size
                            // + payload size.
                            udpRxDatagramFromTQ.udpRxChecksumDataFoot = ToUInt16(receivedResults.Buffer, (2 + Marshal.SizeOf(udpRxDatagramFromTQ.udpRxHeader) + Marshal.SizeOf(udpRxDatagramFromTQ.udpRxPayload)));

                            // Only datagrams with 0xDCBA at the head and 0xABCD at the foot are
                            // decoded any further.
                            if ((udpRxDatagramFromTQ.udpRxChecksumDataHead == 0xDCBA) && (udpRxDatagramFromTQ.udpRxChecksumDataFoot == 0xABCD))
                            {
                                // Device, action and serial number are single bytes at 4, 5 and 6,
                                // cast straight to their enum types.
                                udpRxDatagramFromTQ.udpRxHeader.udpRxDeviceInfo = (deviceEnumType)receivedResults.Buffer[4];
                                udpRxDatagramFromTQ.udpRxHeader.udpRxDatagramActionCommand = (udpRxDatagramEnumType)receivedResults.Buffer[5];
                                udpRxDatagramFromTQ.udpRxHeader.udpRxTqSerialNumber = receivedResults.Buffer[6];

                                if (udpRxDatagramFromTQ.udpRxHeader.udpRxDeviceInfo == deviceEnumType.ThrottleQuadrant)
                                {
                                    switch (udpRxDatagramFromTQ.udpRxHeader.udpRxDatagramActionCommand)
                                    {
                                        case udpRxDatagramEnumType.udpRxSignOfLife:
                                            // Each sign of life marks the interface active and
                                            // resets the counter to 60.
                                            tqNG_TxUDP_InterfaceActiveCounter = 60;
                                            tqNG_UDP_InterfaceActive = true;
                                            break;

                                        case udpRxDatagramEnumType.udpRxDataWrite:
                                            // Both lever positions are written under the read lock
                                            // so readers always see a matching pair. They are the
                                            // first two 16-bit values after the header.
                                            lock (_tqNG_UDP_InterfaceReadSyncLock)
                                            {
                                                udpRxDatagramFromTQ.udpRxPayload.udpRxThrottleLever1Position = ToUInt16(receivedResults.Buffer, (2 + Marshal.SizeOf(udpRxDatagramFromTQ.udpRxHeader)));
                                                udpRxDatagramFromTQ.udpRxPayload.udpRxThrottleLever2Position = ToUInt16(receivedResults.Buffer, (2 + Marshal.SizeOf(udpRxDatagramFromTQ.udpRxHeader) + 2));
                                            }
                                            break;

                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                    }
                    File_io.WriteToLogFile("Stopping PRIRATOR TQ NG interface");
                }
            });
        }


        /// <summary>
        /// Timer entry point that sends the outgoing NG datagram.
        /// </summary>
        public static void udpTqNgSendTimerTick()
        {
            writeNG_TQ_UDP_Datagram();
        }
    }
}
