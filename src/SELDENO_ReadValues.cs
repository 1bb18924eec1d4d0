/*
 * Drives a networked PoKeys board in a throttle quadrant: it finds the board by Ethernet
 * discovery, matches its serial against configured serials, connects, and programs the failsafe,
 * PWM and analog pins before two background workers poll values and calibrate levers. The
 * constructor wires one-shot and periodic timers to motor, servo and UDP send handlers and seeds
 * the sample averagers, so it must run before RequestStart. Globals.motorSpeeds, the connection
 * flag and the autothrottle suspension state are static and shared with the rest of the partial
 * class. Board calls are serialized by Globals._pokeysReadWriteSyncLock and process values by
 * Globals._processValuesReadWriteSyncLock.
 */
using Microsoft.Win32;
using PoKeysDevice_DLL;
using System;
using System.ComponentModel;
using System.Net.Sockets;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using System.Xml.Serialization;
using Timer = System.Timers.Timer;
using System.Media;

namespace JalsaTor
{
    partial class SELDENO_ReadValues
    {
        #region Local Attributes

        /// <summary>
        /// Worker whose DoWork runs PollSELDENOValues; RequestStop asks it to cancel, and
        /// RequestStart starts it.
        /// </summary>
        static System.ComponentModel.BackgroundWorker SELDENOValueReaderWriter;
        /// <summary>
        /// Public worker that runs CalibrateLevers; RequestStart starts it 250 ms after the polling
        /// worker.
        /// </summary>
        public static System.ComponentModel.BackgroundWorker SELDENOCalibrator;
        /// <summary>
        /// Addresses from the last discovery, indexed in step with the discovery arrays
        /// EthDeviceSerial and EthDeviceUserID.
        /// </summary>
        static string[] pokeysIpAddresses = null;
        /// <summary>
        /// Also used by ConfigurePokeysPins as the board failsafe timeout value.
        /// </summary>
        const int trimTimerIntervall = 30;
        static UdpClient udpAMST_Sender = null;
        static UdpClient udpTqNgSender = null;
        /// <summary>
        /// Trim wheel sound, loaded once in the constructor; it stays null if creating the player
        /// throws.
        /// </summary>
        static SoundPlayer trimSound;

        #endregion Local Attributes

        #region flip-flops
        /// <summary>
        /// Two-state latch value; ThrottleQ_ATEngagementFlipFlop uses it for the autothrottle
        /// engagement state.
        /// </summary>
        public enum FlipFlopEnum
        {
            Reset, Set
        };
        #endregion flip-flops
        #region public methods

        /// <summary>
        /// Static fields are reassigned here, so each new instance rebuilds the shared workers and
        /// rewires the shared timers.
        /// </summary>
        public SELDENO_ReadValues()
        {

            SELDENOValueReaderWriter = new System.ComponentModel.BackgroundWorker();
            SELDENOValueReaderWriter.WorkerReportsProgress = true;
            SELDENOValueReaderWriter.WorkerSupportsCancellation = true;
            // DoWork handlers run on a thread-pool thread, so PollSELDENOValues and
            // CalibrateLevers must take the sync locks before touching shared state.
            SELDENOValueReaderWriter.DoWork += new DoWorkEventHandler(PollSELDENOValues);

            SELDENOCalibrator = new System.ComponentModel.BackgroundWorker();
            SELDENOCalibrator.WorkerReportsProgress = true;
            SELDENOCalibrator.WorkerSupportsCancellation = true;
            SELDENOCalibrator.DoWork += new DoWorkEventHandler(CalibrateLevers);

            // These stopwatches start now, so elapsed times measured elsewhere count from
            // construction.
            TrimStopwatch.Start();
            TimeAfterLandingStopwatch.Start();
            ParkingBrakeStopwatch.Start();
            // With AutoReset false, each timer fires once per Enabled = true, after its Interval,
            // and then disables itself; System.Timers.Timer raises Elapsed on a pool thread.
            SpoilerRetractTimer.Elapsed += new ElapsedEventHandler((sender, e) => SpoilerMotorOff());
            SpoilerRetractTimer.Interval = 500; //msec
            SpoilerRetractTimer.Enabled = false;
            SpoilerRetractTimer.AutoReset = false;

            AutopilotDisconnectTimer.Elapsed += new ElapsedEventHandler((sender, e) => AutopilotDisconnectOff());
            AutopilotDisconnectTimer.Interval = 100; //msec
            AutopilotDisconnectTimer.Enabled = false;
            AutopilotDisconnectTimer.AutoReset = false;

            // One-shot: 500 ms after SetupPWMPins enables it, ParkingBrakeServoOff runs.
            ParkBrakeServoTimeoutTimer.Elapsed += new ElapsedEventHandler((sender, e) => ParkingBrakeServoOff(sender, e));
            ParkBrakeServoTimeoutTimer.Interval = 500; //msec
            ParkBrakeServoTimeoutTimer.Enabled = false;
            ParkBrakeServoTimeoutTimer.AutoReset = false;

            TrimServoTimeoutTimer.Elapsed += new ElapsedEventHandler((sender, e) => TrimServoOff(sender, e));
            TrimServoTimeoutTimer.Interval = 1000; //msec
            TrimServoTimeoutTimer.Enabled = false;
            TrimServoTimeoutTimer.AutoReset = false;

            // One-shot delayed value update for lever 1; it fires 500 ms after being enabled.
            Throttle1UpdateTimer.Elapsed += new ElapsedEventHandler((sender, e) => UpdateThrottle1Value(sender, e));
            Throttle1UpdateTimer.Interval = 500; //msec
            Throttle1UpdateTimer.Enabled = false;
            Throttle1UpdateTimer.AutoReset = false;

            // This is a timer that is used only if force feedback is NOT active
            Throttle2UpdateTimer.Elapsed += new ElapsedEventHandler((sender, e) => UpdateThrottle2Value(sender, e));
            Throttle2UpdateTimer.Interval = 500; //msec
            Throttle2UpdateTimer.Enabled = false;
            Throttle2UpdateTimer.AutoReset = false;

            //Used ONLY for Boeing trim wheels due to bugs in the PMDG 737 software
            PMDG_TrimIndicatorUpdateTimer.Elapsed += new ElapsedEventHandler((sender, e) => UpdatePMDG_TrimIndicator(sender, e));
            PMDG_TrimIndicatorUpdateTimer.Interval = 250; //msec
            PMDG_TrimIndicatorUpdateTimer.Enabled = false;
            PMDG_TrimIndicatorUpdateTimer.AutoReset = false;

            // This timer, the TQ NG send timer and ParkingBrakeBlinkTimer are the only periodic ones
            // (AutoReset = true). They keep firing until Enabled is set false.
            UDP_AMSTInterfaceSendTimer.Elapsed += new ElapsedEventHandler((sender, e) => udpAMST_SendTimerTick());
            UDP_AMSTInterfaceSendTimer.Interval = 500; //msec
            UDP_AMSTInterfaceSendTimer.Enabled = false;
            UDP_AMSTInterfaceSendTimer.AutoReset = true;

            // Motor commands to the TQ NG unit, as often as the poll loop runs, while its link is active.
            UDP_TQNGInterfaceSendTimer.Elapsed += new ElapsedEventHandler((sender, e) => udpTqNgSendTimerTick());
            UDP_TQNGInterfaceSendTimer.Interval = 40; //msec
            UDP_TQNGInterfaceSendTimer.Enabled = false;
            UDP_TQNGInterfaceSendTimer.AutoReset = true;

            //Used ALWAYS to reacquire throttle offset due to bugs in PMDG 737
            OffsetResetTimer.Elapsed += new ElapsedEventHandler((sender, e) => ResetOffsetValue(sender, e, 36886, true));
            OffsetResetTimer.Interval = 1000; //msec
            OffsetResetTimer.Enabled = false;
            OffsetResetTimer.AutoReset = false;

            // Periodic: ParkingBrakeBlinkTick runs once a second until Enabled is set false.
            ParkingBrakeBlinkTimer.Elapsed += new ElapsedEventHandler((sender, e) => ParkingBrakeBlinkTick());
            ParkingBrakeBlinkTimer.Interval = 1000; //msec
            ParkingBrakeBlinkTimer.Enabled = false;
            ParkingBrakeBlinkTimer.AutoReset = true;

            // One-shot 1.5 s delay between enabling it and releasing reverser stage 2.
            ReverserActivateStage2Timer.Elapsed += new ElapsedEventHandler((sender, e) => ThrottleQ_ReleaseReverserLeverStage2());
            ReverserActivateStage2Timer.Interval = 1500; //msec
            ReverserActivateStage2Timer.Enabled = false;
            ReverserActivateStage2Timer.AutoReset = false;
            //Start the sampling process to get the average value
            
            Throttle1LeverResistorValues.ClearSamples();
            // Each averager is cleared and then filled with a start value, so averages begin there
            // before any real samples arrive. Throttles, reversers and flaps start at 0; stab trim
            // and spoiler start at 2048.
            Throttle1LeverResistorValues.InitializeSamples(0);
            Throttle1LeverTargetValues.ClearSamples();
            Throttle1LeverTargetValues.InitializeSamples(0);
            Throttle2LeverResistorValues.ClearSamples();
            Throttle2LeverResistorValues.InitializeSamples(0);
            Throttle2LeverTargetValues.ClearSamples();
            Throttle2LeverTargetValues.InitializeSamples(0);
            Reverser1LeverResistorValues.ClearSamples();
            Reverser1LeverResistorValues.InitializeSamples(0);
            Reverser2LeverResistorValues.ClearSamples();
            Reverser2LeverResistorValues.InitializeSamples(0);
            StabTrimResistorValues.ClearSamples();
            StabTrimResistorValues.InitializeSamples(2048);
            StabTrimTargetValues.ClearSamples();
            StabTrimTargetValues.InitializeSamples(2048);
            SpoilerLeverResistorValues.ClearSamples();
            SpoilerLeverResistorValues.InitializeSamples(2048);
            FlapsLeverResistorValues.ClearSamples();
            FlapsLeverResistorValues.InitializeSamples(0);

            // Both UDP interfaces are initialized before the sound load, so a sound failure cannot
            // keep them from being set up.
            initTheAMST_IP_Interface();
            initTheTQ_IP_Interface();
            try
            {
                // The relative path resolves against the process working directory. A failure only
                // shows a message box, and construction still completes.
                trimSound = new SoundPlayer(@".\737_Trim.wav");
                trimSound.Load();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error loading sound");
            }
        }
                 
        /// <summary>
        /// Finalizer: it runs on the finalizer thread at a time the runtime chooses. Stopping the
        /// static TrimStopwatch affects every user of that shared stopwatch.
        /// </summary>
        ~SELDENO_ReadValues()
        {
            try
            {
                // Any exception here is swallowed, including the one raised when trimSound was
                // never created.
                if (trimSound.IsLoadCompleted)
                {
                    trimSound.Stop();
                    trimSound.Dispose();
                }
            }
            catch (Exception)
            {
            }
            
            TrimStopwatch.Stop();
            Console.WriteLine("SELDENO_ReadValues destructor");
        }

        /// <summary>
        /// Return codes: 2 when the firmware matches or none could be read, 1 when the update
        /// dialog returns OK and Globals.pokeysUpdateDone is set, -1 when it returns OK without the
        /// update, and 0 otherwise.
        /// </summary>
        public static int SearchForPokeysAndUpdate()
        {
            String fisrmwareOnTQ = "";
            bool firmwareFound = false;

            // Discovery runs for about one second before being stopped; the count and addresses
            // read below are whatever it found in that window.
            PokeysSELDENODevice.StartEthernetDiscovery(5000, false);
            System.Threading.Thread.Sleep(1000);
            PokeysSELDENODevice.StopEthernetDiscovery();

            int numberOfNetworkDevices = PokeysSELDENODevice.GetNumberOfDetectedNetworkDevices();
            pokeysIpAddresses = PokeysSELDENODevice.GetNetworkDevicesAddressses();
            if (numberOfNetworkDevices > 0)
            {
                for (int index = 0; index < numberOfNetworkDevices; index++)
                {
                    // Only devices that report user ID 12 are considered; all others are skipped.
                    if (PokeysSELDENODevice.EthDeviceUserID[index] == 12)
                    {
                        int id = 0;
                        int version_major = 0;
                        int version_minor = 0;
                        // The numeric serial is turned into a string because
                        // Globals.pokeysSerialNumbers holds strings.
                        string pokeysSerialTmp = Convert.ToString(PokeysSELDENODevice.EthDeviceSerial[index]);
                        int arrayIndex = 0;
                        foreach (string pokeysSerialNumber in Globals.pokeysSerialNumbers)
                        {
                            if (pokeysSerialTmp == pokeysSerialNumber)
                            {
                                PokeysSELDENODevice.ConnectToNetworkDevice(pokeysIpAddresses[index]);
                                if (PokeysSELDENODevice.Connected())
                                {
                                    PokeysSELDENODevice.GetDeviceIDEx(ref id, ref version_major, ref version_minor);
                                    // Reads the version up to ten times and stops at the first
                                    // reply that differs from "1.0.0"; if all ten match it,
                                    // firmwareFound stays false.
                                    for (int i = 0; i < 10; i++)
                                    {
                                        fisrmwareOnTQ = PokeysSELDENODevice.GetDeviceFirmwareVersionString();
                                        if (fisrmwareOnTQ != "1.0.0")
                                        {
                                            firmwareFound = true;
                                            break;
                                        }
                                    }
                                    // The connection is dropped after the check, so Open must
                                    // connect again later.
                                    PokeysSELDENODevice.DisconnectDevice();
                                }
                                System.Threading.Thread.Sleep(1000);
                                if (firmwareFound)
                                {
                                    Console.WriteLine("Firmware on TQ: " + fisrmwareOnTQ);
                                    File_io.WriteToLogFile("Firmware on TQ: " + fisrmwareOnTQ);
                                    // Any version string other than exactly "4.2.12" opens the
                                    // update dialog.
                                    if (String.Compare(fisrmwareOnTQ, "4.2.12") != 0) // This firmware is from 2019-11-10
                                    {
                                        using (TQ_UpdateForm tmpF = new TQ_UpdateForm())
                                        {
                                            // If the dialog closes with anything but OK, nothing
                                            // is returned and the scan continues with the next
                                            // serial and device, so the method can end with 0.
                                            if (tmpF.ShowDialog() == DialogResult.OK)
                                            {
                                                if (Globals.pokeysUpdateDone)
                                                {
                                                    return 1;
                                                }
                                                else
                                                {
                                                    return -1;
                                                }
                                            }
                                        }

                                    }
                                    else // This was the correcrt firware version. No need to update.
                                    {
                                        return 2;
                                    }
                                }
                                else
                                {
                                    // When no usable version was read, the result is the same 2 as
                                    // a matching version, so no update is offered.
                                    return 2;
                                }
                            }
                            arrayIndex++;
                        }
                    }
                }
            }
            return 0;
        }
        #endregion methods

        #region properties
        /// <summary>
        /// Setting Set latches only while Globals.AT_SwitchEngaged is positive, read under the
        /// process-values lock; otherwise the state is forced to Reset. Setting Reset always
        /// resets.
        /// </summary>
        public static FlipFlopEnum ThrottleQ_ATEngagementFlipFlop
        {
            get { return AT_Status; }
            set
            {
                if (value == FlipFlopEnum.Set)
                {
                    lock (Globals._processValuesReadWriteSyncLock)
                    {
                        if (Globals.AT_SwitchEngaged > 0)
                        {
                            AT_Status = FlipFlopEnum.Set;
                        }
                        else
                        {
                            AT_Status = FlipFlopEnum.Reset;
                        }
                    }
                }
                else
                {
                    AT_Status = FlipFlopEnum.Reset;
                }
            }
        }
        public static float StabTrimIndicator
        {
            get
            {
                // Maps the PWM value in Globals.motorSpeeds[1] back to trim units 0–15, using the
                // same fifteen breakpoints as the setter, inverted. Example: 42683 is below 43466,
                // so the result is 2 - (42683 - 43466) / 1566 = 2.5. A value of 44985 falls into
                // the last branch and gives exactly 1.
                float tmpFloat = 0;
                //-150 to +400 to PWM values of 23439 to 47415 (Plane pitches down (nose DOWN) when trim is positive)
                if (Globals.motorSpeeds[1] < 25005) tmpFloat = 14f - (Globals.motorSpeeds[1] - 25005f) / 1566f;
                else if (Globals.motorSpeeds[1] < 26428) tmpFloat = 13f - (Globals.motorSpeeds[1] - 26428f) / 1423f;
                else if (Globals.motorSpeeds[1] < 27786) tmpFloat = 12f - (Globals.motorSpeeds[1] - 27786f) / 1358f;
                else if (Globals.motorSpeeds[1] < 29081) tmpFloat = 11f - (Globals.motorSpeeds[1] - 29081f) / 1295f;
                else if (Globals.motorSpeeds[1] < 30695) tmpFloat = 10f - (Globals.motorSpeeds[1] - 30695f) / 1614f;
                else if (Globals.motorSpeeds[1] < 32533) tmpFloat = 9f - (Globals.motorSpeeds[1] - 32533f) / 1838f;
                else if (Globals.motorSpeeds[1] < 33908) tmpFloat = 8f - (Globals.motorSpeeds[1] - 33908f) / 1375f;
                else if (Globals.motorSpeeds[1] < 35139) tmpFloat = 7f - (Globals.motorSpeeds[1] - 35139f) / 1231f;
                else if (Globals.motorSpeeds[1] < 36433) tmpFloat = 6f - (Globals.motorSpeeds[1] - 36433f) / 1294f;
                else if (Globals.motorSpeeds[1] < 38511) tmpFloat = 5f - (Globals.motorSpeeds[1] - 38511f) / 2078f;
                else if (Globals.motorSpeeds[1] < 40270) tmpFloat = 4f - (Globals.motorSpeeds[1] - 40270f) / 1759f;
                else if (Globals.motorSpeeds[1] < 41900) tmpFloat = 3f - (Globals.motorSpeeds[1] - 41900f) / 1630f;
                else if (Globals.motorSpeeds[1] < 43466) tmpFloat = 2f - (Globals.motorSpeeds[1] - 43466f) / 1566f;
                else if (Globals.motorSpeeds[1] < 44985) tmpFloat = 1f - (Globals.motorSpeeds[1] - 44985f) / 1519f;
                else if (Globals.motorSpeeds[1] <= 47415) tmpFloat = 0f - (Globals.motorSpeeds[1] - 47415f) / 2430f;

                // Values below 23439 give more than 15 and are clamped to 15. Values above 47415
                // match no branch and stay 0.
                if (tmpFloat < 0) tmpFloat = 0;
                else if (tmpFloat > 15) tmpFloat = 15;
                return tmpFloat;
            }
            set
            {
                // The input is clamped to 0–15, and each unit step has its own slope, so the
                // mapping is piecewise linear. Example: 2.5 gives 43466 - 0.5 × 1566 = 42683. The
                // ends are 0 → 47415 and 15 → 25005 - 1566 = 23439, which equal the stop limits
                // below.
                float tmp = 0;
                if (value < 0)
                {
                    tmp = 0;
                }
                else if (value > 15)
                {
                    tmp = 15;
                }
                else
                {
                    tmp = value;
                }
                //-150 to +400 to PWM values of 23439 to 47415 (Plane pitches down (nose DOWN) when trim is positive)
                if (tmp < 1) Globals.motorSpeeds[1] = (uint)(47415f - (tmp * 2430f));
                else if (tmp < 2) Globals.motorSpeeds[1] = (uint)(44985f - ((tmp - 1) * 1519f));
                else if (tmp < 3) Globals.motorSpeeds[1] = (uint)(43466f - ((tmp - 2) * 1566f));
                else if (tmp < 4) Globals.motorSpeeds[1] = (uint)(41900f - ((tmp - 3) * 1630f));
                else if (tmp < 5) Globals.motorSpeeds[1] = (uint)(40270f - ((tmp - 4) * 1759f));
                else if (tmp < 6) Globals.motorSpeeds[1] = (uint)(38511f - ((tmp - 5) * 2078f));
                else if (tmp < 7) Globals.motorSpeeds[1] = (uint)(36433f - ((tmp - 6) * 1294f));
                else if (tmp < 8) Globals.motorSpeeds[1] = (uint)(35139f - ((tmp - 7) * 1231f));
                else if (tmp < 9) Globals.motorSpeeds[1] = (uint)(33908f - ((tmp - 8) * 1375f));
                else if (tmp < 10) Globals.motorSpeeds[1] = (uint)(32533f - ((tmp - 9) * 1838f));
                else if (tmp < 11) Globals.motorSpeeds[1] = (uint)(30695f - ((tmp - 10) * 1614f));
                else if (tmp < 12) Globals.motorSpeeds[1] = (uint)(29081f - ((tmp - 11) * 1295f));
                else if (tmp < 13) Globals.motorSpeeds[1] = (uint)(27786f - ((tmp - 12) * 1358f));
                else if (tmp < 14) Globals.motorSpeeds[1] = (uint)(26428f - ((tmp - 13) * 1423f));
                else if (tmp <= 15) Globals.motorSpeeds[1] = (uint)(25005f - ((tmp - 14) * 1566f));
                //If these limits are changed then update the CalibrateTaskFinish() function
                if (Globals.motorSpeeds[1] < 23439) Globals.motorSpeeds[1] = 23439; //CCW STOP position
                else if (Globals.motorSpeeds[1] > 47415) Globals.motorSpeeds[1] = 47415; // CW STOP position
                // The whole motorSpeeds array is sent, so every PWM channel gets its current
                // value. When the board is disconnected, only the global array is updated.
                lock (Globals._pokeysReadWriteSyncLock)
                {
                    if (PokeysSELDENODevice.Connected())
                    {
                        PokeysSELDENODevice.SetPWMOutputsFast(ref Globals.motorSpeeds);
                    }
                }
            }
        }
        /// <summary>
        /// True suspends and false resumes. Each direction acts only when the state actually
        /// changes, so repeated sets with the same value send nothing.
        /// </summary>
        public static bool SuspendAutoThrottle
        {
            get { return autoThrottleSuspended; }
            set
            {
                //Code suspends autothrottle if value is True, otherwise it activates it
                if (value == true)
                {
                    if (autoThrottleSuspended == false)
                    {
                        lock (Globals._processValuesReadWriteSyncLock)
                        {
                            // Globals.autoThrottleActiveTMP is set to true on suspend and false on
                            // resume, under the same lock.
                            Globals.autoThrottleActiveTMP = true;
                            // Of all the avionics and add-on cases, only one avionics type sends
                            // commands; the rest only change the flags.
                            switch (Globals.AvionicsType)
                            {
                                case Globals.AvionicsTypeEnum.None:
                                    switch (Globals.AddOnType)
                                    {
                                        case Globals.AddOnTypeEnum.None:
                                            break;

                                        case Globals.AddOnTypeEnum.JetstreamProSim737:
                                            break;

                                        case Globals.AddOnTypeEnum.IFly:
                                            break;

                                        case Globals.AddOnTypeEnum.PMDG737:
                                            break;

                                        case Globals.AddOnTypeEnum.X_737:
                                            break;
                                    }
                                    break;

                                case Globals.AvionicsTypeEnum.ProSim737:
                                    //Turn off autothrottle
                                    if (Globals.proSimTCP_InterfaceDataType.SpeedIsEngaged)
                                    {
                                        //Program says we must disable speed-hold, and then later enable it again if needed
                                        writeDataToProSimComInterface("S_MCP_SPEED = Pushed");
                                        writeDataToProSimComInterface("S_MCP_SPEED = Off");
                                        // AP_StatusOld records which of the three modes was
                                        // engaged, checked in this order, so resume can re-send
                                        // the same toggle. If none was engaged, it keeps its
                                        // previous value.
                                        AP_StatusOld = APEngagementStatus.SPEED_HOLD;
                                    }
                                    else if (Globals.proSimTCP_InterfaceDataType.VnavIsEngaged)
                                    {
                                        writeDataToProSimComInterface("S_MCP_VNAV = Pushed");
                                        writeDataToProSimComInterface("S_MCP_VNAV = Off");
                                        // In the VNAV case, OffsetResetTimer is also started, so
                                        // ResetOffsetValue runs once a second later.
                                        OffsetResetTimer.Enabled = true;
                                        AP_StatusOld = APEngagementStatus.VNAV;
                                    }
                                    else if (Globals.proSimTCP_InterfaceDataType.N1IsEngaged)
                                    {
                                        writeDataToProSimComInterface("S_MCP_N1 = Pushed");
                                        writeDataToProSimComInterface("S_MCP_N1 = Off");
                                        AP_StatusOld = APEngagementStatus.N1;
                                    }

                                    //We don't need to worry about the ALT indicated if N1 is engaged becasue we don't allow the throttle lever to move
                                    break;

                                case Globals.AvionicsTypeEnum.SimAvionics:
                                    break;

                                case Globals.AvionicsTypeEnum.ProjectMagenta:
                                    break;
                            }
                            // The flag is set inside the lock after the commands, so another
                            // thread holding the lock never sees it ahead of them.
                            autoThrottleSuspended = true;
                        }
                    }
                }
                else
                {

                    if (autoThrottleSuspended == true)
                    {
                        lock (Globals._processValuesReadWriteSyncLock)
                        {
                            Globals.autoThrottleActiveTMP = false;
                            switch (Globals.AvionicsType)
                            {
                                case Globals.AvionicsTypeEnum.None:
                                    switch (Globals.AddOnType)
                                    {
                                        case Globals.AddOnTypeEnum.None:
                                            break;

                                        case Globals.AddOnTypeEnum.JetstreamProSim737:
                                            break;

                                        case Globals.AddOnTypeEnum.IFly:
                                            break;

                                        case Globals.AddOnTypeEnum.PMDG737:
                                            break;

                                        case Globals.AddOnTypeEnum.X_737:
                                            break;
                                    }
                                    break;

                                case Globals.AvionicsTypeEnum.ProSim737:
                                    // The resume path re-sends the toggle for the mode found
                                    // engaged at the suspend, and then forgets it.
                                    switch (AP_StatusOld)
                                    {
                                        case APEngagementStatus.SPEED_HOLD:
                                            //Program says we must re-enable SPEED HOLD
                                            writeDataToProSimComInterface("S_MCP_SPEED = Pushed");
                                            writeDataToProSimComInterface("S_MCP_SPEED = Off");
                                            break;

                                        case APEngagementStatus.N1:
                                            //Program says we must re-enable N1
                                            writeDataToProSimComInterface("S_MCP_N1 = Pushed");
                                            writeDataToProSimComInterface("S_MCP_N1 = Off");
                                            break;

                                        case APEngagementStatus.VNAV:
                                            //Program says we must re-enable VNAV
                                            writeDataToProSimComInterface("S_MCP_VNAV = Pushed");
                                            writeDataToProSimComInterface("S_MCP_VNAV = Off");
                                            break;
                                    }
                                    // After the clear, a later resume finds no matching case and
                                    // sends nothing until a new suspend records a mode.
                                    AP_StatusOld = null;
                                    break;

                                case Globals.AvionicsTypeEnum.SimAvionics:
                                    break;

                                case Globals.AvionicsTypeEnum.ProjectMagenta:
                                    break;
                            }
                            autoThrottleSuspended = false;
                        }
                    }
                }
            }
        }
        #endregion properties

        #region public methods

        /// <summary>
        /// Shutdown order: outputs off and motors coasting under the board lock, then the UDP
        /// receive flag cleared, the trim sound stopped, and cancellation requested. Only the
        /// polling worker is asked to cancel.
        /// </summary>
        public void RequestStop()
        {
            lock (Globals._pokeysReadWriteSyncLock)
            {
                PokeysSELDENODevice.SetOutput(10, false);
                PokeysSELDENODevice.SetOutput(11, false);
                PokeysSELDENODevice.SetOutput(32, false);
                PokeysSELDENODevice.SetOutput(33, false);
                // The cached output flags are cleared too, so a later SetPWMOutputs call does not
                // re-enable channels 0 and 1.
                Globals.output[1] = false;
                Globals.output[0] = false;
                // Coast removes drive from each motor instead of actively braking it.
                StabTrimWheels.Stop(DC_motorController.MotorStates.Coast);
                Throttle1Lever.Stop(DC_motorController.MotorStates.Coast);
                Throttle2Lever.Stop(DC_motorController.MotorStates.Coast);
                SpoilerLever.Stop(DC_motorController.MotorStates.Coast);
            }

            // Tells the UDP receive loop to end.
            doReceiveNG_UDP_Datagrams = false;
            trimSound.Stop();
            Thread.Sleep(100);
            // CancelAsync only sets CancellationPending; the worker stops when PollSELDENOValues
            // checks it.
            SELDENOValueReaderWriter.CancelAsync();
        }

        /// <summary>
        /// RunWorkerAsync throws InvalidOperationException if a worker is already busy, so calling
        /// this twice without a completed stop fails. The 250 ms gap starts polling before
        /// calibration.
        /// </summary>
        public void RequestStart()
        {
            SELDENOValueReaderWriter.RunWorkerAsync();
            System.Threading.Thread.Sleep(250);
            SELDENOCalibrator.RunWorkerAsync();
        }

        /// <summary>
        /// Returns true only after the first matching device connects and its pins are configured.
        /// A matched device that fails either step ends the search with false, and remaining
        /// devices are not tried.
        /// </summary>
        public bool Open()
        {
            int numberOfNetworkDevices = 0;

            PokeysSELDENODevice.StartEthernetDiscovery(5000, false);
            System.Threading.Thread.Sleep(1000);
            PokeysSELDENODevice.StopEthernetDiscovery();

            numberOfNetworkDevices = PokeysSELDENODevice.GetNumberOfDetectedNetworkDevices();
            pokeysIpAddresses = PokeysSELDENODevice.GetNetworkDevicesAddressses();
            if (numberOfNetworkDevices > 0)
            {
                DateTime thisDate = DateTime.Now;
                DateTime approvedDate = new DateTime(2019, 05, 01, 00, 00, 00);
                int id = 0;
                int version_major = 0;
                int version_minor = 0;

                // The host address of the first discovery entry is logged once per process.
                if (firstTimeAfterStartup)
                {
                    firstTimeAfterStartup = false;
                    File_io.WriteToLogFile("Host IP: " + PokeysSELDENODevice.EthDeviceHostIP[0]);
                }
                for (int index = 0; index < numberOfNetworkDevices; index++)
                {
                    if (PokeysSELDENODevice.EthDeviceUserID[index] == 12)
                    {
                        uint localSerial = PokeysSELDENODevice.EthDeviceSerial[index];
                        int arrayIndex = 0;
                        // arrayIndex advances with the foreach, so
                        // Globals.pokeysSerial[arrayIndex] below is the entry that matched.
                        foreach (Globals.SerialNumbersStructTag pokeysSerialNumber in Globals.pokeysSerial)
                        {
                            if (localSerial == pokeysSerialNumber.PokeysSerialNumber)
                            {
                                // A file check keyed by the serial sets or clears the add-on
                                // feature flag on every matched open.
                                if (Crypt.CheckFile((int)localSerial, ".\\PoKeysDevice_DLU.dlu").result)
                                {
                                    File_io.WriteToLogFile("PMDG NGXu features activated");
                                    Globals.pmdgNgxuIsActive = true;
                                }
                                else
                                {
                                    Globals.pmdgNgxuIsActive = false;
                                }

                                // Serial type 0 uses the standard stab trim motor, and types 1 and
                                // 2 use the wiper motor. Type 2 also sets the Pro flag. Any other
                                // value leaves StabTrimWheels and both flags as they were.
                                switch (Globals.pokeysSerial[arrayIndex].PokeysSerialNumberType)
                                {
                                    case 0: //V3, 1.85A, 12/24V output, BLACK "PRIRATOR TQ"
                                        File_io.WriteToLogFile("PRIRATOR TQ V3 found");
                                        Globals.serialIsProVariant = false;
                                        Globals.serialWithWiperMotor = false;
                                        StabTrimWheels = new DC_motorController(DC_motorController.MotorTypes.stabTrimWheelsMotor);
                                        break;

                                    case 1: //V4, 5A, 24V only output, has damper, BRASS "CFT QRT", actually has 1.85A ability too
                                        File_io.WriteToLogFile("PRIRATOR TQ V4 found");
                                        Globals.serialIsProVariant = false;
                                        Globals.serialWithWiperMotor = true;
                                        StabTrimWheels = new DC_motorController(DC_motorController.MotorTypes.stabTrimWheelsWiperMotor);
                                        break;

                                    case 2: //V5 Pro, 5A, 24V only output, has damper, NICKEL "PRIRATOR TQ PRO"
                                        File_io.WriteToLogFile("PRIRATOR TQ Pro found");
                                        Globals.serialIsProVariant = true;
                                        Globals.serialWithWiperMotor = true;
                                        StabTrimWheels = new DC_motorController(DC_motorController.MotorTypes.stabTrimWheelsWiperMotor);
                                        break;
                                }
                                // The XML configuration is read at this point, and the connection
                                // branch below depends on the setting it loads.
                                Globals.XmlConfigFile.ReadFromXML();
                                bool connectResultOk = false;
                                if (Globals.tcpIpConnectionSettings == Globals.TCP_IP_ConnectionSettings.UDP)
                                {
                                    connectResultOk = PokeysSELDENODevice.ConnectToNetworkDevice(pokeysIpAddresses[index]);
                                }
                                else
                                {
                                    // Any setting other than UDP connects by serial number.
                                    // The UDP path connects by the discovered address.
                                    connectResultOk = PokeysSELDENODevice.ConnectToDevice((int)PokeysSELDENODevice.EthDeviceSerial[index], 2);
                                    Globals.pokeysEthernetAddress = Convert.ToString(pokeysIpAddresses[index]);
                                }
                                if (connectResultOk)
                                {
                                    // The ID returned here, not the discovery serial, is stored as
                                    // Globals.specialSerial and Globals.pokeysSerialNumber.
                                    PokeysSELDENODevice.GetDeviceIDEx(ref id, ref version_major, ref version_minor);
                                    Globals.specialSerial = id;
                                    Globals.pokeysFirmwareNumber = PokeysSELDENODevice.GetDeviceFirmwareVersionString();
                                    File_io.WriteToLogFile("Firmware on TQ: " + Globals.pokeysFirmwareNumber);
                                    File_io.WriteToLogFile("Found SELDENO on IP: " + pokeysIpAddresses[index] + " Serial: " + id.ToString() + " Version: " + version_major.ToString() + "." + version_minor.ToString());
                                    Globals.pokeysSerialNumber = Convert.ToString(id);
                                    Globals.pokeysEthernetAddress = Convert.ToString(pokeysIpAddresses[index]);
                                    Globals.pokeysVersionNumber = Convert.ToString(version_major) + "." + Convert.ToString(version_minor);
                                    // A 500 ms pause separates connecting from pin configuration.
                                    System.Threading.Thread.Sleep(500);
                                    // If pin setup fails, the board is disconnected and the user
                                    // is told before false is returned.
                                    if (!ConfigurePokeysPins())
                                    {
                                        File_io.WriteToLogFile("Init of pins failed!");
                                        MessageBox.Show("Init of pins of PRIRATOR TQ failed!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                        Close();
                                        return false;
                                    }
                                    // This is the only place where the connected flag becomes
                                    // true.
                                    _SELDENOPokeysIsConnected = true;
                                    return true;
                                }
                                else
                                {
                                    // A matched serial that cannot connect ends the search
                                    // immediately, even if other devices were discovered.
                                    File_io.WriteToLogFile("Found TQ with serial: " + localSerial.ToString() + " but can't connect");
                                    Close();
                                    return false;
                                }
                            }
                            arrayIndex++;
                        }

                    }
                }
                return false;
            }
            return false;
        }

        public void Close()
        {
            PokeysSELDENODevice.DisconnectDevice();
            _SELDENOPokeysIsConnected = false;
        }

        /// <summary>
        /// Returns the cached flag set by Open and cleared by Close; it does not query the board.
        /// </summary>
        public bool IsOpen()
        {
            return _SELDENOPokeysIsConnected;
        }

        /// <summary>
        /// The failsafe settings are written only if the board is connected; the three setup steps
        /// run in order regardless.
        /// </summary>
        private bool ConfigurePokeysPins()
        {
            PoKeysDevice_DLL.sPoKeysFailsafeSettings temp = new PoKeysDevice_DLL.sPoKeysFailsafeSettings();

            // The failsafe timeout comes from trimTimerIntervall, 30, and per the existing note
            // means the board shuts down outputs if it is not contacted within that time.
            temp.bFailSafeEnabled = trimTimerIntervall; //30 ms = 33.333 Hz
            temp.bFailSafePeripherals = 4; //Enable PWM outputs to shutdown

            temp.bFailSafeIO = new byte[] { 0, 12, 255, 63, 0, 0, 0 }; //Turn off all outputs
            temp.bFailSafePoExtBus = new byte[10];
            temp.bFailSafePWM = new byte[6];

            lock (Globals._pokeysReadWriteSyncLock)
            {
                if (PokeysSELDENODevice.Connected())
                {
                    PokeysSELDENODevice.SetFailsafeSettings(ref temp);
                }
            }

            // The && chain stops at the first failing step, so a PWM failure skips analog and
            // digital setup.
            if (SetupPWMPins() && SetupAnalogPins() && SetupDigitalPins())
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// All six PWM channels are marked enabled, then programmed with the current
        /// Globals.motorSpeeds and a 20 ms period.
        /// </summary>
        private bool SetupPWMPins()
        {
            Globals.output[5] = true;
            Globals.output[4] = true;
            Globals.output[3] = true;
            Globals.output[2] = true;
            Globals.output[1] = true;
            Globals.output[0] = true;
            lock (Globals._pokeysReadWriteSyncLock)
            {
                UInt32 period;
                // The PWM clock frequency divided by 1000 gives counts per millisecond, and 20 of
                // those make one servo frame. Example: a 12,000,000 Hz clock gives 12000 × 20 =
                // 240000 counts.
                period = (UInt32)((PokeysSELDENODevice.GetPWMFrequency() / 1000) * 20f); //Servos have a typical period of 20 ms, so 50 Hz

                if (PokeysSELDENODevice.Connected())
                {
                    PokeysSELDENODevice.SetPWMOutputs(ref Globals.output, ref period, ref Globals.motorSpeeds);
                    File_io.WriteToLogFile("PWM with frequency of 50 Hz activated " + period.ToString());
                    // Starts the one-shot 500 ms timer that later turns the parking brake servo
                    // off.
                    ParkBrakeServoTimeoutTimer.Enabled = true;
                    return true;
                }
                else
                {
                    File_io.WriteToLogFile("PWM with frequency of 50 Hz NOT activated " + period.ToString());
                    return false;
                }
            }
        }
        /// <summary>
        /// Returns false without changing anything when the board is not connected.
        /// </summary>
        private bool SetupAnalogPins()
        {
            lock (Globals._pokeysReadWriteSyncLock)
            {
                if (PokeysSELDENODevice.Connected())
                {
                    //Set up pins as analog inputs
                    PokeysSELDENODevice.SetPinData(40, 8);
                    // The same mode 8 is applied to each of pins 40 through 46.
                    PokeysSELDENODevice.SetPinData(41, 8);
                    PokeysSELDENODevice.SetPinData(42, 8);
                    PokeysSELDENODevice.SetPinData(43, 8);
                    PokeysSELDENODevice.SetPinData(44, 8);
                    PokeysSELDENODevice.SetPinData(45, 8);
                    PokeysSELDENODevice.SetPinData(46, 8);
                    // An RC filter value of 0 is set after the pins are configured.
                    PokeysSELDENODevice.SetAnalogRCFilterValue(0);
                    File_io.WriteToLogFile("Analogpins setup OK");
                    return true;
                }
                else
                {
                    File_io.WriteToLogFile("Analogpins setup NOT OK");
                    return false;
                }
            }
        }
        #endregion methods
    }
}
