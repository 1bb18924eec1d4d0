/*
 * Links a flight simulator to the throttle quadrant (TQ) motors and lights. A background worker
 * loop first tries to link through FSUIPC and otherwise waits for a loopback UDP datagram feed.
 * Once linked it polls every 40 ms and turns the values into lever, trim-wheel, spoiler, light and
 * brake commands on SELDENO_ReadValues and Globals, or into an outgoing TQ_NG datagram. Detecting
 * the ProSim737 process starts a loopback TCP client, whose key=value lines feed
 * Globals.proSimTCP_InterfaceDataType. State lives in static fields, stopwatches and Globals flags
 * guarded by the Globals lock objects. Listeners learn of changes through FS_Connected,
 * AvionicsTypeChanged and FS_ValueChanged, and RequestStart must run before RequestStop.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace JalsaTor
{
    /// <summary>
    /// Most state here is static, so a second instance would share the stopwatches, flags, datagram
    /// copy and worker field with the first. Only frameRateOld and stabTrimPositionCalculated
    /// belong to one instance, and every method that reads or writes them runs on the supervision
    /// worker.
    /// </summary>
    class FsInterface
    {
        /// <summary>
        /// Created anew by each RequestStart. RequestStop and the loop's cancellation check both
        /// dereference it, so neither may run before the first RequestStart.
        /// </summary>
        static BackgroundWorker FsSupervisionThread;
        /// <summary>
        /// Sleep between loop passes in milliseconds: 1000 while waiting for a link or after a
        /// stop, 40 while running. The UDP silence budget of 60 passes and the resync period of 152
        /// passes are both counted in passes, so their durations in seconds scale with this value.
        /// </summary>
        public static volatile int _fsSupervisionCycleTime = 1000;
        /// <summary>
        /// Init tries to make a link, Run polls the link that is live, and Stop tears everything
        /// down and always hands back to Init on the next pass.
        /// </summary>
        enum FsInterfaceEnumState { fsInterfaceInit, fsInterfaceRun, fsInterfaceStop };

        /// <summary>
        /// Set by RequestStop and cleared by RequestStart. The loop tests it only in its while
        /// condition, after the pass and its sleep, so stopping can take up to one full cycle time.
        /// </summary>
        static volatile bool _fsInterfaceThreadStop = false;
        /// <summary>
        /// Times the pause after a hand moves a throttle lever while autothrottle is driving it. It
        /// is started in the constructor, so even with no hand input the levers are not driven
        /// until it has passed 7000 ms once and set atCutOfftimeElapsed.
        /// </summary>
        static Stopwatch ThrottleStopwatch = new Stopwatch();
        /// <summary>
        /// Time since the current manual trim command began. The manual branches use it to step the
        /// wheel speed up from slow to full, and it is reset when the command ends, when an end
        /// stop is reached or when manual trim is disabled.
        /// </summary>
        static Stopwatch StabTrimStopwatch = new Stopwatch();
        /// <summary>
        /// Time since manual trim input ended on the FSUIPC path. For 700 ms after that the wheel
        /// keeps turning at speed 1 in the last direction, and after that it brakes. It is started
        /// in the constructor, so a wheel that was never commanded brakes at once.
        /// </summary>
        static Stopwatch RampDownStabTrimStopwatch = new Stopwatch();
        /// <summary>
        /// Time since the autopilot branch began driving the trim wheel. A hand detected on the
        /// wheel only disconnects the autopilot once this has passed 2000 ms.
        /// </summary>
        static Stopwatch AutopilotEngagedStopwatch = new Stopwatch();
        /// <summary>
        /// Time since autothrottle began driving the levers. A detected hand move only counts once
        /// this has passed 1000 ms, and the stopwatch is reset whenever autothrottle drops out.
        /// </summary>
        static Stopwatch AutothrottleEngagedStopwatch = new Stopwatch();

        /// <summary>
        /// Text of the last avionics result that checkAvionicsType acted on. Its change handling
        /// runs only when a scan yields different text from this.
        /// </summary>
        static string avionicsTypeStringOld = "";
        /// <summary>
        /// Passed to Throttle1Lever.DetectUserInput as its measuring flag. It is set each pass once
        /// the 7000 ms pause is over, and cleared by a hand move or when autothrottle drops out.
        /// </summary>
        static bool startMeasureLever1 = false;
        /// <summary>
        /// One flag for both levers. It goes false when a hand moves either lever, and while it is
        /// false neither lever is driven, until ThrottleStopwatch passes 7000 ms again.
        /// </summary>
        static bool atCutOfftimeElapsed = false;
        /// <summary>
        /// Measuring flag for lever 2, handled the same way as startMeasureLever1.
        /// </summary>
        static bool startMeasureLever2 = false;
        /// <summary>
        /// Measuring flag for the trim wheel's DetectUserInput. It is true while the autopilot or
        /// external control drives the wheel with the manual-trim disconnect option on, and cleared
        /// in the manual branches.
        /// </summary>
        static bool startMeasureStabTrimWheel = false;
        /// <summary>
        /// Last autothrottle switch value seen for PMDG737, IFly and ProjectMagenta respectively,
        /// so the matching FS_ValueChanged event fires only on a change.
        /// </summary>
        static byte pmdgAT_SwitchEngagedOld = 0;
        static bool iFlyAT_SwitchEngagedOld = false;
        static bool projectMagentaAT_SwitchEngagedOld = false;
        /// <summary>
        /// Last battery state sent in an 0x3102 event from the UDP path, kept as a byte and
        /// compared as a bool.
        /// </summary>
        static byte batteryOfAircraftOnOld = 0;
        /// <summary>
        /// Last parking-brake LED state sent in an 0x0BC8 event from the UDP path.
        /// </summary>
        static short parkingBrakeLED_Old = 0;
        /// <summary>
        /// Last frame rate reported through FS_ValueChanged with offset 0x274. The FSUIPC slow tick
        /// and the UDP reader both compare against it and update it, and Stop sets it back to 0.
        /// </summary>
        int frameRateOld = 0;
        /// <summary>
        /// Dead-reckoned trim-wheel position used while Globals.specialFFB_Active is set. Each
        /// autopilot pass adds the signed governor setpoint to it instead of reading the resistor.
        /// </summary>
        int stabTrimPositionCalculated = 0;

        /// <summary>
        /// Pass counter for the periodic resync. It is tested before the increment, so syncFSValues
        /// goes true on the pass where it reads 151, which is once every 152 passes, or about 6.1 s
        /// at 40 ms.
        /// </summary>
        static int syncIO_Counter = 0;
        /// <summary>
        /// True for exactly one pass at a time. Only readValuesForTQFromCYRIREX reads it, and uses
        /// it to resend the battery and parking-brake events and lights even when nothing changed.
        /// </summary>
        static bool syncFSValues = false;
        /// <summary>
        /// Set while manual trim runs, so the first idle pass afterwards knows to restart the
        /// ramp-down stopwatch.
        /// </summary>
        static bool trimWheelWasRunning = false;
        /// <summary>
        /// Direction of the last manual trim command, reused by the 700 ms ramp-down at speed 1.
        /// </summary>
        static DC_motorController.MotorDirection motorDir = DC_motorController.MotorDirection.Foreward;

        /// <summary>
        /// Latest decoded UDP datagram, shared between the listener task that writes it and the
        /// supervision loop that reads it. The payload fields are written and read under
        /// _cyrirexUDP_InterfaceReadSyncLock.
        /// </summary>
        static Globals.udpDatagramFlightDeck2TQTag udpDatagramFromFlightdeck = new Globals.udpDatagramFlightDeck2TQTag();

        /// <summary>
        /// Set to 60 by each accepted datagram header and decremented once per 40 ms Run pass. When
        /// it reaches 0, about 2.4 s have passed without a valid datagram and the loop moves to
        /// Stop.
        /// </summary>
        static int cyrirexUDP_InterfaceActiveCounter = 0;

        /// <summary>
        /// Keeps the UDP receive loop going. The loop tests it only between datagrams, so after it
        /// is cleared the task ends once the next datagram arrives.
        /// </summary>
        static bool doReceiveCyrirexUDP_Datagrams = false;
        /// <summary>
        /// Keeps the TCP client loop going. start_proSim737TCP_Listener sets it and
        /// stop_proSim737TCP_Listener clears it.
        /// </summary>
        static bool doReceive_proSim737_TCP_Datagrams = false;

        /// <summary>
        /// Starts the two stopwatches whose elapsed time must already be running before first use:
        /// lever drive waits for ThrottleStopwatch to pass 7000 ms, and an idle trim wheel brakes
        /// once RampDownStabTrimStopwatch is past 700 ms.
        /// </summary>
        public FsInterface()
        {
            ThrottleStopwatch.Start();
            RampDownStabTrimStopwatch.Start();

            trimWheelWasRunning = false;
        }

        /// <summary>
        /// On collection, clears both listener flags. It does not signal the supervision worker, so
        /// that loop keeps running until RequestStop.
        /// </summary>
        ~FsInterface()
        {
            doReceiveCyrirexUDP_Datagrams = false;
            stop_proSim737TCP_Listener();
        }

        /// <summary>
        /// Payload of FS_ValueChanged. offset names the value by an FSUIPC offset number, also for
        /// values that came from UDP. fsValue carries the value. additionalFsValue is set only for
        /// the 0x3102 battery event, where it carries the parking-brake state.
        /// </summary>
        public class FSEventArgs : EventArgs
        {
            public int offset { get; set; }
            public int fsValue { get; set; }
            public int additionalFsValue { get; set; }
            
            public FSEventArgs()
            {
            }

        }

        /// <summary>
        /// Raised on the supervision worker with offsets 0x274, 0x3102, 0x0BC8, 0x9409, 0x6535 and
        /// 0x4F0. Handlers run synchronously inside the 40 ms pass, so slow handlers stretch the
        /// cycle.
        /// </summary>
        public event EventHandler<FSEventArgs> FS_ValueChanged;

        /// <summary>
        /// Payload of FS_Connected. fsType None marks a lost link and CYRIREX marks the UDP link.
        /// </summary>
        public class FSConnectedEventArgs : EventArgs
        {
            public Globals.FsEnumType fsType { get; set; }
            public DateTime TimeStamp { get; set; }
            
            public FSConnectedEventArgs()
            {
            }

        }

        /// <summary>
        /// Invokes the handlers on the calling thread, which for every call in this class is the
        /// supervision worker.
        /// </summary>
        protected virtual void OnFSValueChanged(FSEventArgs e)
        {
            FS_ValueChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Raised with the detected simulator type after an FSUIPC link, with CYRIREX when the UDP
        /// link comes up, and with None from the Stop state.
        /// </summary>
        public event EventHandler<FSConnectedEventArgs> FS_Connected;


        public class AvionicsTypeChangedEventArgs : EventArgs
        {
            public Globals.AvionicsTypeEnum avionicsType { get; set; }
            public DateTime TimeStamp { get; set; }

            public AvionicsTypeChangedEventArgs()
            {
            }

        }

        protected virtual void OnFSConnected(FSConnectedEventArgs e)
        {
            FS_Connected?.Invoke(this, e);
        }


        /// <summary>
        /// Raised by checkAvionicsType when the detected type text changes, and with None when the
        /// UDP link comes up.
        /// </summary>
        public event EventHandler<AvionicsTypeChangedEventArgs> AvionicsTypeChanged;

        public class AddonTypeChangedEventArgs : EventArgs
        {
            public Globals.AddOnTypeEnum addonType { get; set; }
            public DateTime TimeStamp { get; set; }

            public AddonTypeChangedEventArgs()
            {
            }

        }

        protected virtual void OnAvionicsTypeChanged(AvionicsTypeChangedEventArgs e)
        {
            AvionicsTypeChanged?.Invoke(this, e);
        }

        public event EventHandler<AddonTypeChangedEventArgs> AddonTypeChanged;

        protected virtual void OnAddonTypeChanged(AddonTypeChangedEventArgs e)
        {
            AddonTypeChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Worker body: runs the three-state machine once per pass and then sleeps
        /// _fsSupervisionCycleTime. Init tries FSUIPC first and the UDP feed second. Run polls
        /// whichever link is live and falls to Stop on a failed read or on UDP silence. Stop closes
        /// FSUIPC, reports None and returns to Init. The loop ends on RequestStop or on worker
        /// cancellation, then stops both listeners and closes FSUIPC.
        /// </summary>
        private void FsInterfaceSupervisionThread(object sender, DoWorkEventArgs e)
        {
            // Result code shared by FSUIPC_Open across Init passes; only the value from the latest
            // call is tested.
            int dwResult = 0;

            // Starts unlinked; checkSimType or the UDP branch of Init sets it once a link is up.
            Globals._simConnected = false;
            FsInterfaceEnumState FS_Interface_state = FsInterfaceEnumState.fsInterfaceInit;

            // One args object is created per worker run and reused by every Stop pass to report
            // fsType None.
            FSConnectedEventArgs args = new FSConnectedEventArgs();

            // Counts every pass in every state, and the Run state uses it to schedule the slow
            // tick.
            uint main_count = 0;

            File_io.WriteToLogFile("Starting PRIRATOR TQ FS interface");

            // The UDP listener starts once per worker run and runs beside the loop. Init switches
            // to the UDP link once the listener's datagrams have set cyrirexUDP_InterfaceActive.
            doReceiveCyrirexUDP_Datagrams = true;
            CyrirexUDP_Listener();

            // Marked failed until a link is made. checkSimType or the UDP branch of Init clears
            // it.
            Globals._readFromSimFailed = true;
            
            trimWheelWasRunning = false;

            do
            {
                switch (FS_Interface_state)
                {
                    case FsInterfaceEnumState.fsInterfaceInit:
                        // Runs on every Init pass, so FSUIPC is retried about once a second until
                        // a link is made.
                        Globals.Fsuipc.FSUIPC_Initialization();

                        // FSUIPC is taken only while no UDP datagram has marked that feed active.
                        // Once the UDP feed is active it wins, even if FSUIPC could open.
                        if (Globals.Fsuipc.FSUIPC_Open(0, ref dwResult) && !Globals.cyrirexUDP_InterfaceActive)
                        {
                            // Only a dwResult of 0 is taken as success. Any other value is logged,
                            // and Init tries again on the next pass.
                            if (dwResult == 0)
                            {
                                Globals.FSUIPC_InterfaceActive = true;
                                // Puts the parking-brake handling back to its initial state before
                                // the first reads of the new link.
                                SELDENO_ReadValues.ParkingBrakeState = SELDENO_ReadValues.ParkingBrakeStateEnum.Init;
                                
                                // Waits 1 s after opening, then runs one fast and one slow read,
                                // so lever values and the frame rate are current before
                                // checkSimType reports the link and clears _readFromSimFailed.
                                Thread.Sleep(1000);
                                uipc_fast_Tick();
                                uipc_slow_Tick();
                                checkSimType();
                                checkAvionicsType();
                                checkAddOnType();

                                // Enters Run with 40 ms passes.
                                FS_Interface_state = FsInterfaceEnumState.fsInterfaceRun;
                                _fsSupervisionCycleTime = 40;// 40 ms supervision
                                trimWheelWasRunning = false;
                                // Clears any trim ramp timing left over from an earlier link.
                                StabTrimStopwatch.Reset();
                            }
                            else
                            {
                                // A failed open leaves the state at Init, so the message repeats
                                // once per second until FSUIPC opens.
                                Console.WriteLine("FSUIPC_Open failed due to: " + dwResult);
                                File_io.WriteToLogFile("FSUIPC_Open failed due to: " + dwResult);
                            }
                        }

                        // UDP branch: taken when the listener has marked the feed active and
                        // FSUIPC did not link on this pass.
                        if (Globals.cyrirexUDP_InterfaceActive && !Globals.FSUIPC_InterfaceActive)
                        {
                            FSConnectedEventArgs _args = new FSConnectedEventArgs();
                            AvionicsTypeChangedEventArgs _avionicsArgs = new AvionicsTypeChangedEventArgs();
                            _args.fsType = Globals.FsEnumType.CYRIREX;
                            _args.TimeStamp = DateTime.Now;
                            // Reports the link as CYRIREX and the avionics type as None, because
                            // no process scan runs on this path.
                            OnFSConnected(_args);

                            _avionicsArgs.avionicsType = Globals.AvionicsTypeEnum.None;
                            _avionicsArgs.TimeStamp = DateTime.Now;
                            OnAvionicsTypeChanged(_avionicsArgs);
                            // Run and 40 ms passes are set before the 1 s wait, so the first Run
                            // pass follows straight after.
                            FS_Interface_state = FsInterfaceEnumState.fsInterfaceRun;
                            trimWheelWasRunning = false;
                            StabTrimStopwatch.Reset();
                            _fsSupervisionCycleTime = 40;// 40 ms supervision
                            // Waits 1 s, then runs one read pass if the hardware is ready, and
                            // only after that marks the link connected.
                            Thread.Sleep(1000);
                            // Motors are only driven once SELDENO is both initialised and
                            // calibrated; otherwise this pass reads nothing.
                            if (Globals._seldenoInitialised && Globals._seldenoCalibrated)
                            {
                                readValuesForTQFromCYRIREX();
                            }
                            // Both link flags change under the process-values lock, so readers of
                            // Globals see them change together.
                            lock (Globals._processValuesReadWriteSyncLock)
                            {
                                Globals._readFromSimFailed = false;
                                Globals._simConnected = true;
                            }
                        }

                        break;
                    case FsInterfaceEnumState.fsInterfaceRun:

                        // FSUIPC path. The branch is chosen again on every pass, so datagrams that
                        // arrive during an FSUIPC link move polling to the UDP branch.
                        if (!Globals.cyrirexUDP_InterfaceActive)
                        {
                            if (syncIO_Counter++ > 150)
                            {
                                syncIO_Counter = 0;
                                syncFSValues = true;
                            }

                            // Fast read on every pass. A failed Process inside it sets
                            // _readFromSimFailed, which is tested further down in this same pass.
                            uipc_fast_Tick();

                            // Every 100th pass, about 4 s at 40 ms, reads the frame rate, scans
                            // for avionics and checks the add-on text. main_count also counts Init
                            // passes, so the first slow tick in Run may come sooner than 100
                            // passes.
                            if ((main_count % 100) == 0)
                            {
                                uipc_slow_Tick();
                                checkAddOnType();
                            }

                            // A failed read from either tick ends the link; Stop closes FSUIPC and
                            // Init reconnects from scratch.
                            if (Globals._readFromSimFailed)
                            {
                                lock (Globals._processValuesReadWriteSyncLock)
                                {
                                    Globals._simConnected = false;

                                }

                                // Stop runs on the next pass, after this pass's sleep.
                                FS_Interface_state = FsInterfaceEnumState.fsInterfaceStop;
                                Console.WriteLine(DateTime.Now.ToString("dd.MM.yyy HH:mm:ss:fff tt ") + "FsInterfaceEnumState.fsInterfaceStop");

                            }

                            // Cleared after each pass, so the resync lasts exactly one pass.
                            syncFSValues = false;
                        }
                        else
                        {
                            //UDP Interface processing
                            if (syncIO_Counter++ > 150)
                            {
                                syncIO_Counter = 0;
                                syncFSValues = true;
                            }

                            // Same readiness gate as in Init: without initialisation and
                            // calibration the datagram is not applied.
                            if (Globals._seldenoInitialised && Globals._seldenoCalibrated)
                            {
                                readValuesForTQFromCYRIREX();
                            }


                            syncFSValues = false;
                            // Counts down the silence budget that each accepted datagram resets to
                            // 60. With 40 ms passes the link is dropped after about 2.4 s without
                            // a valid datagram.
                            if (cyrirexUDP_InterfaceActiveCounter > 0)
                            {
                                cyrirexUDP_InterfaceActiveCounter--;
                            }
                            else
                            {
                                // Held at 0 while the loop moves to Stop.
                                cyrirexUDP_InterfaceActiveCounter = 0;
                                lock (Globals._processValuesReadWriteSyncLock)
                                {
                                    Globals._simConnected = false;
                                    // Marks the read failed as well, so the flags end up as they
                                    // do on the FSUIPC path.
                                    Globals._readFromSimFailed = true;
                                }

                                FS_Interface_state = FsInterfaceEnumState.fsInterfaceStop;
                                Console.WriteLine(DateTime.Now.ToString("dd.MM.yyy HH:mm:ss:fff tt ") + "FsInterfaceEnumState.fsInterfaceStop");
                            }

                        }

                        break;
                    case FsInterfaceEnumState.fsInterfaceStop:
                        // Clears both link flags. After this, the next Init pass only switches to
                        // UDP once a fresh datagram sets cyrirexUDP_InterfaceActive again.
                        Globals.FSUIPC_InterfaceActive = false;
                        Globals.cyrirexUDP_InterfaceActive = false;
                        lock (Globals._fsuipcReadWriteSyncLock)
                        {
                            // Closed under the same lock that the fast and slow ticks hold around
                            // their FSUIPC calls.
                            Globals.Fsuipc.FSUIPC_Close();
                        }
                        args.fsType = Globals.FsEnumType.None;
                        args.TimeStamp = DateTime.Now;
                        OnFSConnected(args);
                        frameRateOld = 0;       // the window shows 0 now, so the next link reports its rate afresh

                        // Back to 1 s passes while reconnecting.
                        _fsSupervisionCycleTime = 1000;// 1000 ms supervision

                        // Init tries both links again on the next pass.
                        FS_Interface_state = FsInterfaceEnumState.fsInterfaceInit;
                        Console.WriteLine(DateTime.Now.ToString("dd.MM.yyy HH:mm:ss:fff tt ") + "FsInterfaceEnumState.fsInterfaceInit");

                        break;
                }

                // Cancellation is noted here, but the pass still sleeps one more cycle before the
                // while condition ends the loop.
                if (FsSupervisionThread.CancellationPending)
                {
                    e.Cancel = true;
                    File_io.WriteToLogFile("CancellationPending: " + FsSupervisionThread.CancellationPending);
                }

                System.Threading.Thread.Sleep(_fsSupervisionCycleTime);
                main_count++;
            }
            while (!_fsInterfaceThreadStop && !e.Cancel);

            // Shutdown runs whatever state the loop was in: both listener loops are signalled and
            // FSUIPC is closed.
            doReceiveCyrirexUDP_Datagrams = false;
            stop_proSim737TCP_Listener();
            lock (Globals._fsuipcReadWriteSyncLock)
            {
                Globals.Fsuipc.FSUIPC_Close();
            }
            File_io.WriteToLogFile("FS supervision Thread done !");

        }

        /// <summary>
        /// Signals the worker to finish and stops both listeners. It returns at once; the worker
        /// ends after its current pass and sleep, which can take up to about 1 s in the reconnect
        /// state. RequestStart must have run first, because FsSupervisionThread is only created
        /// there.
        /// </summary>
        public void RequestStop()
        {
            File_io.WriteToLogFile("Stopping PRIRATOR TQ FS interface");

            _fsInterfaceThreadStop = true;
            doReceiveCyrirexUDP_Datagrams = false;
            stop_proSim737TCP_Listener();

            // Cancellation and _fsInterfaceThreadStop are two routes to the same end, and the loop
            // tests both.
            FsSupervisionThread.CancelAsync();
        }

        /// <summary>
        /// Clears the stop flag and starts a new BackgroundWorker that runs
        /// FsInterfaceSupervisionThread on a pool thread. It supports cancellation but does not
        /// report progress.
        /// </summary>
        public void RequestStart()
        {
            _fsInterfaceThreadStop = false;

            FsSupervisionThread = new BackgroundWorker();
            FsSupervisionThread.WorkerReportsProgress = false;
            FsSupervisionThread.WorkerSupportsCancellation = true;
            FsSupervisionThread.DoWork += new DoWorkEventHandler(FsInterfaceSupervisionThread);
            // Returns at once; the worker does its own linking.
            FsSupervisionThread.RunWorkerAsync();

        }


        /// <summary>
        /// Registers a batch of reads under the FSUIPC lock, each into a slot of SELDENOReadToken,
        /// and runs them with one FSUIPC_Process. On success the same array goes to
        /// readValuesForTQ_NG or readValuesForTQFromSim, which fetch each value with FSUIPC_Get
        /// from the same slot. Slot numbers and read widths here must therefore match those
        /// readers. On failure the method only sets _readFromSimFailed.
        /// </summary>
        private void uipc_fast_Tick()
        {
            int dwResult = 0;
            bool ok = false;
            // Each slot works as a read handle: FSUIPC_Read stores a handle through the ref
            // argument, and FSUIPC_Get later fetches the value through it.
            int[] SELDENOReadToken = new int[40];

            lock (Globals._fsuipcReadWriteSyncLock)
            {
                // Read widths must match the type the readers fetch into: 1 byte into a byte, 2
                // bytes into an Int16, 4 bytes into an Int32. Slot 0 is fetched as the battery
                // byte.
                Globals.Fsuipc.FSUIPC_Read(0x3102, 1, ref SELDENOReadToken[0], ref dwResult);
                Globals.Fsuipc.FSUIPC_Read(0xBC8, 2, ref SELDENOReadToken[1], ref dwResult);     //parking brake position
                Globals.Fsuipc.FSUIPC_Read(0x88C, 2, ref SELDENOReadToken[2], ref dwResult);     //lever 1 position
                Globals.Fsuipc.FSUIPC_Read(0x924, 2, ref SELDENOReadToken[3], ref dwResult);     //lever 2 position
                Globals.Fsuipc.FSUIPC_Read(0xBD4, 4, ref SELDENOReadToken[4], ref dwResult);     //Spoiler level
                Globals.Fsuipc.FSUIPC_Read(0xBC2, 2, ref SELDENOReadToken[5], ref dwResult);     //StabTrim position
                Globals.Fsuipc.FSUIPC_Read(0x810, 4, ref SELDENOReadToken[6], ref dwResult);     //autothrottle arm
                Globals.Fsuipc.FSUIPC_Read(0xBCC, 4, ref SELDENOReadToken[7], ref dwResult);     //spoilers armed
                Globals.Fsuipc.FSUIPC_Read(0x7BC, 4, ref SELDENOReadToken[8], ref dwResult);     //autopilot master
                // Slots 18, 19, 24 and 25 feed the default autothrottle test. The PMDG737 and
                // ProSim737 branches below register other reads into slots 18 and 19.
                Globals.Fsuipc.FSUIPC_Read(0x7DC, 4, ref SELDENOReadToken[18], ref dwResult);    //airspeed hold
                Globals.Fsuipc.FSUIPC_Read(0x7E4, 4, ref SELDENOReadToken[19], ref dwResult);    //mach hold
                Globals.Fsuipc.FSUIPC_Read(0x7F4, 4, ref SELDENOReadToken[25], ref dwResult);    //RPM hold
                Globals.Fsuipc.FSUIPC_Read(0x80C, 4, ref SELDENOReadToken[24], ref dwResult);    //TOGA
                Globals.Fsuipc.FSUIPC_Read(0x262, 2, ref SELDENOReadToken[28], ref dwResult);    //sim paused

                // The yoke trim byte is read only when trim comes from an offset. For Button the
                // readers use Globals.stabTrimYokeSwitch instead, and for Axis they leave
                // trimTriggered at 0.
                switch (Globals.TrimType)
                {
                    case Globals.ControlTypeEnum.Auto:
                    case Globals.ControlTypeEnum.Offset:
                        Globals.Fsuipc.FSUIPC_Read(Globals.trimOffset, 1, ref SELDENOReadToken[9], ref dwResult); //Manual trim switches on Yoke
                        break;
                    case Globals.ControlTypeEnum.Button:
                        break;
                    case Globals.ControlTypeEnum.Axis:
                        //do nothing
                        break;
                }

                // Fetched as an Int16, and any nonzero value means on ground.
                Globals.Fsuipc.FSUIPC_Read(0x366, 2, ref SELDENOReadToken[10], ref dwResult);    //on ground flag

                Globals.Fsuipc.FSUIPC_Read(0xBC4, 2, ref SELDENOReadToken[30], ref dwResult);    //left brake
                Globals.Fsuipc.FSUIPC_Read(0xBC6, 2, ref SELDENOReadToken[31], ref dwResult);    //right brake
                Globals.Fsuipc.FSUIPC_Read(0x3416, 2, ref SELDENOReadToken[11], ref dwResult);   //left toe brake
                Globals.Fsuipc.FSUIPC_Read(0x3418, 2, ref SELDENOReadToken[12], ref dwResult);   //right toe brake
                Globals.Fsuipc.FSUIPC_Read(0x02B4, 4, ref SELDENOReadToken[14], ref dwResult);   //Ground Speed
                // Slot 29 holds the 4-byte height that the readers divide by 65536 and multiply by
                // 3.28084 for the below-50 test.
                Globals.Fsuipc.FSUIPC_Read(0x31E4, 4, ref SELDENOReadToken[29], ref dwResult);   //Height feed to determine autoland situations

                // Slot 32 is fetched as one byte, and bits 0 and 1 give the two engine fire
                // indications.
                Globals.Fsuipc.FSUIPC_Read(0x3366, 4, ref SELDENOReadToken[32], ref dwResult);   //engine fire flags

                // Branches below re-register slots already used above. The later FSUIPC_Read
                // overwrites the handle in the slot, so the readers fetch the avionics or add-on
                // value, while the earlier read still runs in Process but is never fetched.
                switch (Globals.AvionicsType)
                {
                    case Globals.AvionicsTypeEnum.None:
                        switch (Globals.AddOnType)
                        {
                            case Globals.AddOnTypeEnum.None:
                                //No parameters avalible or to be read
                                break;
                            case Globals.AddOnTypeEnum.JetstreamProSim737:
                                //No parameters avalible or to be read
                                break;
                            case Globals.AddOnTypeEnum.X_737:
                                //reads remain equal to no addon
                                break;
                            case Globals.AddOnTypeEnum.IXEG737:
                                break;
                            // IFly replaces slots 6 and 8 with one-byte bit fields that
                            // readValuesForTQFromSim decodes bit by bit.
                            case Globals.AddOnTypeEnum.IFly:
                                Globals.Fsuipc.FSUIPC_Read(0x9409, 1, ref SELDENOReadToken[6], ref dwResult);   //A/T iFly737NG
                                Globals.Fsuipc.FSUIPC_Read(0x940A, 1, ref SELDENOReadToken[8], ref dwResult);   //Autopilot iFly737NG
                                break;
                            // PMDG737 replaces slots 6, 8, 18 and 19 with one-byte flags and adds
                            // 15, 16, 17, 20 and 26; the readers fetch all of these as bytes.
                            case Globals.AddOnTypeEnum.PMDG737:
                                Globals.Fsuipc.FSUIPC_Read(0x6535, 1, ref SELDENOReadToken[6], ref dwResult);   //A/T PMDG737
                                Globals.Fsuipc.FSUIPC_Read(0x653B, 1, ref SELDENOReadToken[18], ref dwResult);  //annunciator flag
                                Globals.Fsuipc.FSUIPC_Read(0x653C, 1, ref SELDENOReadToken[19], ref dwResult);  //annunciator flag
                                Globals.Fsuipc.FSUIPC_Read(0x653D, 1, ref SELDENOReadToken[20], ref dwResult);  //annunciator flag
                                Globals.Fsuipc.FSUIPC_Read(0x653E, 1, ref SELDENOReadToken[26], ref dwResult);  //annunciator flag
                                Globals.Fsuipc.FSUIPC_Read(0x6545, 1, ref SELDENOReadToken[8], ref dwResult);   //Check for Autopilotengagement PMDG737NG
                                Globals.Fsuipc.FSUIPC_Read(0x6547, 1, ref SELDENOReadToken[15], ref dwResult);  //Check for CMD_A
                                Globals.Fsuipc.FSUIPC_Read(0x6546, 1, ref SELDENOReadToken[16], ref dwResult);  //Check for CMD_B
                                Globals.Fsuipc.FSUIPC_Read(0x6548, 1, ref SELDENOReadToken[17], ref dwResult);  //Check for CMD_C
                                break;
                        }
                        break;
                    // SimAvionics replaces both lever slots 2 and 3 with its own lever values, and
                    // slots 6 and 8 with one-byte autothrottle and autopilot states.
                    case Globals.AvionicsTypeEnum.SimAvionics:
                        Globals.Fsuipc.FSUIPC_Read(0x52EC, 2, ref SELDENOReadToken[2], ref dwResult);
                        Globals.Fsuipc.FSUIPC_Read(0x52EE, 2, ref SELDENOReadToken[3], ref dwResult);
                        Globals.Fsuipc.FSUIPC_Read(0x52EA, 1, ref SELDENOReadToken[6], ref dwResult);   //Autothrottle Offset
                        Globals.Fsuipc.FSUIPC_Read(0x5310, 1, ref SELDENOReadToken[8], ref dwResult);   //Autopilot Offset
                        break;
                    // ProjectMagenta reads one 16-bit word into slot 6, whose single bits the
                    // readers test.
                    case Globals.AvionicsTypeEnum.ProjectMagenta:
                        Globals.Fsuipc.FSUIPC_Read(0x4F0, 2, ref SELDENOReadToken[6], ref dwResult);
                        break;
                    // ProSim737 replaces slots 6, 8, 18 and 19 and fills 13, 20, 21 and 27.
                    // readValuesForTQFromSim takes the lever, power, fire and autothrottle values
                    // for this type from the TCP data instead.
                    case Globals.AvionicsTypeEnum.ProSim737:
                        Globals.Fsuipc.FSUIPC_Read(0x9003, 1, ref SELDENOReadToken[6], ref dwResult);   //Autothrottle Offset
                        Globals.Fsuipc.FSUIPC_Read(0x9004, 1, ref SELDENOReadToken[13], ref dwResult);
                        Globals.Fsuipc.FSUIPC_Read(0x9010, 1, ref SELDENOReadToken[8], ref dwResult);   //Autopilot Offset
                        Globals.Fsuipc.FSUIPC_Read(0x9017, 1, ref SELDENOReadToken[18], ref dwResult);
                        Globals.Fsuipc.FSUIPC_Read(0x9018, 1, ref SELDENOReadToken[19], ref dwResult);
                        Globals.Fsuipc.FSUIPC_Read(0x9019, 1, ref SELDENOReadToken[20], ref dwResult);
                        Globals.Fsuipc.FSUIPC_Read(0x9020, 1, ref SELDENOReadToken[21], ref dwResult);
                        Globals.Fsuipc.FSUIPC_Read(0x9012, 1, ref SELDENOReadToken[27], ref dwResult);
                        break;
                }

                // One Process call runs every registered read. ok is false if it fails, and
                // nothing is fetched in that case.
                ok = Globals.Fsuipc.FSUIPC_Process(ref dwResult);
            }
            if (ok)
            {
                // While the TQ_NG UDP interface is active, the values go into an outgoing datagram
                // and no motor is driven here.
                if (Globals.tqNG_UDP_InterfaceActive)
                {
                    readValuesForTQ_NG(ref SELDENOReadToken);
                }
                else
                {
                    // Otherwise motors are only driven once SELDENO is initialised and calibrated;
                    // until then a good read changes nothing.
                    if (Globals._seldenoInitialised && Globals._seldenoCalibrated)
                    {
                        readValuesForTQFromSim(ref SELDENOReadToken);
                    }
                }
            }
            else
            {
                // Stop follows on this same pass, through the check in the Run state.
                lock (Globals._processValuesReadWriteSyncLock)
                {
                    //not ok-> read failed
                    Globals._readFromSimFailed = true;
                }

            }
        }

        /// <summary>
        /// Reads the frame-rate word into its own token array and turns the raw value into a rate
        /// with 32768 / raw. It raises FS_ValueChanged with offset 0x274 only when the rate differs
        /// from frameRateOld, and reports a raw value of zero or below as 0. A good read also
        /// reruns avionics detection, and a failed one sets _readFromSimFailed.
        /// </summary>
        private void uipc_slow_Tick()
        {
            int dwResult = 0;
            bool ok = false;
            // Int16, matching the 2-byte read registered into slot 3.
            Int16 frameRate = 0;
            int[] SELDENOReadToken = new int[10];
            FSEventArgs args = new FSEventArgs();

            lock (Globals._fsuipcReadWriteSyncLock)
            {
                Globals.Fsuipc.FSUIPC_Read(0x274, 2, ref SELDENOReadToken[3], ref dwResult);   //Framerate
                ok = Globals.Fsuipc.FSUIPC_Process(ref dwResult);
                // Fetched under the lock right after Process, before ok is tested.
                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[3], ref frameRate);  //Check for Framerate Offset
            }

            if (ok)
            {
                if (frameRate > 0)
                {
                    lock (Globals._processValuesReadWriteSyncLock)
                    {
                        // Integer division followed by an Int16 cast: raw 1638 gives 20, and raw
                        // 1500 gives 21, since 21.8 is truncated.
                        frameRate = (Int16)(32768 / frameRate);
                    }

                    // Only a change is reported, so a steady frame rate raises nothing.
                    if (frameRateOld != frameRate)
                    {
                        frameRateOld = frameRate;
                        args.offset = 0x274;
                        args.fsValue = frameRate;
                        OnFSValueChanged(args);
                    }
                }
                else 
                {
                    // Reports 0 once when the raw value drops to zero or below; repeated zeros
                    // raise nothing more.
                    if (frameRateOld != frameRate)
                    {
                        frameRateOld = frameRate;
                        args.offset = 0x274;
                        args.fsValue = 0;
                        OnFSValueChanged(args);
                    }
                }
                // Runs at slow-tick rate, because it enumerates every process on the machine.
                checkAvionicsType();
            }
            else
            {
                lock (Globals._processValuesReadWriteSyncLock)
                {
                    //not ok-> read failed
                    Globals._readFromSimFailed = true;
                }

            }
        }

        /// <summary>
        /// Reads the simulator type word, refines it, stores it in Globals._fsType, logs it and
        /// raises FS_Connected, then marks the link connected and the read not failed. It is called
        /// once per FSUIPC link, from Init.
        /// </summary>
        private void checkSimType()
        {
            int FSUIPC_VarOffset = 13064;
            int _simTypeBuffer = 0;
            int OffsetValue = 0;
            byte small_OffsetValue = 0;
            FSConnectedEventArgs _args = new FSConnectedEventArgs();

            // OffsetValue serves as the result code of Read and Process and then receives the
            // value from Get, so only the Get result is cast below.
            Globals.Fsuipc.FSUIPC_Read(FSUIPC_VarOffset, 2, ref _simTypeBuffer, ref OffsetValue);
            Globals.Fsuipc.FSUIPC_Process(ref OffsetValue);
            Globals.Fsuipc.FSUIPC_Get(ref _simTypeBuffer, ref OffsetValue);

            // Cast through short, so only the low 16 bits of the fetched int decide the enum
            // value.
            Globals.FsEnumType localSimType = (Globals.FsEnumType)(short)OffsetValue;

            // A type that reads as FSX is checked again against a one-byte flag; a flag value of 1
            // turns it into X_Plane.
            if (localSimType == Globals.FsEnumType.FSX)
            {
                //check for X-plane
                FSUIPC_VarOffset = 28671;
                Globals.Fsuipc.FSUIPC_Read(FSUIPC_VarOffset, 1, ref _simTypeBuffer, ref OffsetValue);
                Globals.Fsuipc.FSUIPC_Process(ref OffsetValue);
                Globals.Fsuipc.FSUIPC_Get(ref _simTypeBuffer, ref small_OffsetValue);
                
                // Any flag value other than 1 leaves the type as FSX.
                if (small_OffsetValue == 1)
                {
                  localSimType = Globals.FsEnumType.X_Plane;
                }
            }

            // P3D_V4 is folded into P3D, so the stored type, the log line and the event all carry
            // P3D.
            if (localSimType == Globals.FsEnumType.P3D_V4)
            {
                localSimType = Globals.FsEnumType.P3D;
            }


            // Globals._fsType later decides how brake values are combined, in both reader methods.
            lock (Globals._processValuesReadWriteSyncLock)
            {
                Globals._fsType = localSimType;
            }

            switch (localSimType)
            {
                case Globals.FsEnumType.P3D:
                    File_io.WriteToLogFile("Prepar3D found");
                    break;
                case Globals.FsEnumType.FSX:
                    File_io.WriteToLogFile("FSX found");
                    break;
                case Globals.FsEnumType.FS2004:
                    File_io.WriteToLogFile("FS2004 found");
                    break;
                case Globals.FsEnumType.X_Plane:
                    File_io.WriteToLogFile("X-Plane found");
                    break;
                default:
                    File_io.WriteToLogFile("unknown Sim found" + localSimType);
                    break;
            }

            // Listeners get the refined type, so they see X_Plane or P3D rather than the raw
            // value.
            _args.fsType = localSimType;
            _args.TimeStamp = DateTime.Now;
            OnFSConnected(_args);
            // The connected flags are set last, after listeners have seen the simulator type.
            lock (Globals._processValuesReadWriteSyncLock)
            {
                Globals._readFromSimFailed = false;
                Globals._simConnected = true;
            }
        }

        /// <summary>
        /// Scans the running processes and stops at the first one that matches, testing in this
        /// order: a process named Server or the remote flags give SimAvionics, a name containing
        /// ProSim737 in any case gives ProSim737, and the name MCP gives ProjectMagenta. With no
        /// match the result is None. Only when the resulting text changes does it start or stop the
        /// TCP client, raise AvionicsTypeChanged, log, and store Globals.AvionicsType.
        /// </summary>
        private void checkAvionicsType()
        {
            Globals.AvionicsTypeEnum currentAvionicsType = Globals.AvionicsTypeEnum.None;
            AvionicsTypeChangedEventArgs args = new AvionicsTypeChangedEventArgs();
            string tmpString = "None";

            // Process.GetProcesses is a snapshot, so a process started during the scan is seen on
            // the next slow tick.
            foreach (Process clsProcess in Process.GetProcesses())
            {
                // The remote-flag test does not depend on the process being checked. When it
                // holds, the first process checked already yields SimAvionics, ahead of any name
                // match.
                if (clsProcess.ProcessName == "Server" || (Globals.simAvionicsRemoteActive && !Globals.proSim737RemoteActive))
                {
                    currentAvionicsType = Globals.AvionicsTypeEnum.SimAvionics;
                    tmpString = "Sim-Avionics found";
                    break;
                }
                else if (clsProcess.ProcessName.ToUpper().Contains("ProSim737".ToUpper()))
                {
                    currentAvionicsType = Globals.AvionicsTypeEnum.ProSim737;
                    tmpString = "Prosim737 found";
                    break;
                }
                else if (clsProcess.ProcessName.ToUpper() == "MCP")
                {
                    currentAvionicsType = Globals.AvionicsTypeEnum.ProjectMagenta;
                    tmpString = "Project Magenta found";
                    break;
                }
                else
                {
                    // Set on every non-matching process, so the result is None only if no process
                    // matched before the loop ended.
                    currentAvionicsType = Globals.AvionicsTypeEnum.None;
                    tmpString = "No avionics found";
                }
            }
            // Each result text belongs to one type, so comparing texts detects a type change. Each
            // entry into ProSim737 starts one client task, and any other change clears its flag.
            if (tmpString != avionicsTypeStringOld)
            {
                if (currentAvionicsType == Globals.AvionicsTypeEnum.ProSim737)
                {
                    start_proSim737TCP_Listener();
                }
                else
                {
                    stop_proSim737TCP_Listener();
                }

                // Updated before the event, so a handler that leads back into a scan sees no
                // change.
                avionicsTypeStringOld = tmpString;

                args.avionicsType = currentAvionicsType;
                args.TimeStamp = DateTime.Now;
                OnAvionicsTypeChanged(args);
                File_io.WriteToLogFile(tmpString);
                // Stored last, after the event and the log line, under the process-values lock.
                lock (Globals._processValuesReadWriteSyncLock)
                {
                    Globals.AvionicsType = currentAvionicsType;
                }
            }
        }

        /// <summary>
        /// Reads 24 bytes at one offset and 50 at another with a single Process call, decodes both
        /// as ASCII, and searches them for the IFly_Pro and iFly markers. It updates
        /// Globals.iFlyProActive and logs the flag on every call. It does not change
        /// Globals.AddOnType, which is what the reading and scaling code switches on.
        /// </summary>
        private void checkAddOnType()
        {
            int offset1 = 12640;
            int offset2 = 15616;
            int dwResult1 = 0;
            int dwResult2 = 0;
            // One byte longer than the longest fetch. The unused bytes stay zero and decode to NUL
            // characters, which cannot match the markers.
            byte[] SELDENOReadToken2 = new byte[51];
            byte[] SELDENOReadToken3 = new byte[51];
            AddonTypeChangedEventArgs args = new AddonTypeChangedEventArgs();
            int dwResult = 0;

            // Both reads and both fetches run under one hold of the FSUIPC lock, so no other
            // FSUIPC call falls between them.
            lock (Globals._fsuipcReadWriteSyncLock)
            {
                Globals.Fsuipc.FSUIPC_Read(offset1, 24, ref dwResult1, ref dwResult);
                Globals.Fsuipc.FSUIPC_Read(offset2, 50, ref dwResult2, ref dwResult);
                Globals.Fsuipc.FSUIPC_Process(ref dwResult);
                Globals.Fsuipc.FSUIPC_Get(ref dwResult1, 24, ref SELDENOReadToken2);
                Globals.Fsuipc.FSUIPC_Get(ref dwResult2, 50, ref SELDENOReadToken3);

            }

            // ASCII decoding turns any byte above 127 into '?', so only plain ASCII text can
            // match.
            string stringCheck1 = System.Text.Encoding.ASCII.GetString(SELDENOReadToken2);
            string stringCheck2 = System.Text.Encoding.ASCII.GetString(SELDENOReadToken3);

            // The first text is checked for IFly_Pro only; the second for IFly_Pro or iFly. Both
            // checks are case-sensitive.
            if ((stringCheck1.Contains("IFly_Pro") || stringCheck2.Contains("IFly_Pro") || stringCheck2.Contains("iFly")) && !Globals.iFlyProActive)
            {
                //change detected
                Globals.iFlyProActive = true;
                File_io.WriteToLogFile("iFly Pro found" + Globals.iFlyProActive.ToString());
            }
            else
            {
                Globals.iFlyProActive = false;
            }
            File_io.WriteToLogFile("iFly active" + Globals.iFlyProActive.ToString());


        }

        /// <summary>
        /// Turns one batch of FSUIPC reads into hardware actions. It fetches every slot under the
        /// FSUIPC lock and works out autothrottle and autopilot engagement for the detected
        /// avionics or add-on. It then publishes flags to Globals, raises the lights, drives both
        /// throttle levers while autothrottle is engaged, and drives the trim wheel either from the
        /// autopilot trim command or from manual yoke trim. Brake values and
        /// SELDENO_ReadValues.InternalSupervision finish each pass.
        /// </summary>
        private void readValuesForTQFromSim(ref int[] SELDENOReadToken)
        {
            // apEngaged holds the autothrottle result; autopilotEngaged holds the autopilot
            // result.
            bool apEngaged = false;
            bool autopilotEngaged = false;
            bool apEngagedTMP = false;
            byte batteryOfAircraftOn = 0;
            // atEngaged and at_SwitchEngaged are ORed into the autothrottle result later. Every
            // branch that assigns at_SwitchEngaged sets it to 0, and the others leave it at 0.
            byte atEngaged = 0;
            byte at_SwitchEngaged = 0;
            byte trimTriggered = 0;
            byte apEngaged_Annunciator = 0;
            byte apEngaged_Annunciator_2 = 0;
            byte engineFireFlags = 0;
            bool aircraftEngergizingState = false;
            bool engine1FireDetected = false;
            bool engine2FireDetected = false;

            Int16 parkingBrakeState = 0;
            Int16 throttlePositionLever1 = 0;
            Int16 throttlePositionLever2 = 0;
            Int16 stabTrimPosition = 0;
            Int16 onGroundFlag = 0;
            Int16 leftBrakePedalPosition = 0;
            Int16 rightBrakePedalPosition = 0;
            Int16 leftBrakePosition = 0;
            Int16 rightBrakePosition = 0;
            Int16 simPausedFlag = 0;
            Int32 spoilerPosition = 0;
            Int32 isSpoilerArmed = 0;
            Int32 aircraftGroundspeed = 0;
            Int32 radioAltitude = 0;
            float heightAGL = 0;
            FSEventArgs args = new FSEventArgs();

            // Every FSUIPC_Get in this method runs under this single hold of the lock, including
            // the per-type decoding below.
            lock (Globals._fsuipcReadWriteSyncLock)
            {
                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[0], ref batteryOfAircraftOn);
                // Any nonzero battery byte counts as energized. For ProSim737 this is replaced
                // below by AC power from the TCP data.
                aircraftEngergizingState = Convert.ToBoolean(batteryOfAircraftOn);
                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[1], ref parkingBrakeState);
                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[2], ref throttlePositionLever1);
                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[3], ref throttlePositionLever2);
                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[4], ref spoilerPosition);
                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[5], ref stabTrimPosition);
                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[7], ref isSpoilerArmed);

                // Mirrors the reads in uipc_fast_Tick: slot 9 holds a handle only for Auto and
                // Offset.
                switch (Globals.TrimType)
                {
                    case Globals.ControlTypeEnum.Auto:
                    case Globals.ControlTypeEnum.Offset:
                        Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[9], ref trimTriggered);
                        break;
                    case Globals.ControlTypeEnum.Button:
                        trimTriggered = Globals.stabTrimYokeSwitch;
                        break;
                    case Globals.ControlTypeEnum.Axis:
                        //do nothing
                        break;
                }

                // The four brake values are combined into Globals.leftToeBrake and rightToeBrake
                // at the end of the method.
                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[10], ref onGroundFlag);
                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[11], ref leftBrakePedalPosition);
                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[12], ref rightBrakePedalPosition);
                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[30], ref leftBrakePosition);
                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[31], ref rightBrakePosition);
                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[32], ref engineFireFlags);
                // Any nonzero pause word sets Globals.simIsPaused, which stops the autopilot trim
                // drive further down.
                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[28], ref simPausedFlag);

                // Bits 0 and 1 of the fire byte. For example 3 raises both indications and 2
                // raises only engine 2.
                engine1FireDetected = (engineFireFlags & 1) != 0;
                engine2FireDetected = (engineFireFlags & 2) != 0;

                //AT-Status verification
                switch (Globals.AvionicsType)
                {
                    // Branch for the case where no avionics process was found, split by add-on.
                    case Globals.AvionicsTypeEnum.None:
                        switch (Globals.AddOnType)
                        {
                            case Globals.AddOnTypeEnum.None:
                            case Globals.AddOnTypeEnum.JetstreamProSim737:
                            case Globals.AddOnTypeEnum.X_737:
                            case Globals.AddOnTypeEnum.IXEG737:
                                Int32 TMP_AutothrottleArmed = 0;
                                Int32 TMP_AirspeedHold = 0;
                                Int32 TMP_MachHold = 0;
                                Int32 TMP_Toga = 0;
                                Int32 TMP_RpmHold = 0;
                                Int32 TMP_AutopilotMaster = 0;

                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[6], ref TMP_AutothrottleArmed);
                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[18], ref TMP_AirspeedHold);
                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[19], ref TMP_MachHold);
                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[24], ref TMP_Toga);
                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[25], ref TMP_RpmHold);

                                // Default rule: engaged only if the arm value is nonzero and at
                                // least one of TOGA, airspeed hold, mach hold or RPM hold is
                                // nonzero. For example, armed with only mach hold set gives 1, and
                                // armed with none of them gives 0.
                                if ((TMP_AutothrottleArmed > 0) && ((TMP_Toga > 0) || (TMP_AirspeedHold > 0) || (TMP_MachHold > 0) || (TMP_RpmHold > 0)))
                                {
                                    atEngaged = 1;
                                }
                                else
                                {
                                    atEngaged = 0;
                                }

                                at_SwitchEngaged = 0;

                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[8], ref TMP_AutopilotMaster);     //Autopilot Offset
                                // Truncates the 4-byte autopilot value to a byte; a nonzero byte
                                // counts as engaged later, through Convert.ToBoolean.
                                apEngaged_Annunciator = (byte)TMP_AutopilotMaster;
                                break;
                            case Globals.AddOnTypeEnum.IFly:
                                byte TMP_AtEngaged = 0;
                                byte TMP_ApEngaged = 0;

                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[6], ref TMP_AtEngaged);     //A/T iFly737NG
                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[8], ref TMP_ApEngaged);     //Autopilot iFly737NG

                                // Bit 0 of the A/T byte is the switch. A/T bits 1, 3 and 4, and
                                // autopilot bits 0, 1, 3, 4 and 5, are tested as mode bits below.
                                bool atSwitchOn = Convert.ToBoolean(TMP_AtEngaged & 1);
                                bool atModeBit1 = Convert.ToBoolean((TMP_AtEngaged >> 1) & 1);
                                bool atModeBit3 = Convert.ToBoolean((TMP_AtEngaged >> 3) & 1);
                                bool atModeBit4 = Convert.ToBoolean((TMP_AtEngaged >> 4) & 1);
                                bool apModeBit0 = Convert.ToBoolean(TMP_ApEngaged & 1);
                                bool apModeBit1 = Convert.ToBoolean((TMP_ApEngaged >> 1) & 1);
                                bool apModeBit3 = Convert.ToBoolean((TMP_ApEngaged >> 3) & 1);
                                bool apModeBit4 = Convert.ToBoolean((TMP_ApEngaged >> 4) & 1);
                                bool apModeBit5 = Convert.ToBoolean((TMP_ApEngaged >> 5) & 1);
                                bool atEngagementRequested = false;

                                // Published on every pass, but the change event fires only when
                                // the switch state differs from iFlyAT_SwitchEngagedOld.
                                Globals.AT_SwitchEngaged = Convert.ToByte(atSwitchOn);

                                //present autothrottle state detection
                                if (atSwitchOn != iFlyAT_SwitchEngagedOld)
                                {
                                    //check for change
                                    iFlyAT_SwitchEngagedOld = atSwitchOn;

                                    args.offset = 0x9409;
                                    args.fsValue = Convert.ToInt32(atSwitchOn);

                                    OnFSValueChanged(args);
                                }
                                // A pending engage request from the quadrant (flip-flop Set)
                                // counts as an active mode until the simulator reports one itself.
                                if (SELDENO_ReadValues.ThrottleQ_ATEngagementFlipFlop == SELDENO_ReadValues.FlipFlopEnum.Set)
                                {
                                    atEngagementRequested = true;
                                }
                                else
                                {
                                    atEngagementRequested = false;
                                }

                                // Autopilot annunciator: A/T bit 3 or 4, or autopilot bit 0 or 1.
                                apEngaged_Annunciator = Convert.ToByte(atModeBit3 | atModeBit4 | apModeBit0 | apModeBit1);

                                // Once any of these simulator mode bits is set, the quadrant's
                                // request is reset, and from then on the simulator state alone
                                // keeps autothrottle engaged.
                                if (apModeBit3 | apModeBit4 | atModeBit1 | apModeBit5)
                                {
                                    SELDENO_ReadValues.ThrottleQ_ATEngagementFlipFlop = SELDENO_ReadValues.FlipFlopEnum.Reset;
                                }
                                // Example: an A/T byte of 3 (switch plus bit 1) gives atEngaged 1
                                // and resets the request; the switch alone with no request gives
                                // 0.
                                if (atSwitchOn && (atEngagementRequested | apModeBit3 | apModeBit4 | atModeBit1 | apModeBit5))
                                {
                                    atEngaged = 1;
                                }
                                break;
                            case Globals.AddOnTypeEnum.PMDG737:
                                byte TMP_CmdFlag = 0;
                                byte TMP_TO_GA_Thrust_ModeIsActive = 0;
                                byte TMP_CLB_CON_ModeIsActive = 0;
                                byte TMP_N1_ModeIsActive = 0;
                                byte TMP_VNAV_ModeIsActive = 0;
                                byte TMP_VNAVengaged = 0;
                                byte TMP_AT_SwitchEngaged = 0;

                                // The PMDG737 switch byte is published, and raised as an 0x6535
                                // event when it changes.
                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[6], ref TMP_AT_SwitchEngaged);
                                Globals.AT_SwitchEngaged = TMP_AT_SwitchEngaged;

                                //present autothrottle state detection
                                if (TMP_AT_SwitchEngaged != pmdgAT_SwitchEngagedOld)
                                {
                                    //check for change
                                    pmdgAT_SwitchEngagedOld = TMP_AT_SwitchEngaged;

                                    args.offset = 0x6535;
                                    args.fsValue = TMP_AT_SwitchEngaged;

                                    OnFSValueChanged(args);
                                }

                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[18], ref TMP_TO_GA_Thrust_ModeIsActive);
                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[19], ref TMP_CLB_CON_ModeIsActive);
                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[20], ref TMP_N1_ModeIsActive);
                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[26], ref TMP_VNAV_ModeIsActive);

                                // TMP_VNAVengaged only mirrors the quadrant's pending request; it
                                // is not read from the simulator.
                                if (SELDENO_ReadValues.ThrottleQ_ATEngagementFlipFlop == SELDENO_ReadValues.FlipFlopEnum.Set)
                                {
                                    TMP_VNAVengaged = 1;
                                }
                                else
                                {
                                    TMP_VNAVengaged = 0;
                                }
                                // Engaged needs the switch plus one of VNAV, a pending request,
                                // TO/GA, CLB/CON or N1. For example, switch 1 with the N1 flag at
                                // 1 gives 1.
                                if (TMP_AT_SwitchEngaged > 0)
                                {
                                    if ((TMP_VNAV_ModeIsActive > 0) || (TMP_VNAVengaged > 0) || (TMP_TO_GA_Thrust_ModeIsActive > 0) || (TMP_CLB_CON_ModeIsActive > 0) || (TMP_N1_ModeIsActive > 0))
                                    {
                                        atEngaged = 1;
                                    }
                                }

                                // Any mode the simulator reports resets the request, even while
                                // the switch is off.
                                if ((TMP_TO_GA_Thrust_ModeIsActive > 0) || (TMP_CLB_CON_ModeIsActive > 0) || (TMP_N1_ModeIsActive > 0) || (TMP_VNAV_ModeIsActive > 0))
                                {
                                    SELDENO_ReadValues.ThrottleQ_ATEngagementFlipFlop = SELDENO_ReadValues.FlipFlopEnum.Reset;
                                }

                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[8], ref TMP_CmdFlag);    //Check for Autopilotengagement PMDG737NG
                                // The four byte flags are summed, and any nonzero sum counts as
                                // autopilot engaged later.
                                apEngaged_Annunciator += TMP_CmdFlag;
                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[15], ref TMP_CmdFlag);   //Check for CMD_A
                                apEngaged_Annunciator += TMP_CmdFlag;
                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[16], ref TMP_CmdFlag);   //Check for CMD_B
                                apEngaged_Annunciator += TMP_CmdFlag;
                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[17], ref TMP_CmdFlag);   //Check for CMD_C
                                apEngaged_Annunciator += TMP_CmdFlag;
                                break;
                        }
                        break;
                    // SimAvionics supplies the autothrottle and autopilot states as bytes read
                    // directly, with no mode logic.
                    case Globals.AvionicsTypeEnum.SimAvionics:
                        Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[6], ref atEngaged);
                        at_SwitchEngaged = 0;
                        Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[8], ref apEngaged_Annunciator);
                        break;
                    // Decodes one 16-bit word. 0x0800 is the autothrottle bit; 0x4000, 0x0400,
                    // 0x0200 and 0x0100 are mode bits; any bit of mask 0x2003 (0x2000, 0x0002,
                    // 0x0001) marks the autopilot. Example: 0x0C00 gives atEngaged 1 and resets
                    // the request, while 0x0800 alone gives 0 unless a request is pending.
                    case Globals.AvionicsTypeEnum.ProjectMagenta:
                        short tmpSwitchValue = 0;
                        Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[6], ref tmpSwitchValue);
                        bool StandardEngaged = Convert.ToBoolean(tmpSwitchValue & 0x4000);
                        bool AutothrottleEngaged = Convert.ToBoolean(tmpSwitchValue & 0x0800);   // determines AT-LED or at_SwitchEngaged
                        bool NavvaleriEngaged = Convert.ToBoolean(tmpSwitchValue & 0x0400);
                        bool F2Pressed = Convert.ToBoolean(tmpSwitchValue & 0x0200);
                        bool F1Pressed = Convert.ToBoolean(tmpSwitchValue & 0x0100);
                        bool DontEngaged = false;
                        bool AlterdEngaged = Convert.ToBoolean(tmpSwitchValue & 0x2003);  // determines AP-LED or apEngaged

                        Globals.AT_SwitchEngaged = Convert.ToByte(AutothrottleEngaged);
                        if (AutothrottleEngaged != projectMagentaAT_SwitchEngagedOld)
                        {
                            //check for change
                            projectMagentaAT_SwitchEngagedOld = AutothrottleEngaged;

                            args.offset = 0x4F0;
                            args.fsValue = Convert.ToInt32(AutothrottleEngaged);

                            OnFSValueChanged(args);
                        }

                        // DontEngaged stands for the pending quadrant request, tested like a mode
                        // bit.
                        if (SELDENO_ReadValues.ThrottleQ_ATEngagementFlipFlop == SELDENO_ReadValues.FlipFlopEnum.Set)
                        {
                            DontEngaged = true;
                        }
                        else
                        {
                            DontEngaged = false;
                        }

                        if (AutothrottleEngaged && (NavvaleriEngaged | DontEngaged | F2Pressed | F1Pressed | StandardEngaged))
                        {
                            atEngaged = 1;
                        }
                        else 
                        { 
                            atEngaged = 0; 
                        }

                        at_SwitchEngaged = 0;

                        // Any bit of mask 0x2003 gives annunciator 1, so for example 0x0001 and
                        // 0x2000 both count.
                        if (AlterdEngaged)
                        {
                            apEngaged_Annunciator = 1;
                        }
                        else
                        {
                            apEngaged_Annunciator = 0;
                        }
                        if (NavvaleriEngaged | F1Pressed | F2Pressed | StandardEngaged)
                        {
                            SELDENO_ReadValues.ThrottleQ_ATEngagementFlipFlop = SELDENO_ReadValues.FlipFlopEnum.Reset;
                        }
                        break;
                    // ProSim737 takes the lever commands, power state and fire flags from the
                    // TCP-decoded data instead of the FSUIPC slots. Its autothrottle state is set
                    // further down from AtIsEngaged.
                    case Globals.AvionicsTypeEnum.ProSim737:
                        throttlePositionLever1 = Globals.proSimTCP_InterfaceDataType.ThrottleLever1MotorCommand;
                        throttlePositionLever2 = Globals.proSimTCP_InterfaceDataType.ThrottleLever2MotorCommand;
                        bool dcPowerLocal = Globals.proSimTCP_InterfaceDataType.DcPowerIsAvailable;
                        // AC power drives the decals light, and DC power becomes the battery byte.
                        aircraftEngergizingState = Globals.proSimTCP_InterfaceDataType.AcPowerIsAvailable;
                        batteryOfAircraftOn = Convert.ToByte(dcPowerLocal);

                        engine1FireDetected = Globals.proSimTCP_InterfaceDataType.Engine1IsOnFire;
                        engine2FireDetected = Globals.proSimTCP_InterfaceDataType.Engine2IsOnFire;
                        break;
                }

                // Ground speed and height are fetched for every type, after the per-type decoding.
                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[14], ref aircraftGroundspeed);
                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[29], ref radioAltitude);

            }

            // Flags published here are read by the lever and trim logic below and by other threads
            // through Globals.
            lock (Globals._processValuesReadWriteSyncLock)
            {
                int tmp = (simPausedFlag > 0) ? 1 : 0;
                Globals.simIsPaused = System.Convert.ToBoolean(tmp);
                // Published raw; the trim switch further down treats 1 and 2 as the two
                // directions.
                Globals.trimTriggered = trimTriggered;
                int tmpBatteryState = (batteryOfAircraftOn > 0) ? 1 : 0;
                Globals.batteryOfAircraftOn = Convert.ToBoolean(tmpBatteryState);
                // The parking brake counts as set above 1000, so 16383 sets it and 0 or 1000
                // clears it.
                int tmpparkingBrakeState = (parkingBrakeState > 1000) ? 1 : 0;
                Globals.parkingBrakeSet = Convert.ToBoolean(tmpparkingBrakeState);
                // Integer division by 65536: 655360 becomes 10, and 65535 becomes 0.
                Globals.aircraftGroundspeed = aircraftGroundspeed / 65536;
                if (Globals.AvionicsType == Globals.AvionicsTypeEnum.ProSim737)
                {
                    // For ProSim737 the TCP value replaces whatever the per-type decoding
                    // produced.
                    atEngaged = Convert.ToByte(Globals.proSimTCP_InterfaceDataType.AtIsEngaged);
                    at_SwitchEngaged = 0;
                }
                // The 4-byte height is in 1/65536 units and is multiplied by 3.28084, the
                // feet-per-metre factor. For example, 983040 is 15, which gives about 49.2 and
                // sets the flag.
                heightAGL = radioAltitude / 65536f;
                heightAGL *= 3.28084f;

                // Hysteresis: below 50 sets the flag and above 60 clears it, while values in
                // between keep the previous state. So 55 after 45 stays true, and 55 after 70
                // stays false.
                if (heightAGL < 50)
                {
                    Globals.aircraftIsBelow50Feet = true;
                }
                else if (heightAGL > 60)
                {
                    Globals.aircraftIsBelow50Feet = false;
                }
            }
            // The light calls run outside both locks, on every pass, whether or not the values
            // changed.
            SELDENO_ReadValues.ThrottleQ_RaiseParkingBrakeLight(((parkingBrakeState > 1000) ? 1 : 0) != 0);
            SELDENO_ReadValues.ThrottleQ_RaiseDecalsLight(aircraftEngergizingState);
            SELDENO_ReadValues.ThrottleQ_RaiseFireIndicationEngine1(engine1FireDetected);
            SELDENO_ReadValues.ThrottleQ_RaiseFireIndicationEngine2(engine2FireDetected);

            int tmpThrottle1Value = 0;
            int currentThrottle1Pos = 0;
            int tmpThrottle2Value = 0;
            int currentThrottle2Pos = 0;

            lock (Globals._processValuesReadWriteSyncLock)
            {
                // Lever commands are divided by 4 before they are compared with the corrected
                // lever position. For example, a command of 16000 gives a target of 4000.
                Globals.throttleLever1MotorCommand = throttlePositionLever1;
                tmpThrottle1Value = Globals.throttleLever1MotorCommand / 4;
                currentThrottle1Pos = SELDENO_ReadValues.Throttle1Lever.CorrectedPos(SELDENO_ReadValues.Throttle1Lever.RawLeverPosition);
                Globals.throttleLever2MotorCommand = throttlePositionLever2;
                tmpThrottle2Value = Globals.throttleLever2MotorCommand / 4;
                currentThrottle2Pos = SELDENO_ReadValues.Throttle2Lever.CorrectedPos(SELDENO_ReadValues.Throttle2Lever.RawLeverPosition);

                // Autothrottle result. autoThrottleActiveTMP is read under the same lock and also
                // enables the lever drive below.
                apEngaged = Convert.ToBoolean(atEngaged) || Convert.ToBoolean(at_SwitchEngaged);
                Globals.autoThrottleActive = apEngaged;
                apEngagedTMP = Globals.autoThrottleActiveTMP;
            }

            // The levers are driven while either autothrottle flag is set; otherwise both levers
            // coast at speed 0.
            if (apEngaged | apEngagedTMP)
            {

                bool cutOffLever1 = false;
                bool cutOffLever2 = false;

                // Started on the first engaged pass and reset when autothrottle drops, so it times
                // only the current engagement.
                if (!AutothrottleEngagedStopwatch.IsRunning)
                {
                    AutothrottleEngagedStopwatch.Restart();
                }


                // Governor gain follows the error size: below 800 conservative, 800 to 1199
                // medium, 1200 and above full. For example, a target of 3000 with the lever at
                // 1900 gives 1100, which is medium.
                int absDifference1 = Math.Abs(tmpThrottle1Value - currentThrottle1Pos);
                if (absDifference1 < 800)
                {
                    SELDENO_ReadValues.Throttle1Lever.SetConservative();
                }
                else if (absDifference1 < 1200)
                {
                    SELDENO_ReadValues.Throttle1Lever.SetMedium();
                }
                else
                {
                    SELDENO_ReadValues.Throttle1Lever.SetFull();
                }

                // Govenor returns a signed setpoint and may set cutOffLever1, which makes the
                // lever coast on this pass.
                float _throttleSetpoint1 = (float)SELDENO_ReadValues.Throttle1Lever.Govenor(tmpThrottle1Value, currentThrottle1Pos, ref cutOffLever1, ref SELDENO_ReadValues.Throttle1Lever.motorCondition);
                // The assignment inside the condition runs first, so Globals.lever1MovedByUser
                // gets the detection result on every pass. A move counts only after 1000 ms of
                // engagement and only with the manual-disconnect option on.
                if ((Globals.lever1MovedByUser = SELDENO_ReadValues.Throttle1Lever.DetectUserInput(tmpThrottle1Value, currentThrottle1Pos, SELDENO_ReadValues.Throttle1Lever.motorCondition, startMeasureLever1))
                    && (AutothrottleEngagedStopwatch.ElapsedMilliseconds > 1000)
                    && Globals.manualThrottleDisconnectsAutothrottleOption)
                {
                    startMeasureLever1 = false;
                    atCutOfftimeElapsed = false;
                    // Restarts the 7000 ms pause. Until it ends, atCutOfftimeElapsed stays false
                    // and both levers coast.
                    ThrottleStopwatch.Restart();
                    // On the ground a hand move disconnects autothrottle; in the air it only
                    // suspends it until the pause ends.
                    if (onGroundFlag > 0)
                    {
                        SELDENO_ReadValues.ThrottleQ_RaiseAutoThrottleDisconnect(true);
                    }
                    else
                    {
                        SELDENO_ReadValues.SuspendAutoThrottle = true;
                    }
                }

                // Stopwatch.Stop keeps the elapsed time, so once past 7000 ms this branch repeats
                // on every pass until the next hand move restarts the stopwatch. It keeps the
                // measuring flag set and, in the air, the suspension cleared.
                if (ThrottleStopwatch.ElapsedMilliseconds > 7000)
                {
                    startMeasureLever1 = true;
                    atCutOfftimeElapsed = true;
                    ThrottleStopwatch.Stop();
                    if (onGroundFlag == 0)
                    {
                        SELDENO_ReadValues.SuspendAutoThrottle = false;
                    }
                }

                // A negative setpoint drives the lever Foreward and a zero or positive one drives
                // it Backward; SetSpeed gets the signed value either way.
                if (!cutOffLever1 && atCutOfftimeElapsed)
                {
                    if (_throttleSetpoint1 < 0)
                    {
                        SELDENO_ReadValues.Throttle1Lever.SetSpeed(_throttleSetpoint1, DC_motorController.MotorDirection.Foreward);
                    }
                    else
                    {
                        SELDENO_ReadValues.Throttle1Lever.SetSpeed(_throttleSetpoint1, DC_motorController.MotorDirection.Backward);
                    }
                }
                else
                {
                    // On a cut-off or during the pause the lever coasts and its speed is zeroed.
                    SELDENO_ReadValues.Throttle1Lever.Coasting();
                    SELDENO_ReadValues.Throttle1Lever.SetSpeed(0.0f, DC_motorController.MotorDirection.Foreward);     //reset stick to zero to force kickof of the lever with overshoot
                }



                // Lever 2 repeats the lever 1 logic with its own motor, cut-off and measuring
                // flag. It shares ThrottleStopwatch and atCutOfftimeElapsed, so a hand move on
                // either lever pauses both.
                int absDifference2 = Math.Abs(tmpThrottle2Value - currentThrottle2Pos);
                if (absDifference2 < 800)
                {
                    SELDENO_ReadValues.Throttle2Lever.SetConservative();
                }
                else if (absDifference2 < 1200)
                {
                    SELDENO_ReadValues.Throttle2Lever.SetMedium();
                }
                else
                {
                    SELDENO_ReadValues.Throttle2Lever.SetFull();
                }

                float _throttleSetpoint2 = (float)SELDENO_ReadValues.Throttle2Lever.Govenor(tmpThrottle2Value, currentThrottle2Pos, ref cutOffLever2, ref SELDENO_ReadValues.Throttle2Lever.motorCondition);
                if ((Globals.lever2MovedByUser = SELDENO_ReadValues.Throttle2Lever.DetectUserInput(tmpThrottle2Value, currentThrottle2Pos, SELDENO_ReadValues.Throttle2Lever.motorCondition, startMeasureLever2))
                    && (AutothrottleEngagedStopwatch.ElapsedMilliseconds > 1000)
                    && Globals.manualThrottleDisconnectsAutothrottleOption)
                {
                    startMeasureLever2 = false;
                    atCutOfftimeElapsed = false;
                    ThrottleStopwatch.Restart();
                    if (onGroundFlag > 0)
                    {
                        SELDENO_ReadValues.ThrottleQ_RaiseAutoThrottleDisconnect(true);
                    }
                    else
                    {
                        SELDENO_ReadValues.SuspendAutoThrottle = true;
                    }
                }

                if (ThrottleStopwatch.ElapsedMilliseconds > 7000)
                {
                    startMeasureLever2 = true;
                    atCutOfftimeElapsed = true;
                    ThrottleStopwatch.Stop();
                    if (onGroundFlag == 0)
                    {
                        SELDENO_ReadValues.SuspendAutoThrottle = false;
                    }
                }

                if (!cutOffLever2 && atCutOfftimeElapsed)
                {
                    if (_throttleSetpoint2 < 0)
                    {
                        SELDENO_ReadValues.Throttle2Lever.SetSpeed(_throttleSetpoint2, DC_motorController.MotorDirection.Foreward);
                    }
                    else
                    {
                        SELDENO_ReadValues.Throttle2Lever.SetSpeed(_throttleSetpoint2, DC_motorController.MotorDirection.Backward);
                    }
                }
                else
                {
                    SELDENO_ReadValues.Throttle2Lever.Coasting();
                    SELDENO_ReadValues.Throttle2Lever.SetSpeed(0.0f, DC_motorController.MotorDirection.Foreward);     //reset stick to zero to force kickof of the lever with overshoot
                }
            }
            else
            {
                // Autothrottle off: both levers coast at zero speed and the user-move flags clear.
                // DetectUserInput is still called each pass, with measuring off.
                if (AutothrottleEngagedStopwatch.IsRunning)
                {
                    AutothrottleEngagedStopwatch.Reset();
                }

                SELDENO_ReadValues.Throttle1Lever.SetSpeed(0.0f, DC_motorController.MotorDirection.Foreward);     //reset stick to zero to force kickof of the lever with overshoot
                SELDENO_ReadValues.Throttle1Lever.Coasting();
                Globals.lever1MovedByUser = false;
                startMeasureLever1 = false;
                SELDENO_ReadValues.Throttle1Lever.DetectUserInput(tmpThrottle1Value, currentThrottle1Pos, SELDENO_ReadValues.Throttle1Lever.motorCondition, startMeasureLever1);
                SELDENO_ReadValues.Throttle2Lever.SetSpeed(0.0f, DC_motorController.MotorDirection.Foreward);     //reset stick to zero to force kickof of the lever with overshoot
                SELDENO_ReadValues.Throttle2Lever.Coasting();
                Globals.lever2MovedByUser = false;
                startMeasureLever2 = false;
                SELDENO_ReadValues.Throttle2Lever.DetectUserInput(tmpThrottle2Value, currentThrottle2Pos, SELDENO_ReadValues.Throttle2Lever.motorCondition, startMeasureLever2);
            }

            lock (Globals._processValuesReadWriteSyncLock)
            {
                // Any nonzero 4-byte spoiler arm value counts as armed.
                Globals.spoilerArmed = Convert.ToBoolean(isSpoilerArmed);
            }

            bool isManElecNormal = false;
            float tmpStabTrimValue = 0;
            int currentStabTrimPos = 0;
            int stabTrimPositionCorrected = 0;

            // Scaling, hardware trim readings and the autopilot flag are all handled under one
            // hold of the process-values lock.
            lock (Globals._processValuesReadWriteSyncLock)
            {
                Globals.stabTrimMotorCommand = stabTrimPosition;

                //scale the simulator stab trim command to the range 0 to 4095
                switch (Globals.AvionicsType)
                {
                    // Each case scales the raw trim command to 0..4095 by subtracting the type's
                    // range minimum and dividing by range/4095. Any combination without a case
                    // leaves the value at 0.
                    case Globals.AvionicsTypeEnum.None:
                        switch (Globals.AddOnType)
                        {
                            case Globals.AddOnTypeEnum.None:
                                // For None/None: (0 + 16383) / (28695 / 4095) gives about 2338,
                                // and 12312 maps to 4095.
                                tmpStabTrimValue = (Globals.stabTrimMotorCommand - (-16383f)) / (28695 / 4095f);
                                break;
                            case Globals.AddOnTypeEnum.X_737:
                                tmpStabTrimValue = (Globals.stabTrimMotorCommand - (-16383f)) / (32766 / 4095f);
                                break;
                            case Globals.AddOnTypeEnum.IFly:
                                // IFly uses the piecewise mapping in calculateTrimFor_iFly instead
                                // of a straight line.
                                tmpStabTrimValue = calculateTrimFor_iFly(stabTrimPosition);
                                break;
                            case Globals.AddOnTypeEnum.IXEG737:
                                tmpStabTrimValue = (Globals.stabTrimMotorCommand - (-12312f)) / (28693 / 4095f);
                                break;
                            case Globals.AddOnTypeEnum.JetstreamProSim737:
                                tmpStabTrimValue = (Globals.stabTrimMotorCommand - (-16383f)) / (32766 / 4095f);
                                break;
                            case Globals.AddOnTypeEnum.PMDG737:
                                // PMDG737 maps -4951 to 0 and 13343 to 4095.
                                tmpStabTrimValue = (Globals.stabTrimMotorCommand - (-4951f)) / (18294 / 4095f);
                                break;
                        }
                        break;
                    case Globals.AvionicsTypeEnum.ProSim737:
                        switch (Globals.AddOnType)
                        {
                            case Globals.AddOnTypeEnum.None:
                                // ProSim737 with no add-on maps -3126 to 0 and 8603 to 4095; with
                                // JetstreamProSim737 it maps -4949 to 0 and 13611 to 4095.
                                tmpStabTrimValue = (Globals.stabTrimMotorCommand - (-3126f)) / (11729 / 4095f);
                                break;
                            case Globals.AddOnTypeEnum.JetstreamProSim737:
                                tmpStabTrimValue = (Globals.stabTrimMotorCommand - (-4949f)) / (18560 / 4095f);
                                break;
                        }
                        break;
                    case Globals.AvionicsTypeEnum.SimAvionics:
                        // SimAvionics maps -6230 to 0 and 16270 to 4095.
                        tmpStabTrimValue = (Globals.stabTrimMotorCommand - (-6230f)) / (22500 / 4095f);
                        break;
                    case Globals.AvionicsTypeEnum.ProjectMagenta:
                        // ProjectMagenta maps -13500 to 0 and 31500 to 4095.
                        tmpStabTrimValue = (Globals.stabTrimMotorCommand - (-13500f)) / (45000 / 4095f);
                        break;
                }

                // Clamped to 0..4095, so a command beyond a type's range holds the wheel target at
                // an end.
                if (tmpStabTrimValue < 0)
                {
                    tmpStabTrimValue = 0;
                }
                else if (tmpStabTrimValue > 4095)
                {
                    tmpStabTrimValue = 4095;
                }

                // Raw and corrected resistor positions and the stabTrimManElecNormalSwitch state,
                // read under the same lock as the target.
                currentStabTrimPos = Globals.stabTrimResistorPosition;
                stabTrimPositionCorrected = Globals.stabTrimResistorPositionCorrected;
                isManElecNormal = Globals.stabTrimManElecNormalSwitch;

                // The autopilot counts as engaged if the annunciator byte is nonzero or the TCP
                // data says so, whatever the avionics type. apEngaged_Annunciator_2 stays 0 in
                // this method.
                autopilotEngaged = Convert.ToBoolean(apEngaged_Annunciator) || Convert.ToBoolean(apEngaged_Annunciator_2) || Globals.proSimTCP_InterfaceDataType.ApIsEngaged;

                if (autopilotEngaged)
                {
                    Globals.autopilotEngagementStatus = true;
                }
                else
                {
                    Globals.autopilotEngagementStatus = false;
                }
            }

            // With special FFB, the indicator shows the scaled target on 0..15. The formula
            // reduces to v / 4095 × 15, so 2730 gives 10.
            if (Globals.specialFFB_Active)
            {
                SELDENO_ReadValues.StabTrimIndicator = 15.0f - (((4095.0f - tmpStabTrimValue) / 4095.0f) * 15.0f);
            }

            // Autopilot trim is skipped while trim is inhibited or the simulator is paused, and
            // the manual-trim branch runs instead.
            if (autopilotEngaged && !Globals.autopilotTrimInhibit && !Globals.simIsPaused)
            {
                bool cutOffStabTrimWheel = false;
                float _stabTrimWheelSetpoint = 0;

                // Started on the first autopilot-trim pass and reset when the branch is left.
                if (!AutopilotEngagedStopwatch.IsRunning)
                {
                    AutopilotEngagedStopwatch.Restart();
                }

                // Special FFB has no position feedback: the governor compares against
                // stabTrimPositionCalculated, and only the plain mode checks for a hand on the
                // wheel.
                if (Globals.specialFFB_Active)
                {
                    if ((int)Math.Abs(tmpStabTrimValue - stabTrimPositionCalculated) < 800)
                    {
                        SELDENO_ReadValues.StabTrimWheels.SetConservative();
                    }
                    else
                    {
                        SELDENO_ReadValues.StabTrimWheels.SetFull();
                    }

                    _stabTrimWheelSetpoint = (float)SELDENO_ReadValues.StabTrimWheels.Govenor((int)tmpStabTrimValue, stabTrimPositionCalculated, ref cutOffStabTrimWheel, ref SELDENO_ReadValues.StabTrimWheels.motorCondition);
                }
                else
                {
                    // Plain mode picks the gain from the raw resistor position but runs the
                    // governor and user detection on the corrected one.
                    if ((int)Math.Abs(tmpStabTrimValue - currentStabTrimPos) < 800)
                    {
                        SELDENO_ReadValues.StabTrimWheels.SetConservative();
                    }
                    else
                    {
                        SELDENO_ReadValues.StabTrimWheels.SetFull();
                    }

                    _stabTrimWheelSetpoint = (float)SELDENO_ReadValues.StabTrimWheels.Govenor((int)tmpStabTrimValue, stabTrimPositionCorrected, ref cutOffStabTrimWheel, ref SELDENO_ReadValues.StabTrimWheels.motorCondition);

                    // The measuring flag is only set here, so with the option off detection stays
                    // disabled.
                    if (Globals.manualTrimDisconnectsAutopilotOption)
                    {
                        startMeasureStabTrimWheel = true;
                    }

                    // A hand on the wheel disconnects the autopilot once autopilot trim has run
                    // for 2000 ms, if the option is on.
                    if ((SELDENO_ReadValues.StabTrimWheels.DetectUserInput((int)tmpStabTrimValue, stabTrimPositionCorrected, SELDENO_ReadValues.StabTrimWheels.motorCondition, startMeasureStabTrimWheel))
                    && (AutopilotEngagedStopwatch.ElapsedMilliseconds > 2000)
                    && Globals.manualTrimDisconnectsAutopilotOption
                    )
                    {
                        SELDENO_ReadValues.ThrottleQ_RaiseAutopilotDisconnect(true, autopilotEngaged);
                    }
                }

                // A cut-off from the governor brakes the wheel instead of driving it.
                if (!cutOffStabTrimWheel)
                {
                    if (Globals.specialFFB_Active)
                    {
                        //============Aircraft FFB Support============
                        if (_stabTrimWheelSetpoint < 0)
                        {
                            SELDENO_ReadValues.StabTrimWheels.SetSpeed(_stabTrimWheelSetpoint, DC_motorController.MotorDirection.Foreward);
                            // Adds the signed setpoint to the estimate once per pass; both
                            // directions use the same sum, so a negative setpoint lowers it.
                            stabTrimPositionCalculated = (int)(stabTrimPositionCalculated + ((1 * _stabTrimWheelSetpoint)));
                        }
                        else
                        {
                            SELDENO_ReadValues.StabTrimWheels.SetSpeed(_stabTrimWheelSetpoint, DC_motorController.MotorDirection.Backward);
                            stabTrimPositionCalculated = (int)(stabTrimPositionCalculated + ((1 * _stabTrimWheelSetpoint)));
                        }
                    }
                    else
                    {
                        if (_stabTrimWheelSetpoint < 0)
                        {
                            // End stops: Foreward only while above 400 and Backward only while
                            // below 3696, which leaves 400 counts short of 4096. Beyond a stop the
                            // wheel brakes.
                            if (currentStabTrimPos > 400)
                            {
                                SELDENO_ReadValues.StabTrimWheels.SetSpeed(_stabTrimWheelSetpoint, DC_motorController.MotorDirection.Foreward);
                            }
                            else
                            {
                                SELDENO_ReadValues.StabTrimWheels.Stop(DC_motorController.MotorStates.Brake);
                            }
                        }
                        else
                        {
                            if (currentStabTrimPos < 3696)
                            {
                                SELDENO_ReadValues.StabTrimWheels.SetSpeed(_stabTrimWheelSetpoint, DC_motorController.MotorDirection.Backward);
                            }
                            else
                            {
                                SELDENO_ReadValues.StabTrimWheels.Stop(DC_motorController.MotorStates.Brake);
                            }
                        }
                    }
                }
                else
                {
                    SELDENO_ReadValues.StabTrimWheels.Stop(DC_motorController.MotorStates.Brake);
                }
            }
            else
            {
                // Manual trim branch, taken when the autopilot is not driving the wheel.
                startMeasureStabTrimWheel = false;
                SELDENO_ReadValues.StabTrimWheels.DetectUserInput((int)tmpStabTrimValue, currentStabTrimPos, SELDENO_ReadValues.StabTrimWheels.motorCondition, startMeasureStabTrimWheel);

                if (AutopilotEngagedStopwatch.IsRunning)
                {
                    AutopilotEngagedStopwatch.Reset();
                }

                int tmpFlapsTarget = 0;
                bool externalControlActive = false;

                // With aircraftEngergizingStateInfluencesTrim set, manual trim needs the aircraft
                // energized; otherwise it is always enabled.
                if (Globals.aircraftEngergizingStateInfluencesTrim)
                {
                    if (aircraftEngergizingState)
                    {
                        externalControlActive = true;
                    }
                    else
                    {
                        externalControlActive = false;
                    }
                }
                else
                {
                    externalControlActive = true;
                }

                // Manual trim runs only with stabTrimManElecNormalSwitch set; otherwise the LEDs
                // go off and the wheel coasts.
                if (isManElecNormal && externalControlActive)
                {
                    // The LEDs compare against the configured trimDownValue and trimUpValue, while
                    // the motor switch below uses the literal codes 1 and 2.
                    lock (Globals._processValuesReadWriteSyncLock)
                    {

                        //manac-dependent external trim control
                        if (trimTriggered == Globals.trimDownValue)
                        {
                            Globals.noseDownTrimLED = true;
                            Globals.noseUpTrimLED = false;
                        }
                        else if (trimTriggered == Globals.trimUpValue)
                        {
                            Globals.noseDownTrimLED = false;
                            Globals.noseUpTrimLED = true;
                        }
                        else
                        {
                            Globals.noseDownTrimLED = false;
                            Globals.noseUpTrimLED = false;
                        }

                        tmpFlapsTarget = Globals.flapsToSimValue;
                    }

                    // Full manual speed is 60 with serialWithWiperMotor set and 80 otherwise; the
                    // switch below acts on trimTriggered codes 1 and 2.
                    float trimWheelSpeed = Globals.serialWithWiperMotor == true ? 60 : 80;

                    //manac-dependent external trim control
                    switch (trimTriggered)
                    {
                        // Code 1 drives Foreward at speed 16 for the first 250 ms, then at full
                        // speed. With flapsToSimValue above 0 the slow phase lasts 500 ms and full
                        // speed is 100. For example, 300 ms in, the wheel runs at 60 or 80 with no
                        // flaps but still at 16 with flaps.
                        case 1:
                            motorDir = DC_motorController.MotorDirection.Foreward;
                            trimWheelWasRunning = true;

                            // Special FFB ignores the 400 end stop.
                            if ((currentStabTrimPos > 400) || Globals.specialFFB_Active)
                            {
                                if (!StabTrimStopwatch.IsRunning)
                                {
                                    StabTrimStopwatch.Restart();
                                }

                                if (tmpFlapsTarget > 0)
                                {
                                    if (StabTrimStopwatch.ElapsedMilliseconds < 500)
                                    {
                                        SELDENO_ReadValues.StabTrimWheels.SetSpeed(16, DC_motorController.MotorDirection.Foreward);
                                    }
                                    else
                                    {
                                        SELDENO_ReadValues.StabTrimWheels.SetSpeed(100, DC_motorController.MotorDirection.Foreward);
                                    }
                                }
                                else
                                {
                                    if (StabTrimStopwatch.ElapsedMilliseconds < 250)
                                    {
                                        SELDENO_ReadValues.StabTrimWheels.SetSpeed(16, DC_motorController.MotorDirection.Foreward);
                                    }
                                    else
                                    {
                                        SELDENO_ReadValues.StabTrimWheels.SetSpeed(trimWheelSpeed, DC_motorController.MotorDirection.Foreward);
                                    }
                                }
                            }
                            else
                            {
                                // At the end stop the ramp timing is cleared, so trimming back off
                                // the stop starts slow again.
                                StabTrimStopwatch.Reset();
                                SELDENO_ReadValues.StabTrimWheels.Stop(DC_motorController.MotorStates.Brake);
                            }
                            break;
                        // Code 2 mirrors code 1 in the Backward direction, with the end stop at
                        // 3696.
                        case 2:
                            motorDir = DC_motorController.MotorDirection.Backward;
                            trimWheelWasRunning = true;

                            if ((currentStabTrimPos < 3696) || Globals.specialFFB_Active)
                            {
                                if (!StabTrimStopwatch.IsRunning)
                                {
                                    StabTrimStopwatch.Restart();
                                }

                                if (tmpFlapsTarget > 0)
                                {
                                    if (StabTrimStopwatch.ElapsedMilliseconds < 500)
                                    {
                                        SELDENO_ReadValues.StabTrimWheels.SetSpeed(16, DC_motorController.MotorDirection.Backward);
                                    }
                                    else
                                    {
                                        SELDENO_ReadValues.StabTrimWheels.SetSpeed(100, DC_motorController.MotorDirection.Backward);
                                    }
                                }
                                else
                                {
                                    if (StabTrimStopwatch.ElapsedMilliseconds < 250)
                                    {
                                        SELDENO_ReadValues.StabTrimWheels.SetSpeed(16, DC_motorController.MotorDirection.Backward);
                                    }
                                    else
                                    {
                                        SELDENO_ReadValues.StabTrimWheels.SetSpeed(trimWheelSpeed, DC_motorController.MotorDirection.Backward);
                                    }
                                }
                            }
                            else
                            {
                                StabTrimStopwatch.Reset();
                                SELDENO_ReadValues.StabTrimWheels.Stop(DC_motorController.MotorStates.Brake);
                            }
                            break;
                        // No command: on the first idle pass only the ramp-down stopwatch
                        // restarts, and the motor keeps its last command. For the next 700 ms it
                        // turns at speed 1 in motorDir, and after that it brakes and the ramp
                        // stopwatch is reset.
                        default:
                            if (trimWheelWasRunning)
                            {
                                trimWheelWasRunning = false;
                                RampDownStabTrimStopwatch.Restart();
                            }
                            else
                            {
                                if (RampDownStabTrimStopwatch.ElapsedMilliseconds < (700))
                                {
                                    SELDENO_ReadValues.StabTrimWheels.SetSpeed(1, motorDir);
                                }
                                else
                                {
                                    if (StabTrimStopwatch.IsRunning)
                                    {
                                        StabTrimStopwatch.Reset();
                                    }
                                    SELDENO_ReadValues.StabTrimWheels.Stop(DC_motorController.MotorStates.Brake);
                                }
                            }
                            break;
                    }
                }
                else
                {
                    lock (Globals._processValuesReadWriteSyncLock)
                    {
                        Globals.noseDownTrimLED = false;
                        Globals.noseUpTrimLED = false;
                    }
                    if (StabTrimStopwatch.IsRunning)
                    {
                        StabTrimStopwatch.Reset();
                    }
                    // Coasts rather than brakes while manual trim is disabled.
                    SELDENO_ReadValues.StabTrimWheels.Stop(DC_motorController.MotorStates.Coast);
                }
            }

            lock (Globals._processValuesReadWriteSyncLock)
            {
                // Any nonzero ground flag means on ground.
                Globals.onGroundStatus = Convert.ToBoolean(onGroundFlag);

                // For _fsType values up to 7 the brake value is doubled before the comparison, and
                // above 7 the two values are compared as they are. Example: pedal 5000 with brake
                // 3000 gives 6000 in the first case and 5000 in the second.
                if ((short)Globals._fsType <= 7)
                {
                    // Takes the larger of toe pedal and scaled brake position, so either source
                    // can command the brake.
                    if (leftBrakePedalPosition > leftBrakePosition * 2)
                    {
                        Globals.leftToeBrake = leftBrakePedalPosition;
                    }
                    else
                    {
                        Globals.leftToeBrake = (Int16)(leftBrakePosition * 2);
                    }

                    if (rightBrakePedalPosition > rightBrakePosition * 2)
                    {
                        Globals.rightToeBrake = rightBrakePedalPosition;
                    }
                    else
                    {
                        Globals.rightToeBrake = (Int16)(rightBrakePosition * 2);
                    }
                }
                else
                {
                    if (leftBrakePedalPosition > leftBrakePosition)
                    {
                        Globals.leftToeBrake = leftBrakePedalPosition;
                    }
                    else
                    {
                        Globals.leftToeBrake = leftBrakePosition;
                    }

                    if (rightBrakePedalPosition > rightBrakePosition)
                    {
                        Globals.rightToeBrake = rightBrakePedalPosition;
                    }
                    else
                    {
                        Globals.rightToeBrake = rightBrakePosition;
                    }
                }
            }

            // Runs the quadrant's own supervision after every pass, whether or not autothrottle or
            // autopilot is on.
            SELDENO_ReadValues.InternalSupervision();
        }

        /// <summary>
        /// Drains the FSUIPC write queue. It takes the count once, dequeues that many entries,
        /// writes each with the width and signedness it carries, and sends all the writes with one
        /// Process call whose result it returns. An empty queue returns true without Process,
        /// entries added during the drain wait for the next call, and widths other than 1, 2 or 4
        /// are dequeued and skipped.
        /// </summary>
        private bool writeFsuipcValuesFromTqToSim()
        {
            int dwResult = 0;
            int writeToken = 0;

            if (Globals.fsuipcWriteQueue.IsEmpty)
            {
                return true;
            }

            // Count taken once, so the loop ends even while other threads keep enqueuing.
            int QueueWriteCount = Globals.fsuipcWriteQueue.Count;

            for (int loopCtr = 0; loopCtr < QueueWriteCount; loopCtr++)
            {
                Globals.fsuipcValues tmpContainer;
                // A failed dequeue just skips that turn of the loop.
                if (Globals.fsuipcWriteQueue.TryDequeue(out tmpContainer))
                {
                    switch (tmpContainer.offsetWidth)
                    {
                        case 1:
                            // The casts truncate: a value of 300 at width 1 is written as 44.
                            Globals.Fsuipc.FSUIPC_Write(tmpContainer.offset, (byte)tmpContainer.offsetValue, ref writeToken, ref dwResult);
                            break;
                        case 2:
                            if (tmpContainer.signedValue)
                            {
                                Globals.Fsuipc.FSUIPC_Write(tmpContainer.offset, (Int16)tmpContainer.offsetValue, ref writeToken, ref dwResult);
                            }
                            else
                            {
                                Globals.Fsuipc.FSUIPC_Write(tmpContainer.offset, (UInt16)tmpContainer.offsetValue, ref writeToken, ref dwResult);
                            }
                            break;
                        case 4:
                            if (tmpContainer.signedValue)
                            {
                                Globals.Fsuipc.FSUIPC_Write(tmpContainer.offset, (Int32)tmpContainer.offsetValue, ref writeToken, ref dwResult);
                            }
                            else
                            {
                                Globals.Fsuipc.FSUIPC_Write(tmpContainer.offset, (UInt32)tmpContainer.offsetValue, ref writeToken, ref dwResult);
                            }

                            break;
                        default:
                            break;
                    }

                }
            }

            // All queued writes reach the simulator only through this Process call.
            return (Globals.Fsuipc.FSUIPC_Process(ref dwResult));

        }

        /// <summary>
        /// Sends queued text commands over the stream, each after a delay: 100 ms for commands
        /// containing Pushed or Off, 30 ms for the rest. It returns false for an empty queue or on
        /// an exception, which makes the caller sleep 20 ms, and true after a drain. The count is
        /// taken once, so later entries wait for the next call.
        /// </summary>
        private static bool writeTCP_ValuesFromTqTo_proSim(NetworkStream tcpStream)
        {
            if ((Globals.proSimWriteQueue.IsEmpty))
            {
                return false;
            }

            int QueueWriteCount = Globals.proSimWriteQueue.Count;
            string tmpElement = "";

            try
            {
                for (int loopCtr = 0; loopCtr < QueueWriteCount; loopCtr++)
                {
                    if (Globals.proSimWriteQueue.TryDequeue(out tmpElement))
                    {
                        // The delay runs before each write, so a batch of n plain commands takes
                        // at least n × 30 ms.
                        if (tmpElement.Contains("Pushed") || tmpElement.Contains("Off"))
                        {
                            System.Threading.Thread.Sleep(100);
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(30);
                        }

                        // When the stream cannot write, the command is dequeued but not sent.
                        if (tcpStream.CanWrite)
                        {
                            // ASCII gives one byte per character, so the string length equals the
                            // byte count.
                            tcpStream.Write(Encoding.ASCII.GetBytes(tmpElement), 0, tmpElement.Length);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Commands already dequeued in this batch are not sent again.
                Console.WriteLine("Can't write to TCP stream" + ex);
                return false;
            }
            return true;

        }

        /// <summary>
        /// UDP counterpart of readValuesForTQFromSim. It copies the latest datagram under its lock,
        /// then raises frame-rate, battery and parking-brake events on change or on the periodic
        /// resync, then drives levers, spoilers and the trim wheel. Globals.externalControlActive
        /// from the datagram also enables lever and trim drive without autothrottle or autopilot,
        /// and lets the spoiler lever move the spoilers. It ends with the parking-brake block and
        /// InternalSupervision.
        /// </summary>
        private void readValuesForTQFromCYRIREX()
        {
            bool apEngaged = false;
            bool autopilotEngaged = false;
            bool apEngagedTMP = false;
            byte trimTriggered = 0;
            bool parkingBrakeState = false;
            bool batteryOfAircraftOn = false;

            bool atEngaged = false;
            bool at_SwitchEngaged = false;

            ushort leftBrakePedalPosition = 0;
            ushort rightBrakePedalPosition = 0;
            ushort spoilerLeverPosition = 0;
            ushort throttlePositionLever1 = 0;
            ushort throttlePositionLever2 = 0;
            bool isSpoilerArmed = false;
            UInt32 aircraftGroundspeed = 0;
            bool onGroundFlag = false;

            bool blockParkingBrake = false;

            Int16 stabTrimPosition = 0;

            UInt32 simulatorFramerate = 0;

            FSEventArgs args = new FSEventArgs();

            // Every datagram field is copied in one hold of the lock, so the fields used below all
            // come from the same datagram.
            lock (Globals._cyrirexUDP_InterfaceReadSyncLock)
            {
                batteryOfAircraftOn = udpDatagramFromFlightdeck.AircraftBatteryState;
                blockParkingBrake = udpDatagramFromFlightdeck.BlockParkingbrake;
                parkingBrakeState = udpDatagramFromFlightdeck.ParkingBrakeLED;//the LED control signal is used for convenience
                throttlePositionLever1 = udpDatagramFromFlightdeck.ThrottleLever1MotorCommand;
                throttlePositionLever2 = udpDatagramFromFlightdeck.ThrottleLever2MotorCommand;
                spoilerLeverPosition = udpDatagramFromFlightdeck.SpoilerLeverMotorCommand;
                stabTrimPosition = udpDatagramFromFlightdeck.StabilizerTrimWheelMotorCommand;
                isSpoilerArmed = udpDatagramFromFlightdeck.SpoilerArmed;


                // Same trim source choice as on the FSUIPC path, with the yoke command taken from
                // the datagram.
                switch (Globals.TrimType)
                {
                    case Globals.ControlTypeEnum.Auto:
                    case Globals.ControlTypeEnum.Offset:
                        trimTriggered = udpDatagramFromFlightdeck.YokeTrimCommand;
                        break;
                    case Globals.ControlTypeEnum.Button:
                        trimTriggered = Globals.stabTrimYokeSwitch;
                        break;
                    case Globals.ControlTypeEnum.Axis:
                        //do nothing
                        break;
                }

                onGroundFlag = udpDatagramFromFlightdeck.AircraftOnGroundFlag;
                leftBrakePedalPosition = udpDatagramFromFlightdeck.LeftBrakePedalPosition;
                rightBrakePedalPosition = udpDatagramFromFlightdeck.RightBrakePedalPosition;
                // The frame rate arrives in hundredths: 2997 gives 29 after integer division.
                simulatorFramerate = udpDatagramFromFlightdeck.SimulatorFramerate/100;
                Globals.externalControlActive = udpDatagramFromFlightdeck.ExternalControlFlag;

                // The frame-rate event is raised while the datagram lock is held, so its handlers
                // run under that lock.
                if (frameRateOld != (int)simulatorFramerate)
                {
                    frameRateOld = (int)simulatorFramerate;
                    args.offset = 0x274;
                    args.fsValue = (int)simulatorFramerate;
                    OnFSValueChanged(args);
                }

                aircraftGroundspeed = udpDatagramFromFlightdeck.GroundSpeed;

                bool tmpATspeedModeStatus = udpDatagramFromFlightdeck.AutothrottleStatus;
                bool tmpATspeedModeStatusLic = udpDatagramFromFlightdeck.AThrSpeedModeStatus;
                bool ATTOGA_ModeIsActiveLic = udpDatagramFromFlightdeck.AThrTOGA_ModeStatus;
                bool ATN1_ModeIsActiveLic = udpDatagramFromFlightdeck.AThrN1ModeStatus;
                autopilotEngaged = udpDatagramFromFlightdeck.AutopilotStatus;
                bool VNAV_ModeIsActive = udpDatagramFromFlightdeck.AP_VNAV_ModeStatus;
                bool LVL_CHG_ModeIsActive = udpDatagramFromFlightdeck.AP_LVL_CHG_ModeStatus;

                // Autothrottle counts as engaged with the status flag plus one of TOGA, speed, N1,
                // VNAV or LVL CHG. The quadrant's engage request plays no part on this path.
                if (tmpATspeedModeStatus && (ATTOGA_ModeIsActiveLic | tmpATspeedModeStatusLic | ATN1_ModeIsActiveLic | VNAV_ModeIsActive | LVL_CHG_ModeIsActive))
                {
                    atEngaged = true;
                }
                else
                {
                    atEngaged = false;
                }
                at_SwitchEngaged = false;

            }

            lock (Globals._processValuesReadWriteSyncLock)
            {
                Globals.trimTriggered = trimTriggered;
                Globals.batteryOfAircraftOn = batteryOfAircraftOn;
                Globals.parkingBrakeSet = parkingBrakeState;

                // Ground speed arrives in hundredths: 15050 becomes 150.
                Globals.aircraftGroundspeed = (Int32)(aircraftGroundspeed/100);
            }

            // On a battery change or a resync, the decals light is set on the thread pool without
            // waiting, and an 0x3102 event carries battery in fsValue and parking brake in
            // additionalFsValue.
            if ((batteryOfAircraftOn != Convert.ToBoolean(batteryOfAircraftOnOld)) || syncFSValues)
            {
                var task = Task.Run(() => SELDENO_ReadValues.ThrottleQ_RaiseDecalsLight(Convert.ToBoolean(batteryOfAircraftOn)));

                batteryOfAircraftOnOld = Convert.ToByte(batteryOfAircraftOn);

                args.offset = 0x3102;
                args.fsValue = Convert.ToInt32(batteryOfAircraftOn);
                args.additionalFsValue = Convert.ToInt32(parkingBrakeState);
                OnFSValueChanged(args);
            }

            // A parking-brake change or resync also refreshes the decals light. The same args
            // instance still holds additionalFsValue from any battery event raised earlier in this
            // pass.
            if ((parkingBrakeState != Convert.ToBoolean(parkingBrakeLED_Old)) || syncFSValues)
            {
                var task = Task.Run(() => SELDENO_ReadValues.ThrottleQ_RaiseDecalsLight(Convert.ToBoolean(batteryOfAircraftOn)));
                var task2 =Task.Run(() => SELDENO_ReadValues.ThrottleQ_RaiseParkingBrakeLight(Convert.ToBoolean(parkingBrakeState)));

                parkingBrakeLED_Old = Convert.ToByte(parkingBrakeState);

                args.offset = 0x0BC8;
                args.fsValue = Convert.ToInt32(parkingBrakeState);
                OnFSValueChanged(args);
            }

            int tmpThrottle1Value = 0;
            int currentThrottle1Pos = 0;
            int tmpThrottle2Value = 0;
            int currentThrottle2Pos = 0;

            // Targets are command / 4, as on the FSUIPC path, taken from unsigned 16-bit commands.
            lock (Globals._processValuesReadWriteSyncLock)
            {
                Globals.throttleLever1MotorCommand = throttlePositionLever1;
                tmpThrottle1Value = Globals.throttleLever1MotorCommand / 4;
                currentThrottle1Pos = SELDENO_ReadValues.Throttle1Lever.CorrectedPos(SELDENO_ReadValues.Throttle1Lever.RawLeverPosition);
                Globals.throttleLever2MotorCommand = throttlePositionLever2; 
                tmpThrottle2Value = Globals.throttleLever2MotorCommand / 4;
                currentThrottle2Pos = SELDENO_ReadValues.Throttle2Lever.CorrectedPos(SELDENO_ReadValues.Throttle2Lever.RawLeverPosition);

                apEngaged = Convert.ToBoolean(atEngaged) || Convert.ToBoolean(at_SwitchEngaged);
                Globals.autoThrottleActive = apEngaged;
                apEngagedTMP = Globals.autoThrottleActiveTMP;
            }

            // Unlike the FSUIPC path, external control alone also drives the levers.
            if (apEngaged|apEngagedTMP|Globals.externalControlActive)
            {

                bool cutOffLever1 = false;
                bool cutOffLever2 = false;

                if (!AutothrottleEngagedStopwatch.IsRunning)
                {
                    AutothrottleEngagedStopwatch.Restart();
                }


                // Wider gain bands than the FSUIPC path: below 1000 conservative, 1000 to 1599
                // medium, 1600 and above full.
                int absDifference1 = Math.Abs(tmpThrottle1Value - currentThrottle1Pos);
                if (absDifference1 < 1000)
                {
                    SELDENO_ReadValues.Throttle1Lever.SetConservative();
                }
                else if (absDifference1 < 1600)
                {
                    SELDENO_ReadValues.Throttle1Lever.SetMedium();
                }
                else
                {
                    SELDENO_ReadValues.Throttle1Lever.SetFull();
                }

                float _throttleSetpoint1 = (float)SELDENO_ReadValues.Throttle1Lever.Govenor(tmpThrottle1Value, currentThrottle1Pos, ref cutOffLever1, ref SELDENO_ReadValues.Throttle1Lever.motorCondition);
                if ((Globals.lever1MovedByUser = SELDENO_ReadValues.Throttle1Lever.DetectUserInput(tmpThrottle1Value, currentThrottle1Pos, SELDENO_ReadValues.Throttle1Lever.motorCondition, startMeasureLever1))
                    && (AutothrottleEngagedStopwatch.ElapsedMilliseconds > 1000)
                    && Globals.manualThrottleDisconnectsAutothrottleOption)
                {
                    startMeasureLever1 = false;
                    atCutOfftimeElapsed = false;
                    ThrottleStopwatch.Restart();
                    // In the air a hand move here also sets Globals._throttleOverrideCmd, which is
                    // cleared again when the 7000 ms pause ends.
                    if (onGroundFlag)
                    {
                        SELDENO_ReadValues.ThrottleQ_RaiseAutoThrottleDisconnect(true);
                    }
                    else
                    {
                        Globals._throttleOverrideCmd = true;
                        SELDENO_ReadValues.SuspendAutoThrottle = true;
                    }
                }

                if (ThrottleStopwatch.ElapsedMilliseconds > 7000)
                {
                    startMeasureLever1 = true;
                    atCutOfftimeElapsed = true;
                    ThrottleStopwatch.Stop();
                    if (!onGroundFlag)
                    {
                        Globals._throttleOverrideCmd = false;
                        SELDENO_ReadValues.SuspendAutoThrottle = false;
                    }
                }

                if (!cutOffLever1 && atCutOfftimeElapsed)
                {
                    if (_throttleSetpoint1 < 0)
                    {
                        SELDENO_ReadValues.Throttle1Lever.SetSpeed(_throttleSetpoint1, DC_motorController.MotorDirection.Foreward);
                    }
                    else
                    {
                        SELDENO_ReadValues.Throttle1Lever.SetSpeed(_throttleSetpoint1, DC_motorController.MotorDirection.Backward);
                    }
                }
                else
                {
                    SELDENO_ReadValues.Throttle1Lever.Coasting();
                    SELDENO_ReadValues.Throttle1Lever.SetSpeed(0.0f, DC_motorController.MotorDirection.Foreward);     //reset stick to zero to force kickof of the lever with overshoot
                }

                // absDifference1 is reused for lever 2, with the same bands.
                absDifference1 = Math.Abs(tmpThrottle2Value - currentThrottle2Pos);
                if (absDifference1 < 1000)
                {
                    SELDENO_ReadValues.Throttle2Lever.SetConservative();
                }
                else if (absDifference1 < 1600)
                {
                    SELDENO_ReadValues.Throttle2Lever.SetMedium();
                }
                else
                {
                    SELDENO_ReadValues.Throttle2Lever.SetFull();
                }

                float _throttleSetpoint2 = (float)SELDENO_ReadValues.Throttle2Lever.Govenor(tmpThrottle2Value, currentThrottle2Pos, ref cutOffLever2, ref SELDENO_ReadValues.Throttle2Lever.motorCondition);
                if ((Globals.lever2MovedByUser = SELDENO_ReadValues.Throttle2Lever.DetectUserInput(tmpThrottle2Value, currentThrottle2Pos, SELDENO_ReadValues.Throttle2Lever.motorCondition, startMeasureLever2))
                    && (AutothrottleEngagedStopwatch.ElapsedMilliseconds > 1000)
                    && Globals.manualThrottleDisconnectsAutothrottleOption)
                {
                    startMeasureLever2 = false;
                    atCutOfftimeElapsed = false;
                    ThrottleStopwatch.Restart();
                    if (onGroundFlag)
                    {
                        SELDENO_ReadValues.ThrottleQ_RaiseAutoThrottleDisconnect(true);
                    }
                    else
                    {
                        Globals._throttleOverrideCmd = true;
                        SELDENO_ReadValues.SuspendAutoThrottle = true;
                    }
                }

                if (ThrottleStopwatch.ElapsedMilliseconds > 7000)
                {
                    startMeasureLever2 = true; 
                    atCutOfftimeElapsed = true;
                    ThrottleStopwatch.Stop();
                    if (!onGroundFlag)
                    {
                        Globals._throttleOverrideCmd = false;
                        SELDENO_ReadValues.SuspendAutoThrottle = false;
                    }
                }

                if (!cutOffLever2 && atCutOfftimeElapsed)
                {
                    if (_throttleSetpoint2 < 0)
                    {
                        SELDENO_ReadValues.Throttle2Lever.SetSpeed(_throttleSetpoint2, DC_motorController.MotorDirection.Foreward);
                    }
                    else
                    {
                        SELDENO_ReadValues.Throttle2Lever.SetSpeed(_throttleSetpoint2, DC_motorController.MotorDirection.Backward);
                    }
                }
                else
                {
                    SELDENO_ReadValues.Throttle2Lever.Coasting();
                    SELDENO_ReadValues.Throttle2Lever.SetSpeed(0.0f, DC_motorController.MotorDirection.Foreward);     //reset stick to zero to force kickof of the lever with overshoot
                }
            }
            else
            {
                // Same release as on the FSUIPC path: both levers coast and the measuring flags
                // clear.
                if (AutothrottleEngagedStopwatch.IsRunning)
                {
                    AutothrottleEngagedStopwatch.Reset();
                }

                SELDENO_ReadValues.Throttle1Lever.SetSpeed(0.0f, DC_motorController.MotorDirection.Foreward);     //reset stick to zero to force kickof of the lever with overshoot
                SELDENO_ReadValues.Throttle1Lever.Coasting();
                Globals.lever1MovedByUser = false;
                startMeasureLever1 = false;
                SELDENO_ReadValues.Throttle1Lever.DetectUserInput(tmpThrottle1Value, currentThrottle1Pos, SELDENO_ReadValues.Throttle1Lever.motorCondition, startMeasureLever1);
                SELDENO_ReadValues.Throttle2Lever.SetSpeed(0.0f, DC_motorController.MotorDirection.Foreward);     //reset stick to zero to force kickof of the lever with overshoot
                SELDENO_ReadValues.Throttle2Lever.Coasting();
                Globals.lever2MovedByUser = false;
                startMeasureLever2 = false;
                SELDENO_ReadValues.Throttle2Lever.DetectUserInput(tmpThrottle2Value, currentThrottle2Pos, SELDENO_ReadValues.Throttle2Lever.motorCondition, startMeasureLever2);
            }

            lock (Globals._processValuesReadWriteSyncLock)
            {
                Globals.spoilerArmed = Convert.ToBoolean(isSpoilerArmed);
            }

            // The spoilers follow the lever only under external control: below 1000 they retract,
            // above 15383 they deploy fully with 4095, and in between no command is sent.
            if(Globals.externalControlActive)
            {   
                if(spoilerLeverPosition < 1000)
                {
                    //no lever input
                    SELDENO_ReadValues.ThrottleQ_RetractSpoilers();
                }
                else if (spoilerLeverPosition > (15383))
                {
                    //ground spoilers requested
                    SELDENO_ReadValues.ThrottleQ_DeploySpoilers(4095);
                }
            }

            bool cutOffStabTrimWheel = false;
            float _stabTrimWheelSetpoint = 0;
            float tmpStabTrimValue = 0;
            int currentStabTrimPos = 0;
            int stabTrimPositionCorrected = 0;
            bool isManElecNormal = false;

            lock (Globals._processValuesReadWriteSyncLock)
            {
              Globals.stabTrimMotorCommand = stabTrimPosition;

              // Fixed linear scale for this feed: correctionFactor is 30000 / 4095, about 7.33, so
              // -15000 maps to 0, 0 to about 2048 and 15000 to 4095.
              const float stabTrimRange = 4095;
              const float minStabTrimMotorCommand = -15000;
              const float highResolutionMotor = 30000;

              float correctionFactor = Math.Abs(highResolutionMotor)/stabTrimRange;
              tmpStabTrimValue = (Globals.stabTrimMotorCommand - minStabTrimMotorCommand) / correctionFactor;

              // Clamped to 0..4095 like the FSUIPC targets.
              if (tmpStabTrimValue < 0)
              {
                  tmpStabTrimValue = 0;
              }
              else
              {
                  if (tmpStabTrimValue > 4095)
                  {
                      tmpStabTrimValue = 4095;
                  }
              }
              currentStabTrimPos = Globals.stabTrimResistorPosition;
              stabTrimPositionCorrected = Globals.stabTrimResistorPositionCorrected;
              isManElecNormal = Globals.stabTrimManElecNormalSwitch;

              if (autopilotEngaged)
              {
                  Globals.autopilotEngagementStatus = true;
              }
              else
              {
                  Globals.autopilotEngagementStatus = false;
              }
            }

            // External control runs the wheel from the trim command even when the autopilot is
            // off.
            if ((autopilotEngaged && !Globals.autopilotTrimInhibit) || Globals.externalControlActive)
            {
                if (!AutopilotEngagedStopwatch.IsRunning)
                {
                    AutopilotEngagedStopwatch.Restart();
                }

                if ((int)Math.Abs(tmpStabTrimValue - currentStabTrimPos) < 800)
                {
                    SELDENO_ReadValues.StabTrimWheels.SetConservative();
                }
                else
                {
                    SELDENO_ReadValues.StabTrimWheels.SetFull();
                }

                // Governor and user detection use the corrected position; the gain choice and the
                // end stops use the raw one.
                _stabTrimWheelSetpoint = (float)SELDENO_ReadValues.StabTrimWheels.Govenor((int)tmpStabTrimValue, stabTrimPositionCorrected, ref cutOffStabTrimWheel, ref SELDENO_ReadValues.StabTrimWheels.motorCondition);

                if (Globals.manualTrimDisconnectsAutopilotOption)
                {
                    startMeasureStabTrimWheel = true;
                }

                if ((SELDENO_ReadValues.StabTrimWheels.DetectUserInput((int)tmpStabTrimValue, stabTrimPositionCorrected, SELDENO_ReadValues.StabTrimWheels.motorCondition, startMeasureStabTrimWheel))
                && (AutopilotEngagedStopwatch.ElapsedMilliseconds > 2000)
                && Globals.manualTrimDisconnectsAutopilotOption
                )
                {
                    SELDENO_ReadValues.ThrottleQ_RaiseAutopilotDisconnect(true, autopilotEngaged);
                }


                if (!cutOffStabTrimWheel)
                {
                    // Same 400 and 3696 end stops as on the FSUIPC path.
                    if (_stabTrimWheelSetpoint < 0)
                    {
                        if (currentStabTrimPos > 400)
                        {
                            SELDENO_ReadValues.StabTrimWheels.SetSpeed(_stabTrimWheelSetpoint, DC_motorController.MotorDirection.Foreward);
                        }
                        else
                        {
                            SELDENO_ReadValues.StabTrimWheels.Stop(DC_motorController.MotorStates.Brake);
                        }
                    }
                    else
                    {
                        if (currentStabTrimPos < 3696)
                        {
                            SELDENO_ReadValues.StabTrimWheels.SetSpeed(_stabTrimWheelSetpoint, DC_motorController.MotorDirection.Backward);
                        }
                        else
                        {
                            SELDENO_ReadValues.StabTrimWheels.Stop(DC_motorController.MotorStates.Brake);
                        }
                    }
                }
                else
                {
                    SELDENO_ReadValues.StabTrimWheels.Stop(DC_motorController.MotorStates.Brake);
                }

            }
            else
            {
                startMeasureStabTrimWheel = false;
                SELDENO_ReadValues.StabTrimWheels.DetectUserInput((int)tmpStabTrimValue, currentStabTrimPos, SELDENO_ReadValues.StabTrimWheels.motorCondition, startMeasureStabTrimWheel);

                if (AutopilotEngagedStopwatch.IsRunning)
                {
                    AutopilotEngagedStopwatch.Reset();
                }

                int tmpFlapsTarget = 0;

                // Manual trim on this path does not depend on aircraft power.
                if (isManElecNormal)
                {

                    lock (Globals._processValuesReadWriteSyncLock)
                    {

                    //manac-dependent external trim control
                    if (trimTriggered == Globals.trimDownValue)
                    {
                        Globals.noseDownTrimLED = true;
                        Globals.noseUpTrimLED = false;
                    }
                    else if (trimTriggered == Globals.trimUpValue)
                    {
                        Globals.noseDownTrimLED = false;
                        Globals.noseUpTrimLED = true;
                    }
                    else
                    {
                        Globals.noseDownTrimLED = false;
                        Globals.noseUpTrimLED = false;
                    }

                        tmpFlapsTarget = Globals.flapsToSimValue;
                    }

                    //manac-dependent external trim control
                    switch (trimTriggered)
                    {
                        // Code 1 ramp: minMotorSpeeds[2] + 0.1 for 200 ms, then + 10 until 500 ms,
                        // then 80, or 100 with flapsToSimValue above 0. For example, 350 ms in,
                        // the wheel runs at minMotorSpeeds[2] + 10.
                        case 1:
                            if (currentStabTrimPos > 400)
                            {
                                if (!StabTrimStopwatch.IsRunning)
                                {
                                    StabTrimStopwatch.Start();
                                }

                                if (tmpFlapsTarget > 0)
                                {
                                    if (StabTrimStopwatch.ElapsedMilliseconds < 200)
                                    {
                                        SELDENO_ReadValues.StabTrimWheels.SetSpeed(Globals.minMotorSpeeds[2] + 0.1f, DC_motorController.MotorDirection.Foreward);
                                    }
                                    else if (StabTrimStopwatch.ElapsedMilliseconds < 500)
                                    {
                                        SELDENO_ReadValues.StabTrimWheels.SetSpeed(Globals.minMotorSpeeds[2] + 10, DC_motorController.MotorDirection.Foreward);
                                    }
                                    else
                                    {
                                        SELDENO_ReadValues.StabTrimWheels.SetSpeed(100, DC_motorController.MotorDirection.Foreward);
                                    }
                                }
                                else
                                {
                                    if (StabTrimStopwatch.ElapsedMilliseconds < 200)
                                    {
                                        SELDENO_ReadValues.StabTrimWheels.SetSpeed(Globals.minMotorSpeeds[2] + 0.1f, DC_motorController.MotorDirection.Foreward);
                                    }
                                    else if (StabTrimStopwatch.ElapsedMilliseconds < 500)
                                    {
                                        SELDENO_ReadValues.StabTrimWheels.SetSpeed(Globals.minMotorSpeeds[2] + 10, DC_motorController.MotorDirection.Foreward);
                                    }
                                    else
                                    {
                                        SELDENO_ReadValues.StabTrimWheels.SetSpeed(80, DC_motorController.MotorDirection.Foreward);
                                    }
                                }
                            }
                            else
                            {
                                StabTrimStopwatch.Reset();
                                SELDENO_ReadValues.StabTrimWheels.Stop(DC_motorController.MotorStates.Brake);
                            }
                            break;
                        // Code 2 ramps more slowly: the slow phase lasts to 500 ms and the middle
                        // phase to 1000 ms, whatever the flaps value.
                        case 2:
                            if (currentStabTrimPos < 3696)
                            {
                                if (!StabTrimStopwatch.IsRunning)
                                {
                                    StabTrimStopwatch.Start();
                                }

                                if (tmpFlapsTarget > 0)
                                {
                                    if (StabTrimStopwatch.ElapsedMilliseconds < 500)
                                    {
                                        SELDENO_ReadValues.StabTrimWheels.SetSpeed(Globals.minMotorSpeeds[2] + 0.1f, DC_motorController.MotorDirection.Backward);
                                    }
                                    else if (StabTrimStopwatch.ElapsedMilliseconds < 1000)
                                    {
                                        SELDENO_ReadValues.StabTrimWheels.SetSpeed(Globals.minMotorSpeeds[2] + 10, DC_motorController.MotorDirection.Backward);
                                    }
                                    else
                                    {
                                        SELDENO_ReadValues.StabTrimWheels.SetSpeed(100, DC_motorController.MotorDirection.Backward);
                                    }
                                }
                                else
                                {
                                    if (StabTrimStopwatch.ElapsedMilliseconds < 500)
                                    {
                                        SELDENO_ReadValues.StabTrimWheels.SetSpeed(Globals.minMotorSpeeds[2] + 0.1f, DC_motorController.MotorDirection.Backward);
                                    }
                                    else if (StabTrimStopwatch.ElapsedMilliseconds < 1000)
                                    {
                                        SELDENO_ReadValues.StabTrimWheels.SetSpeed(Globals.minMotorSpeeds[2] + 10, DC_motorController.MotorDirection.Backward);
                                    }
                                    else
                                    {
                                        SELDENO_ReadValues.StabTrimWheels.SetSpeed(80, DC_motorController.MotorDirection.Backward);
                                    }
                                }
                            }
                            else
                            {
                                StabTrimStopwatch.Reset();
                                SELDENO_ReadValues.StabTrimWheels.Stop(DC_motorController.MotorStates.Brake);
                            }
                            break;
                        // No command brakes at once; this path has no ramp-down.
                        default:
                            if (StabTrimStopwatch.IsRunning)
                            {
                                StabTrimStopwatch.Reset();
                            }
                            SELDENO_ReadValues.StabTrimWheels.Stop(DC_motorController.MotorStates.Brake);
                            break;
                    }
                }
                else
                {
                    lock (Globals._processValuesReadWriteSyncLock)
                    {
                        Globals.noseDownTrimLED = false;
                        Globals.noseUpTrimLED = false;
                    }
                    if (StabTrimStopwatch.IsRunning)
                    {
                        StabTrimStopwatch.Reset();
                    }
                    SELDENO_ReadValues.StabTrimWheels.Stop(DC_motorController.MotorStates.Coast);
                }
            }

            lock (Globals._processValuesReadWriteSyncLock)
            {
                Globals.onGroundStatus = Convert.ToBoolean(onGroundFlag);

                // Brake pedals arrive as unsigned 16-bit values. They are doubled and cast for
                // _fsType up to 7 and passed through otherwise, so 8000 becomes 16000 in the first
                // case.
                if ((short)Globals._fsType <= 7)
                {
                    Globals.leftToeBrake = (Int16)(leftBrakePedalPosition * 2);
                    Globals.rightToeBrake = (Int16)(rightBrakePedalPosition * 2);
                }
                else
                {
                    Globals.leftToeBrake = Convert.ToInt16(leftBrakePedalPosition);
                    Globals.rightToeBrake = Convert.ToInt16(rightBrakePedalPosition);
                }
            }

            // The parking-brake block follows the datagram flag only while the UDP link is marked
            // active.
            if (Globals.cyrirexUDP_InterfaceActive)
            {
                if (blockParkingBrake)
                {
                    SELDENO_ReadValues.ThrottleQ_BlockParkingBrake(SELDENO_ReadValues.ParkingBrakeStateEnum.Applied);
                }
                else
                {
                    SELDENO_ReadValues.ThrottleQ_BlockParkingBrake(SELDENO_ReadValues.ParkingBrakeStateEnum.Released);
                }
            }
            SELDENO_ReadValues.InternalSupervision();
        }

        /// <summary>
        /// Fetches the same slots as readValuesForTQFromSim and works out autothrottle and
        /// autopilot state with the same per-type rules. It then writes the lever, spoiler and trim
        /// commands, plus the two states, into the outgoing TQ_NG datagram payload under its lock.
        /// It drives no motor, and its only events are the autothrottle-switch changes. IFly and
        /// ProSim737 leave both states false.
        /// </summary>
        private void readValuesForTQ_NG(ref int[] SELDENOReadToken)
        {
            byte batteryOfAircraftOn = 0;
            byte apEngaged_Annunciator = 0;
            byte atEngaged = 0;
            byte at_SwitchEngaged = 0;
            Int16 parkingBrakeState = 0;
            Int16 throttlePositionLever1 = 0;
            Int16 throttlePositionLever2 = 0;
            Int16 stabTrimPosition = 0;
            Int32 spoilerPosition = 0;
            bool autothrottleActive = false;
            FSEventArgs args = new FSEventArgs();

            lock (Globals._fsuipcReadWriteSyncLock)
            {
                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[0], ref batteryOfAircraftOn);
                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[1], ref parkingBrakeState);
                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[2], ref throttlePositionLever1);
                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[3], ref throttlePositionLever2);
                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[4], ref spoilerPosition);
                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[5], ref stabTrimPosition);

                switch (Globals.AvionicsType)
                {
                    case Globals.AvionicsTypeEnum.None:
                        switch (Globals.AddOnType)
                        {
                            case Globals.AddOnTypeEnum.None:
                            case Globals.AddOnTypeEnum.JetstreamProSim737:
                            case Globals.AddOnTypeEnum.X_737:
                            case Globals.AddOnTypeEnum.IXEG737:
                                Int32 TMP_AutothrottleArmed = 0;
                                Int32 TMP_AirspeedHold = 0;
                                Int32 TMP_MachHold = 0;
                                Int32 TMP_Toga = 0;
                                Int32 TMP_RpmHold = 0;
                                Int32 TMP_AutopilotMaster = 0;

                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[6], ref TMP_AutothrottleArmed);
                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[18], ref TMP_AirspeedHold);
                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[19], ref TMP_MachHold);
                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[24], ref TMP_Toga);
                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[25], ref TMP_RpmHold);

                                if ((TMP_AutothrottleArmed > 0) && ((TMP_Toga > 0) || (TMP_AirspeedHold > 0) || (TMP_MachHold > 0) || (TMP_RpmHold > 0)))
                                {
                                    atEngaged = 1;
                                }
                                else
                                {
                                    atEngaged = 0;
                                }

                                at_SwitchEngaged = 0;

                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[8], ref TMP_AutopilotMaster);     //Autopilot Offset
                                apEngaged_Annunciator = (byte)TMP_AutopilotMaster;
                                break;
                            case Globals.AddOnTypeEnum.IFly:
                                break;
                            case Globals.AddOnTypeEnum.PMDG737:
                                byte TMP_CmdFlag = 0;
                                byte TMP_TO_GA_Thrust_ModeIsActive = 0;
                                byte TMP_CLB_CON_ModeIsActive = 0;
                                byte TMP_N1_ModeIsActive = 0;
                                byte TMP_VNAV_ModeIsActive = 0;
                                byte TMP_VNAVengaged = 0;
                                byte TMP_AT_SwitchEngaged = 0;

                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[6], ref TMP_AT_SwitchEngaged);
                                // Here _processValuesReadWriteSyncLock is taken while
                                // _fsuipcReadWriteSyncLock is held, so the FSUIPC lock comes
                                // first.
                                lock (Globals._processValuesReadWriteSyncLock)
                                {
                                    Globals.AT_SwitchEngaged = TMP_AT_SwitchEngaged;
                                }

                                //present autothrottle state detection
                                if (TMP_AT_SwitchEngaged != pmdgAT_SwitchEngagedOld)
                                {
                                    //check for change
                                    pmdgAT_SwitchEngagedOld = TMP_AT_SwitchEngaged;

                                    args.offset = 0x6535;
                                    args.fsValue = TMP_AT_SwitchEngaged;

                                    OnFSValueChanged(args);
                                }

                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[18], ref TMP_TO_GA_Thrust_ModeIsActive);
                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[19], ref TMP_CLB_CON_ModeIsActive);
                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[20], ref TMP_N1_ModeIsActive);
                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[26], ref TMP_VNAV_ModeIsActive);

                                if (SELDENO_ReadValues.ThrottleQ_ATEngagementFlipFlop == SELDENO_ReadValues.FlipFlopEnum.Set)
                                {
                                    TMP_VNAVengaged = 1;
                                }
                                else
                                {
                                    TMP_VNAVengaged = 0;
                                }
                                if (TMP_AT_SwitchEngaged > 0)
                                {
                                    if ((TMP_VNAV_ModeIsActive > 0) || (TMP_VNAVengaged > 0) || (TMP_TO_GA_Thrust_ModeIsActive > 0) || (TMP_CLB_CON_ModeIsActive > 0) || (TMP_N1_ModeIsActive > 0))
                                    {
                                        atEngaged = 1;
                                    }
                                }

                                if ((TMP_TO_GA_Thrust_ModeIsActive > 0) || (TMP_CLB_CON_ModeIsActive > 0) || (TMP_N1_ModeIsActive > 0) || (TMP_VNAV_ModeIsActive > 0))
                                {
                                    SELDENO_ReadValues.ThrottleQ_ATEngagementFlipFlop = SELDENO_ReadValues.FlipFlopEnum.Reset;
                                }

                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[8], ref TMP_CmdFlag);    //Check for Autopilotengagement PMDG737NG
                                apEngaged_Annunciator += TMP_CmdFlag;
                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[15], ref TMP_CmdFlag);   //Check for CMD_A
                                apEngaged_Annunciator += TMP_CmdFlag;
                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[16], ref TMP_CmdFlag);   //Check for CMD_B
                                apEngaged_Annunciator += TMP_CmdFlag;
                                Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[17], ref TMP_CmdFlag);   //Check for CMD_C
                                apEngaged_Annunciator += TMP_CmdFlag;
                                break;
                        }
                        break;
                    case Globals.AvionicsTypeEnum.SimAvionics:
                        Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[6], ref atEngaged);
                        at_SwitchEngaged = 0;
                        Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[8], ref apEngaged_Annunciator);
                        break;
                    case Globals.AvionicsTypeEnum.ProjectMagenta:
                        short tmpSwitchValue = 0;
                        Globals.Fsuipc.FSUIPC_Get(ref SELDENOReadToken[6], ref tmpSwitchValue);
                        bool StandardEngaged = Convert.ToBoolean(tmpSwitchValue & 0x4000);
                        bool AutothrottleEngaged = Convert.ToBoolean(tmpSwitchValue & 0x0800);   // determines AT-LED or at_SwitchEngaged
                        bool NavvaleriEngaged = Convert.ToBoolean(tmpSwitchValue & 0x0400);
                        bool F2Pressed = Convert.ToBoolean(tmpSwitchValue & 0x0200);
                        bool F1Pressed = Convert.ToBoolean(tmpSwitchValue & 0x0100);
                        bool DontEngaged = false;
                        bool AlterdEngaged = Convert.ToBoolean(tmpSwitchValue & 0x2003);  // determines AP-LED or apEngaged

                        Globals.AT_SwitchEngaged = Convert.ToByte(AutothrottleEngaged);
                        if (AutothrottleEngaged != projectMagentaAT_SwitchEngagedOld)
                        {
                            //check for change
                            projectMagentaAT_SwitchEngagedOld = AutothrottleEngaged;

                            args.offset = 0x4F0;
                            args.fsValue = Convert.ToInt32(AutothrottleEngaged);

                            OnFSValueChanged(args);
                        }

                        if (SELDENO_ReadValues.ThrottleQ_ATEngagementFlipFlop == SELDENO_ReadValues.FlipFlopEnum.Set)
                        {
                            DontEngaged = true;
                        }
                        else
                        {
                            DontEngaged = false;
                        }

                        if (AutothrottleEngaged && (NavvaleriEngaged | DontEngaged | F2Pressed | F1Pressed | StandardEngaged))
                        {
                            atEngaged = 1;
                        }
                        else
                        {
                            atEngaged = 0;
                        }

                        at_SwitchEngaged = 0;

                        if (AlterdEngaged)
                        {
                            apEngaged_Annunciator = 1;
                        }
                        else
                        {
                            apEngaged_Annunciator = 0;
                        }
                        if (NavvaleriEngaged | F1Pressed | F2Pressed | StandardEngaged)
                        {
                            SELDENO_ReadValues.ThrottleQ_ATEngagementFlipFlop = SELDENO_ReadValues.FlipFlopEnum.Reset;
                        }
                        break;
                    case Globals.AvionicsTypeEnum.ProSim737:
                        break;
                }
            }

            // Same OR as in the other readers; at_SwitchEngaged stays 0 in every branch.
            autothrottleActive = Convert.ToBoolean(atEngaged) || Convert.ToBoolean(at_SwitchEngaged);

            // The payload is written under the TQ_NG lock, so all six fields change together.
            lock (Globals._tqNG_UDP_InterfaceWriteSyncLock)
            {
                SELDENO_ReadValues.udpTxDatagramToTQ.udpTxPayload.UdpTxAutothrottleActive = autothrottleActive;
                SELDENO_ReadValues.udpTxDatagramToTQ.udpTxPayload.UdpTxAutopilotActive = Convert.ToBoolean(apEngaged_Annunciator);
                // Lever and trim commands go out as read, without the divide-by-4 or the 0..4095
                // scaling used for local drive.
                SELDENO_ReadValues.udpTxDatagramToTQ.udpTxPayload.UdpTxThrottleLever1MotorCommand = throttlePositionLever1;
                SELDENO_ReadValues.udpTxDatagramToTQ.udpTxPayload.UdpTxThrottleLever2MotorCommand = throttlePositionLever2;
                SELDENO_ReadValues.udpTxDatagramToTQ.udpTxPayload.UdpTxSpoilerLeverMotorCommand = Convert.ToInt16(spoilerPosition);
                SELDENO_ReadValues.udpTxDatagramToTQ.udpTxPayload.UdpTxStabilizerTrimWheelMotorCommand = stabTrimPosition;
            }
        }

        /// <summary>
        /// Piecewise-linear map from the raw IFly trim command to the wheel scale, in 15 bands of
        /// 273 units (15 × 273 = 4095). Band i maps command c to (c − B) / s + 273·i, where B is
        /// the band's base value and s its span divided by 273. Each base plus its span equals the
        /// next base, running from -13622 up to 14932. The result is not clamped here; the caller
        /// clamps it.
        /// </summary>
        public static float calculateTrimFor_iFly(int stabtrimCommand)
        {
            //always gives in range 0 to 4095

            float tmpTrimOut = 0;
            float tmpStabTrimOffset = 0;

            // Bands are chosen by the upper thresholds in these tests, lowest first, and each
            // branch applies its own band's formula.
            if (stabtrimCommand <= -10368)
            {
                float tmpStabTrimSlope = Math.Abs(3822) / 273.0f;
                float stabTrimStepToTrim = -13622 - (tmpStabTrimSlope * 0 * 273.0f);
                if (tmpStabTrimSlope > 0)
                {
                    tmpStabTrimOffset = (stabtrimCommand - stabTrimStepToTrim) / tmpStabTrimSlope;
                }
                tmpTrimOut = tmpStabTrimOffset;
            }
            else if (stabtrimCommand <= -6978)
            {
                float tmpStabTrimSlope = Math.Abs(3033) / 273.0f;
                float stabTrimStepToTrim = -9800 - (tmpStabTrimSlope * 1 * 273.0f);
                if (tmpStabTrimSlope > 0)
                {
                    tmpStabTrimOffset = (stabtrimCommand - stabTrimStepToTrim) / tmpStabTrimSlope;
                }
                tmpTrimOut = tmpStabTrimOffset;
            }
            else if (stabtrimCommand <= -3597)
            {
                float tmpStabTrimSlope = Math.Abs(4187) / 273.0f;
                float stabTrimStepToTrim = -6767 - (tmpStabTrimSlope * 2 * 273.0f);
                if (tmpStabTrimSlope > 0)
                {
                    tmpStabTrimOffset = (stabtrimCommand - stabTrimStepToTrim) / tmpStabTrimSlope;
                }
                tmpTrimOut = tmpStabTrimOffset;
            }
            else if (stabtrimCommand <= -268)
            {
                float tmpStabTrimSlope = Math.Abs(2908) / 273.0f;
                float stabTrimStepToTrim = -2580 - (tmpStabTrimSlope * 3 * 273.0f);
                if (tmpStabTrimSlope > 0)
                {
                    tmpStabTrimOffset = (stabtrimCommand - stabTrimStepToTrim) / tmpStabTrimSlope;
                }
                tmpTrimOut = tmpStabTrimOffset;
            }
            else if (stabtrimCommand <= 2884)
            {
                // Example: 1000 falls in band 4 (base 328, span 3007), giving (1000 − 328) / (3007
                // / 273) + 1092 ≈ 61 + 1092 = 1153.
                float tmpStabTrimSlope = Math.Abs(3007) / 273.0f;
                float stabTrimStepToTrim = 328 - (tmpStabTrimSlope * 4 * 273.0f);
                if (tmpStabTrimSlope > 0)
                {
                    tmpStabTrimOffset = (stabtrimCommand - stabTrimStepToTrim) / tmpStabTrimSlope;
                }
                tmpTrimOut = tmpStabTrimOffset;
            }
            else if (stabtrimCommand <= 6241)
            {
                float tmpStabTrimSlope = Math.Abs(3145) / 273.0f;
                float stabTrimStepToTrim = 3335 - (tmpStabTrimSlope * 5 * 273.0f);
                if (tmpStabTrimSlope > 0)
                {
                    tmpStabTrimOffset = (stabtrimCommand - stabTrimStepToTrim) / tmpStabTrimSlope;
                }
                tmpTrimOut = tmpStabTrimOffset;
            }
            else if (stabtrimCommand <= 8417)
            {
                float tmpStabTrimSlope = Math.Abs(2161) / 273.0f;
                float stabTrimStepToTrim = 6480 - (tmpStabTrimSlope * 6 * 273.0f);
                if (tmpStabTrimSlope > 0)
                {
                    tmpStabTrimOffset = (stabtrimCommand - stabTrimStepToTrim) / tmpStabTrimSlope;
                }
                tmpTrimOut = tmpStabTrimOffset;
            }
            else if (stabtrimCommand <= 9253)
            {
                float tmpStabTrimSlope = Math.Abs(612) / 273.0f;
                float stabTrimStepToTrim = 8641 - (tmpStabTrimSlope * 7 * 273.0f);
                if (tmpStabTrimSlope > 0)
                {
                    tmpStabTrimOffset = (stabtrimCommand - stabTrimStepToTrim) / tmpStabTrimSlope;
                }
                tmpTrimOut = tmpStabTrimOffset;
            }
            else if (stabtrimCommand <= 10122)
            {
                float tmpStabTrimSlope = Math.Abs(869) / 273.0f;
                float stabTrimStepToTrim = 9253 - (tmpStabTrimSlope * 8 * 273.0f);
                if (tmpStabTrimSlope > 0)
                {
                    tmpStabTrimOffset = (stabtrimCommand - stabTrimStepToTrim) / tmpStabTrimSlope;
                }
                tmpTrimOut = tmpStabTrimOffset;
            }
            else if (stabtrimCommand <= 10872)
            {
                float tmpStabTrimSlope = Math.Abs(750) / 273.0f;
                float stabTrimStepToTrim = 10122 - (tmpStabTrimSlope * 9 * 273.0f);
                if (tmpStabTrimSlope > 0)
                {
                    tmpStabTrimOffset = (stabtrimCommand - stabTrimStepToTrim) / tmpStabTrimSlope;
                }
                tmpTrimOut = tmpStabTrimOffset;
            }
            else if (stabtrimCommand <= 11696)
            {
                float tmpStabTrimSlope = Math.Abs(824) / 273.0f;
                float stabTrimStepToTrim = 10872 - (tmpStabTrimSlope * 10 * 273.0f);
                if (tmpStabTrimSlope > 0)
                {
                    tmpStabTrimOffset = (stabtrimCommand - stabTrimStepToTrim) / tmpStabTrimSlope;
                }
                tmpTrimOut = tmpStabTrimOffset;
            }
            else if (stabtrimCommand <= 12385)
            {
                float tmpStabTrimSlope = Math.Abs(689) / 273.0f;
                float stabTrimStepToTrim = 11696 - (tmpStabTrimSlope * 11 * 273.0f);
                if (tmpStabTrimSlope > 0)
                {
                    tmpStabTrimOffset = (stabtrimCommand - stabTrimStepToTrim) / tmpStabTrimSlope;
                }
                tmpTrimOut = tmpStabTrimOffset;
            }
            else if (stabtrimCommand <= 13240)
            {
                float tmpStabTrimSlope = Math.Abs(855) / 273.0f;
                float stabTrimStepToTrim = 12385 - (tmpStabTrimSlope * 12 * 273.0f);
                if (tmpStabTrimSlope > 0)
                {
                    tmpStabTrimOffset = (stabtrimCommand - stabTrimStepToTrim) / tmpStabTrimSlope;
                }
                tmpTrimOut = tmpStabTrimOffset;
            }
            else if (stabtrimCommand <= 14017)
            {
                float tmpStabTrimSlope = Math.Abs(777) / 273.0f;
                float stabTrimStepToTrim = 13240 - (tmpStabTrimSlope * 13 * 273.0f);
                if (tmpStabTrimSlope > 0)
                {
                    tmpStabTrimOffset = (stabtrimCommand - stabTrimStepToTrim) / tmpStabTrimSlope;
                }
                tmpTrimOut = tmpStabTrimOffset;
            }
            else
            {
                // Band 14 has no upper limit. It reaches 4095 at 14017 + 915 = 14932, and larger
                // commands give more than 4095.
                float tmpStabTrimSlope = Math.Abs(915) / 273.0f;
                float stabTrimStepToTrim = 14017 - (tmpStabTrimSlope * 14 * 273.0f);
                if (tmpStabTrimSlope > 0)
                {
                    tmpStabTrimOffset = (stabtrimCommand - stabTrimStepToTrim) / tmpStabTrimSlope;
                }
                tmpTrimOut = tmpStabTrimOffset;
            }

            return tmpTrimOut;
        }

        /// <summary>
        /// Binds a UdpClient to the loopback address on Globals.cyrirexListenPort and receives
        /// datagrams on a pool task until doReceiveCyrirexUDP_Datagrams is cleared. A datagram
        /// counts when its first two bytes equal its actual length and it is 52 bytes long with
        /// stream id 1 and message type id 1; such a datagram refreshes the activity counter and
        /// marks the UDP link active. Only type 0x41 copies the payload into
        /// udpDatagramFromFlightdeck.
        /// </summary>
        private static void CyrirexUDP_Listener()
        {
            IPEndPoint objEndPoint = new IPEndPoint(IPAddress.Loopback, Globals.cyrirexListenPort);
            Task.Run(async () =>
            {
                using (UdpClient objClientSocket = new UdpClient(objEndPoint))
                {
                    File_io.WriteToLogFile("Starting PRIRATOR TQ CYRIREX interface");

                    while (doReceiveCyrirexUDP_Datagrams)
                    {
                        UdpReceiveResult result = await objClientSocket.ReceiveAsync();

                        // BitConverter reads in the host byte order, so every multi-byte field
                        // must be sent in that order.
                        udpDatagramFromFlightdeck.LengthOfMessage = BitConverter.ToUInt16(result.Buffer, 0);

                        if (result.Buffer.Length == udpDatagramFromFlightdeck.LengthOfMessage)
                        {
                            udpDatagramFromFlightdeck.TypeOfMessage = result.Buffer[2];
                            udpDatagramFromFlightdeck.DataStreamId = result.Buffer[3];
                            udpDatagramFromFlightdeck.MsgTypeId = BitConverter.ToUInt16(result.Buffer, 4);
                            // Accepted 52-byte layout: bytes 0-1 length, 2 type, 3 stream id, 4-5
                            // message type id, 6-9 transaction number, 10-17 a double time stamp,
                            // then the flags and values at 18 to 51 decoded below.
                            if ((udpDatagramFromFlightdeck.LengthOfMessage == 52) && (udpDatagramFromFlightdeck.DataStreamId == 1) && (udpDatagramFromFlightdeck.MsgTypeId == 1))
                            {
                                if (udpDatagramFromFlightdeck.TypeOfMessage == 0x41)
                                {
                                    // Payload fields are written under the lock the reader holds
                                    // while copying, so the reader gets all payload fields from
                                    // one datagram.
                                    lock (Globals._cyrirexUDP_InterfaceReadSyncLock)
                                    {
                                        udpDatagramFromFlightdeck.TransactionNum = BitConverter.ToUInt32(result.Buffer, 6);
                                        udpDatagramFromFlightdeck.TimeStamp = BitConverter.ToDouble(result.Buffer, 10);
                                        udpDatagramFromFlightdeck.AircraftBatteryState = BitConverter.ToBoolean(result.Buffer, 18);
                                        udpDatagramFromFlightdeck.ParkingBrakeLED = BitConverter.ToBoolean(result.Buffer, 19);
                                        udpDatagramFromFlightdeck.ThrottleLever1MotorCommand = BitConverter.ToUInt16(result.Buffer, 20);
                                        udpDatagramFromFlightdeck.ThrottleLever2MotorCommand = BitConverter.ToUInt16(result.Buffer, 22);
                                        udpDatagramFromFlightdeck.SpoilerLeverMotorCommand = BitConverter.ToUInt16(result.Buffer, 24);
                                        udpDatagramFromFlightdeck.StabilizerTrimWheelMotorCommand = BitConverter.ToInt16(result.Buffer, 26);

                                        udpDatagramFromFlightdeck.AutothrottleStatus = BitConverter.ToBoolean(result.Buffer, 28);
                                        udpDatagramFromFlightdeck.SpoilerArmed = BitConverter.ToBoolean(result.Buffer, 29);
                                        udpDatagramFromFlightdeck.AutopilotStatus = BitConverter.ToBoolean(result.Buffer, 30);
                                        udpDatagramFromFlightdeck.AThrSpeedModeStatus = BitConverter.ToBoolean(result.Buffer, 31);
                                        udpDatagramFromFlightdeck.AThrN1ModeStatus = BitConverter.ToBoolean(result.Buffer, 32);
                                        udpDatagramFromFlightdeck.AThrTOGA_ModeStatus = BitConverter.ToBoolean(result.Buffer, 33);
                                        udpDatagramFromFlightdeck.AP_VNAV_ModeStatus = BitConverter.ToBoolean(result.Buffer, 34);
                                        udpDatagramFromFlightdeck.AP_LVL_CHG_ModeStatus = BitConverter.ToBoolean(result.Buffer, 35);
                                        // Yoke trim is a raw byte code; the readers' motor switch
                                        // treats 1 and 2 as the two directions.
                                        udpDatagramFromFlightdeck.YokeTrimCommand = result.Buffer[36];
                                        udpDatagramFromFlightdeck.AircraftOnGroundFlag = BitConverter.ToBoolean(result.Buffer, 37);
                                        udpDatagramFromFlightdeck.LeftBrakePedalPosition = BitConverter.ToUInt16(result.Buffer, 38);
                                        udpDatagramFromFlightdeck.RightBrakePedalPosition = BitConverter.ToUInt16(result.Buffer, 40);
                                        udpDatagramFromFlightdeck.GroundSpeed = BitConverter.ToUInt32(result.Buffer, 42);
                                        udpDatagramFromFlightdeck.SimulatorFramerate = BitConverter.ToUInt32(result.Buffer, 46);
                                        udpDatagramFromFlightdeck.ExternalControlFlag = BitConverter.ToBoolean(result.Buffer, 50);
                                        udpDatagramFromFlightdeck.BlockParkingbrake = BitConverter.ToBoolean(result.Buffer, 51);
                                    }
                                }
                                // Set for any header that matches, including types other than
                                // 0x41. 60 passes × 40 ms gives about 2.4 s before the loop drops
                                // the link.
                                cyrirexUDP_InterfaceActiveCounter = 60; //60 *40ms
                                Globals.cyrirexUDP_InterfaceActive = true;

                            }
                        }
                    }
                    // Reached only after the flag is found clear following a received datagram;
                    // the using block then disposes the socket.
                    File_io.WriteToLogFile("Stopping PRIRATOR TQ CYRIREX interface");
                }
            });
        }

        /// <summary>
        /// Runs a TCP client task against loopback port 8091. After connecting it waits 5 s, sends
        /// one filter line per key 100 ms apart, and then loops: reading all available bytes,
        /// decoding them and sending queued commands. Any exception, including a failed connect or
        /// the closed-peer check, clears proSim737_TCP_InterfaceActive and starts a fresh attempt
        /// after 1 s. A fresh attempt enters the loop only while doReceive_proSim737_TCP_Datagrams
        /// is set.
        /// </summary>
        static void proSim737TCP_Listener()
        {

            Task.Factory.StartNew(() =>
            {
                try
                {
                    TcpClient client = new TcpClient();
                    Console.Write("Waiting for a connection...to proSim737.... ");
                    // Connect blocks this pool thread until it succeeds or throws.
                    client.Connect(IPAddress.Loopback, 8091);
                    Console.WriteLine("Connected to proSim737");
                    // Marked active as soon as the connection is made, before the subscriptions
                    // are sent.
                    Globals.proSim737_TCP_InterfaceActive = true;


            NetworkStream stream = client.GetStream();
                    String responseData;

                    if (stream.CanWrite)
                    {
                        // The 5 s wait and the 100 ms gaps add about 6.7 s before the first read.
                        System.Threading.Thread.Sleep(5000);

                        // Each filter line names a key that Decode_proSim737_TCP_Data handles, and
                        // ends in CRLF.
                        string tmpMessage = "filter B_THROTTLE_SERVO_POWER_LEFT\r\n";
                        stream.Write(Encoding.ASCII.GetBytes(tmpMessage), 0, tmpMessage.Length);
                        System.Threading.Thread.Sleep(100);

                        tmpMessage = "filter B_THROTTLE_SERVO_POWER_RIGHT\r\n";
                        stream.Write(Encoding.ASCII.GetBytes(tmpMessage), 0, tmpMessage.Length);
                        System.Threading.Thread.Sleep(100);

                        tmpMessage = "filter I_MCP_CMD_A\r\n";
                        stream.Write(Encoding.ASCII.GetBytes(tmpMessage), 0, tmpMessage.Length);
                        System.Threading.Thread.Sleep(100);

                        tmpMessage = "filter I_MCP_CMD_B\r\n";
                        stream.Write(Encoding.ASCII.GetBytes(tmpMessage), 0, tmpMessage.Length);
                        System.Threading.Thread.Sleep(100);

                        tmpMessage = "filter I_MCP_CWS_A\r\n";
                        stream.Write(Encoding.ASCII.GetBytes(tmpMessage), 0, tmpMessage.Length);
                        System.Threading.Thread.Sleep(100);

                        tmpMessage = "filter I_MCP_CWS_B\r\n";
                        stream.Write(Encoding.ASCII.GetBytes(tmpMessage), 0, tmpMessage.Length);
                        System.Threading.Thread.Sleep(100);

                        tmpMessage = "filter I_MCP_AT\r\n";
                        stream.Write(Encoding.ASCII.GetBytes(tmpMessage), 0, tmpMessage.Length);
                        System.Threading.Thread.Sleep(100);

                        tmpMessage = "filter I_MCP_LVLCHANGE\r\n";
                        stream.Write(Encoding.ASCII.GetBytes(tmpMessage), 0, tmpMessage.Length);
                        System.Threading.Thread.Sleep(100);

                        tmpMessage = "filter I_MCP_N1\r\n";
                        stream.Write(Encoding.ASCII.GetBytes(tmpMessage), 0, tmpMessage.Length);
                        System.Threading.Thread.Sleep(100);

                        tmpMessage = "filter I_MCP_SPEED\r\n";
                        stream.Write(Encoding.ASCII.GetBytes(tmpMessage), 0, tmpMessage.Length);
                        System.Threading.Thread.Sleep(100);

                        tmpMessage = "filter I_MCP_VNAV\r\n";
                        stream.Write(Encoding.ASCII.GetBytes(tmpMessage), 0, tmpMessage.Length);
                        System.Threading.Thread.Sleep(100);

                        tmpMessage = "filter G_THROTTLE_LEFT\r\n";
                        stream.Write(Encoding.ASCII.GetBytes(tmpMessage), 0, tmpMessage.Length);
                        System.Threading.Thread.Sleep(100);

                        tmpMessage = "filter G_THROTTLE_RIGHT\r\n";
                        stream.Write(Encoding.ASCII.GetBytes(tmpMessage), 0, tmpMessage.Length);
                        System.Threading.Thread.Sleep(100);

                        tmpMessage = "filter I_OH_REVERSER1\r\n";
                        stream.Write(Encoding.ASCII.GetBytes(tmpMessage), 0, tmpMessage.Length);
                        System.Threading.Thread.Sleep(100);

                        tmpMessage = "filter I_OH_REVERSER2\r\n";
                        stream.Write(Encoding.ASCII.GetBytes(tmpMessage), 0, tmpMessage.Length);
                        System.Threading.Thread.Sleep(100);

                        tmpMessage = "filter I_MIP_PARKING_BRAKE\r\n";
                        stream.Write(Encoding.ASCII.GetBytes(tmpMessage), 0, tmpMessage.Length);
                        System.Threading.Thread.Sleep(100);

                        tmpMessage = "filter B_AC_POWER\r\n";
                        stream.Write(Encoding.ASCII.GetBytes(tmpMessage), 0, tmpMessage.Length);
                        System.Threading.Thread.Sleep(100);

                        tmpMessage = "filter I_FIRE_1\r\n";
                        stream.Write(Encoding.ASCII.GetBytes(tmpMessage), 0, tmpMessage.Length);
                        System.Threading.Thread.Sleep(100);

                        tmpMessage = "filter I_FIRE_2\r\n";
                        stream.Write(Encoding.ASCII.GetBytes(tmpMessage), 0, tmpMessage.Length);
                    }

                    responseData = null;
                    while (doReceive_proSim737_TCP_Datagrams)
                    {
                        // A peer that went away leaves the socket readable with nothing to read. The
                        // throw takes the retry in the catch.
                        if (client.Client.Poll(0, SelectMode.SelectRead) && client.Available == 0) throw new IOException("proSim737 closed the connection");
                        // Reads only when bytes are waiting, so the loop keeps sending queued
                        // commands between batches.
                        if (stream.CanRead && stream.DataAvailable)
                        {
                            // Buffer of the socket's receive size. All bytes available now are
                            // gathered before decoding, so one batch may hold several lines.
                            Byte[] data = new Byte[client.ReceiveBufferSize];
                            using (MemoryStream ms = new MemoryStream())
                            {
                                // Read the first batch of the TcpServer response bytes.
                                while (stream.DataAvailable)
                                {
                                    int byteLocal = stream.Read(data, 0, data.Length);
                                    if (byteLocal <= 0)
                                    {
                                        break;
                                    }

                                    ms.Write(data, 0, byteLocal);
                                }

                                responseData = System.Text.Encoding.ASCII.GetString(ms.ToArray());
                            }

                            // Split on CRLF; the empty item after the last CRLF has no '=' and is
                            // ignored.
                            Decode_proSim737_TCP_Data(Regex.Split(responseData, "\r\n", RegexOptions.None));
                        }

                        bool tmpRet;
                        // Commands are sent on this same thread between reads, so a long queue
                        // delays reading by its per-command delays.
                        tmpRet = writeTCP_ValuesFromTqTo_proSim(stream);
                        if (!tmpRet)
                        {
                            // Idle pause when nothing was sent, which gives one pass about every
                            // 20 ms with no input and an empty queue.
                            System.Threading.Thread.Sleep(20);
                        }
                    }
                    // Normal end after the flag is cleared: the connection is closed and the
                    // interface marked inactive.
                    client.Close();
                    Globals.proSim737_TCP_InterfaceActive = false;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Exception: {0}", ex);
                    Globals.proSim737_TCP_InterfaceActive = false;
                    System.Threading.Thread.Sleep(1000);
                    // The retry is a new task from this same method, so the current task ends
                    // right after starting it.
                    proSim737TCP_Listener();
                }


            });
        }


        /// <summary>
        /// Sets the flag before starting, so the new task enters its loop; each call starts another
        /// task.
        /// </summary>
        private static void start_proSim737TCP_Listener()
        {
            doReceive_proSim737_TCP_Datagrams = true;
            proSim737TCP_Listener();
        }

        /// <summary>
        /// Only clears the flag; the running task leaves its loop at its next check, after
        /// finishing its current read and write pass.
        /// </summary>
        private static void stop_proSim737TCP_Listener()
        {
            doReceive_proSim737_TCP_Datagrams = false;
        }


        /// <summary>
        /// Applies key=value items to Globals.proSimTCP_InterfaceDataType under the process-values
        /// lock, one item at a time. After each item it recomputes ApIsEngaged from the four
        /// CMD/CWS flags and AtIsEngaged from the two servo power flags. Items without exactly one
        /// '=' are ignored, as are unknown keys.
        /// </summary>
        private static void Decode_proSim737_TCP_Data(string[] dataToDecode)
        {
            try
            {
                foreach (string item in dataToDecode)
                {
                    string[] var = item.Split('=');

                    if (var.Length == 2)
                    {
                        // Only spaces are trimmed; any other whitespace stays part of the key or
                        // value.
                        string varKey = var[0].Trim(' ');
                        string varData = var[1].Trim(' ');

                        lock (Globals._processValuesReadWriteSyncLock)
                        {
                            switch (varKey)
                            {
                                case "B_THROTTLE_SERVO_POWER_LEFT":
                                    // Servo power counts as on for any value but "0"; every other
                                    // flag counts as on only for exactly "1".
                                    Globals.proSimTCP_InterfaceDataType.AtActiveLever1 = Convert.ToBoolean((varData.Equals("0") ? 0 : 1));
                                    break;
                                case "B_THROTTLE_SERVO_POWER_RIGHT":
                                    Globals.proSimTCP_InterfaceDataType.AtActiveLever2 = Convert.ToBoolean((varData.Equals("0") ? 0 : 1));
                                    break;
                                case "I_MCP_CMD_A":
                                    Globals.proSimTCP_InterfaceDataType.McpCmdA_IsEngaged = Convert.ToBoolean((varData.Equals("1") ? 1 : 0));
                                    break;
                                case "I_MCP_CMD_B":
                                    Globals.proSimTCP_InterfaceDataType.McpCmdB_IsEngaged = Convert.ToBoolean((varData.Equals("1") ? 1 : 0));
                                    break;
                                case "I_MCP_CWS_A":
                                    Globals.proSimTCP_InterfaceDataType.McpCwsA_IsEngaged = Convert.ToBoolean((varData.Equals("1") ? 1 : 0));
                                    break;
                                case "I_MCP_CWS_B":
                                    Globals.proSimTCP_InterfaceDataType.McpCwsB_IsEngaged = Convert.ToBoolean((varData.Equals("1") ? 1 : 0));
                                    break;
                                case "I_MCP_AT":
                                    Globals.proSimTCP_InterfaceDataType.AtSwitchIsEngaged = Convert.ToBoolean((varData.Equals("1") ? 1 : 0));
                                    break;
                                case "I_MCP_LVLCHANGE":
                                    Globals.proSimTCP_InterfaceDataType.LVL_CHG_IsEngaged = Convert.ToBoolean((varData.Equals("1") ? 1 : 0));
                                    break;
                                case "I_MCP_N1":
                                    Globals.proSimTCP_InterfaceDataType.N1IsEngaged = Convert.ToBoolean((varData.Equals("1") ? 1 : 0));
                                    break;
                                case "I_MCP_SPEED":
                                    Globals.proSimTCP_InterfaceDataType.SpeedIsEngaged = Convert.ToBoolean((varData.Equals("1") ? 1 : 0));
                                    break;
                                case "I_MCP_VNAV":
                                    Globals.proSimTCP_InterfaceDataType.VnavIsEngaged = Convert.ToBoolean((varData.Equals("1") ? 1 : 0));
                                    break;
                                case "G_THROTTLE_LEFT":
                                    //Values range from 0.0 to 1.0
                                    Globals.proSimTCP_InterfaceDataType.ThrottleLever1MotorCommand = (Int16)(Convert.ToDouble(varData, System.Globalization.NumberFormatInfo.InvariantInfo) * 64.0);
                                    break;
                                case "G_THROTTLE_RIGHT":
                                    //Values range from 0.0 to 1.0 
                                    Globals.proSimTCP_InterfaceDataType.ThrottleLever2MotorCommand = (Int16)(Convert.ToDouble(varData, System.Globalization.NumberFormatInfo.InvariantInfo) * 64.0);
                                    break;
                                case "I_MIP_PARKING_BRAKE":
                                    Globals.proSimTCP_InterfaceDataType.ParkingBrakeLightIsOn = Convert.ToBoolean((varData.Equals("1") ? 1 : 0));
                                    break;
                                case "I_FIRE_1":
                                    Globals.proSimTCP_InterfaceDataType.Engine1IsOnFire = Convert.ToBoolean((varData.Equals("1") ? 1 : 0));
                                    break;
                                case "I_FIRE_2":
                                    Globals.proSimTCP_InterfaceDataType.Engine2IsOnFire = Convert.ToBoolean((varData.Equals("1") ? 1 : 0));
                                    break;
                                case "B_AC_POWER":
                                    Globals.proSimTCP_InterfaceDataType.AcPowerIsAvailable = Convert.ToBoolean((varData.Equals("1") ? 1 : 0));
                                    break;
                                case "B_DC_POWER":
                                    Globals.proSimTCP_InterfaceDataType.DcPowerIsAvailable = Convert.ToBoolean((varData.Equals("1") ? 1 : 0));
                                    break;
                            }
                            // Recomputed after every item, so the combined flags stay current even
                            // when a batch updates only one input.
                            Globals.proSimTCP_InterfaceDataType.ApIsEngaged = Globals.proSimTCP_InterfaceDataType.McpCmdA_IsEngaged | 
                                                                              Globals.proSimTCP_InterfaceDataType.McpCmdB_IsEngaged | 
                                                                              Globals.proSimTCP_InterfaceDataType.McpCwsA_IsEngaged | 
                                                                              Globals.proSimTCP_InterfaceDataType.McpCwsB_IsEngaged;

                            Globals.proSimTCP_InterfaceDataType.AtIsEngaged = Globals.proSimTCP_InterfaceDataType.AtActiveLever1 | Globals.proSimTCP_InterfaceDataType.AtActiveLever2;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A parse failure, such as a non-numeric throttle value, stops decoding the rest
                // of this batch; items already applied stay applied.
                Console.WriteLine("Exception: {0}", ex);
            }
        }

    }
}
