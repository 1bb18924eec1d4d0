/*
 * Turns throttle-quadrant readings for throttle lever 2 and reverse levers 1 and 2 into output for
 * the configured target: a CYRIREX UDP datagram, ProSim737 text commands, or FSUIPC offset writes.
 * Each reverser method negates its input. It engages when the result drops below -250 while its
 * throttle lever is idle and the aircraft is on the ground, and it releases above -150, so the
 * band between keeps the current state. The static flags throttle2LeverIdle and reverser2Active
 * link processThrottle2Value and ThrottleQ_RaiseReverser2: throttle 2 sets the idle flag the
 * reverser needs, and throttle 2 writes nothing while its reverser is active. Globals are copied
 * under _processValuesReadWriteSyncLock, and none of the locks here is taken while another is
 * held.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace JalsaTor
{
    partial class SELDENO_ReadValues
    {
        //ThrottleQ_RaiseReverser1
        static void ThrottleQ_RaiseReverser1(Int16 reverserValue)
        {
            // Handles one reading of reverse lever 1: it may engage reverse and send a scaled
            // value, or release it and send zero. These two error holders are passed by ref to
            // every FSUIPC call in the method and are not read afterwards. An FSUIPC failure
            // therefore only shows as FSUIPC_Write returning false, which skips the matching
            // FSUIPC_Process call.
            Int32 FSUIPC_ErrorSwitch = 0;
            Int32 FSUIPC_Error = 0;
            bool autoThrottleActive = false;
            // Snapshots of shared globals. Each is filled inside a short lock and then read with
            // the lock released, so no global lock is held during the UDP, ProSim or FSUIPC writes
            // below.
            bool onGroundStatus = false;

            // Traced with numbers: a raw 400 becomes -400 and can engage reverse, a raw 200
            // becomes -200 and changes nothing, and the closed raw -480 becomes +480. That is
            // above -150, so it releases an active reverser.
            reverserValue = (Int16)(reverserValue * -1);    //Need to reverse reverse value read in as it always -480 (closed) when inactive and goes to positive value above this when lever raised!

            //Get onGround status to use later
            lock (Globals._processValuesReadWriteSyncLock)
            {
                // Ground status is read once per call. Every branch below sees the same value,
                // even if another thread updates Globals.onGroundStatus meanwhile.
                onGroundStatus = Globals.onGroundStatus;
            }


            // This test is repeated on every reading while the lever stays past -250, not just on
            // the first one. The targets therefore receive a fresh scaled value each time the
            // lever moves further. All three conditions must hold: with throttle lever 1 off idle
            // or the aircraft airborne, reverse never engages, whatever the lever position.
            if ((reverserValue < -250) && throttle1LeverIdle && onGroundStatus)
            {
                // The flag is set before any output is chosen. It stays true even for control
                // types that write nothing, such as Button or Axis, so the release block below can
                // still clear it later.
                reverser1Active = true;

                //******* CYRIREX *******
                //If CYRIREX Interface is active send to DLL, value need converting
                if (Globals.cyrirexUDP_InterfaceActive)
                {
                    lock (Globals._cyrirexUDP_InterfaceWriteSyncLock)
                    {
                        // Negating again gives the datagram a positive count. For example, a
                        // working value of -400 is stored as 400. The value is always at least 251
                        // here, because this block only runs below -250.
                        udpDatagramToFlightdeck.ReverserLever1Position = (UInt16)(-reverserValue);
                    }

                    // The datagram is sent after the CYRIREX lock is released. The send itself
                    // takes no lock in this method.
                    writeCYRIREX_TQ2FlightdeckUDP_Datagram();
                }

                else //******* NOT CYRIREX *******
                {
                    // Routing is decided by the type configured for throttle lever 1, not by a
                    // separate reverser setting. Button and Axis write nothing. Auto picks by
                    // avionics type, and Offset writes to the configured throttle lever 1 offset.
                    switch (Globals.ThrottleLever1Type)
                    {
                        case Globals.ControlTypeEnum.Button:
                            break;

                        case Globals.ControlTypeEnum.Axis:

                            break;

                        // Within Auto, an AvionicsType that matches none of the four cases below
                        // writes nothing, but reverser1Active has already been set.
                        case Globals.ControlTypeEnum.Auto:

                            //Auto Type
                            switch (Globals.AvionicsType)
                            {
                                //Sim
                                case Globals.AvionicsTypeEnum.None:

                                    // Every add-on takes the same FSUIPC path, as for lever 1. An
                                    // add-on value not listed here falls through and writes
                                    // nothing.
                                    switch (Globals.AddOnType)
                                    {
                                        case Globals.AddOnTypeEnum.None:
                                        case Globals.AddOnTypeEnum.JetstreamProSim737:
                                        case Globals.AddOnTypeEnum.X_737:
                                        case Globals.AddOnTypeEnum.IXEG737:
                                        case Globals.AddOnTypeEnum.IFly:
                                        case Globals.AddOnTypeEnum.PMDG737:

                                            // Autothrottle state is read just before the write.
                                            // When autothrottle is active the write is skipped,
                                            // and the simulator keeps whatever value it last had.
                                            lock (Globals._processValuesReadWriteSyncLock)
                                            {
                                                autoThrottleActive = Globals.autoThrottleActive;
                                            }

                                            if (!autoThrottleActive)
                                            {
                                                //Move the fsuipc reverser lever backwards at appropriate rate based on reverserValue
                                                lock (Globals._fsuipcReadWriteSyncLock)
                                                {
                                                    // The negative working value is scaled by 1.5 and
                                                    // truncated toward zero by the Int16 cast. For
                                                    // example, -400 gives -600, and -333 gives -499.5,
                                                    // which becomes -499.
                                                    if (Globals.Fsuipc.FSUIPC_Write(2188, (Int16)(reverserValue * 1.5), ref FSUIPC_ErrorSwitch, ref FSUIPC_Error))
                                                    {
                                                        // FSUIPC_Write only queues the value, and
                                                        // FSUIPC_Process sends the queued data. Process is
                                                        // skipped when Write reports failure.
                                                        Globals.Fsuipc.FSUIPC_Process(ref FSUIPC_Error);
                                                    }
                                                }
                                            }
                                            break;

                                    }
                                    break;

                                //ProSim737
                                case Globals.AvionicsTypeEnum.ProSim737:

                                    // The ProSim path sends a text command rather than an FSUIPC
                                    // offset, and it too is skipped while autothrottle is active.
                                    lock (Globals._processValuesReadWriteSyncLock)
                                    {
                                        autoThrottleActive = Globals.autoThrottleActive;
                                    }

                                    // ProSim receives a positive value. For example, -(-400)/16 is
                                    // 400/16 = 25. Integer division truncates, so 410 also gives
                                    // 25, and the smallest engaging value, 251, gives 15.
                                    if (!autoThrottleActive)
                                        writeDataToProSimComInterface("A_THROTTLE_REVERSE_LEFT = " + (-reverserValue / 16));

                                    break;

                                //ProjectMagenta
                                case Globals.AvionicsTypeEnum.ProjectMagenta:

                                    lock (Globals._processValuesReadWriteSyncLock)
                                    {
                                        autoThrottleActive = Globals.autoThrottleActive;
                                    }

                                    if (!autoThrottleActive)
                                    {
                                        //Move the fsuipc reverser lever backwards at appropriate rate based on reverserValue
                                        lock (Globals._fsuipcReadWriteSyncLock)
                                        {
                                            if (Globals.Fsuipc.FSUIPC_Write(2188, (Int16)(reverserValue * 1.5), ref FSUIPC_ErrorSwitch, ref FSUIPC_Error))
                                            {
                                                Globals.Fsuipc.FSUIPC_Process(ref FSUIPC_Error);
                                            }
                                        }
                                    }
                                    break;

                                //CMD
                                case Globals.AvionicsTypeEnum.SimAvionics:

                                    // This branch writes without checking autothrottle, unlike the
                                    // other Auto branches. It uses a factor of 3.2: -400 becomes
                                    // -1280, and -251 becomes -803.2, which is cast to -803.
                                    lock (Globals._fsuipcReadWriteSyncLock)
                                    {
                                        if (Globals.Fsuipc.FSUIPC_Write(21210, (Int16)(reverserValue * 3.2), ref FSUIPC_ErrorSwitch, ref FSUIPC_Error))
                                        {
                                            Globals.Fsuipc.FSUIPC_Process(ref FSUIPC_Error);
                                        }
                                    }

                                    break;
                            }

                            break;

                        // Offset mode sends the negative reverse value to the same configured
                        // offset that throttle lever 1 uses, scaled by 3.2. For example, -500
                        // gives -1600.
                        case Globals.ControlTypeEnum.Offset:

                            lock (Globals._processValuesReadWriteSyncLock)
                            {
                                autoThrottleActive = Globals.autoThrottleActive;
                            }

                            if (!autoThrottleActive)
                            {
                                //Move the fsuipc reverser lever backwards at appropriate rate based on reverserValue
                                lock (Globals._fsuipcReadWriteSyncLock)
                                {
                                    if (Globals.Fsuipc.FSUIPC_Write(Globals.throttleLever1Offset, (Int16)(reverserValue * 3.2), ref FSUIPC_ErrorSwitch, ref FSUIPC_Error))
                                    {
                                        Globals.Fsuipc.FSUIPC_Process(ref FSUIPC_Error);
                                    }
                                }
                            }
                            break;
                    }
                }
            }



            //Reverse reverser is raised, need to decide when drop back to 0, above -150 use with caution when stopping!
            if ((reverserValue > -150) && reverser1Active)
            {
                // Release happens once per engagement because the flag is cleared here. Example:
                // easing the lever from -400 to -200 keeps the last value sent (-600 over FSUIPC),
                // since -200 meets neither test. At -100 this block runs once and sends zero.
                // Later readings above -150 find the flag false and send nothing.
                reverser1Active = false;

                //******* CYRIREX *******
                //If CYRIREX Interface is active send to DLL, value need converting
                if (Globals.cyrirexUDP_InterfaceActive)
                {
                    lock (Globals._cyrirexUDP_InterfaceWriteSyncLock)
                    {
                        // A zero reverser position tells the flight deck that reverse 1 has been
                        // stowed.
                        udpDatagramToFlightdeck.ReverserLever1Position = 0;
                    }

                    writeCYRIREX_TQ2FlightdeckUDP_Datagram();
                }

                else //******* NOT CYRIREX *******
                {
                    // The zero uses the same routing as the engaging value, so it reaches
                    // whichever target was used when reverse engaged. This holds unless the
                    // configuration or autothrottle state changed in between.
                    switch (Globals.ThrottleLever1Type)
                    {
                        case Globals.ControlTypeEnum.Button:

                            break;

                        case Globals.ControlTypeEnum.Axis:

                            
                            break;

                        case Globals.ControlTypeEnum.Auto:

                            //Auto Type
                            switch (Globals.AvionicsType)
                            {
                                //Sim
                                case Globals.AvionicsTypeEnum.None:

                                    switch (Globals.AddOnType)
                                    {
                                        case Globals.AddOnTypeEnum.None:
                                        case Globals.AddOnTypeEnum.JetstreamProSim737:
                                        case Globals.AddOnTypeEnum.X_737:
                                        case Globals.AddOnTypeEnum.IXEG737:
                                        case Globals.AddOnTypeEnum.IFly:
                                        case Globals.AddOnTypeEnum.PMDG737:

                                            // Autothrottle is read again at release. If it became
                                            // active since engagement, no zero is written and the
                                            // last reverse value stays in the simulator.
                                            lock (Globals._processValuesReadWriteSyncLock)
                                            {
                                                autoThrottleActive = Globals.autoThrottleActive;
                                            }

                                            if (!autoThrottleActive)
                                            {
                                                //Return the fsuipc reverser lever to 0
                                                lock (Globals._fsuipcReadWriteSyncLock)
                                                {
                                                    // Writing 0 to the reverser offset returns it from
                                                    // the last negative value written while engaged.
                                                    if (Globals.Fsuipc.FSUIPC_Write(2188, (Int16)0, ref FSUIPC_ErrorSwitch, ref FSUIPC_Error))
                                                    {
                                                        Globals.Fsuipc.FSUIPC_Process(ref FSUIPC_Error);
                                                    }
                                                }
                                            }
                                            break;

                                    }
                                    break;

                                //ProSim737
                                case Globals.AvionicsTypeEnum.ProSim737:

                                    lock (Globals._processValuesReadWriteSyncLock)
                                    {
                                        autoThrottleActive = Globals.autoThrottleActive;
                                    }

                                    // ProSim receives a literal zero for the left reverser,
                                    // matching the command name used when engaging.
                                    if (!autoThrottleActive)
                                        writeDataToProSimComInterface("A_THROTTLE_REVERSE_LEFT = 0");

                                    break;

                                //ProjectMagenta
                                case Globals.AvionicsTypeEnum.ProjectMagenta:

                                    lock (Globals._processValuesReadWriteSyncLock)
                                    {
                                        autoThrottleActive = Globals.autoThrottleActive;
                                    }

                                    if (!autoThrottleActive)
                                    {
                                        //Return the fsuipc reverser lever to 0
                                        lock (Globals._fsuipcReadWriteSyncLock)
                                        {
                                            if (Globals.Fsuipc.FSUIPC_Write(2188, (Int16)0, ref FSUIPC_ErrorSwitch, ref FSUIPC_Error))
                                            {
                                                Globals.Fsuipc.FSUIPC_Process(ref FSUIPC_Error);
                                            }
                                        }
                                    }
                                    break;

                                //CMD
                                case Globals.AvionicsTypeEnum.SimAvionics:

                                    lock (Globals._fsuipcReadWriteSyncLock)
                                    {
                                        // As when engaging, the SimAvionics zero is written
                                        // whatever the autothrottle state.
                                        if (Globals.Fsuipc.FSUIPC_Write(21210, (Int16)0, ref FSUIPC_ErrorSwitch, ref FSUIPC_Error))
                                        {
                                            Globals.Fsuipc.FSUIPC_Process(ref FSUIPC_Error);
                                        }
                                    }

                                    break;
                            }
                            break;

                        case Globals.ControlTypeEnum.Offset:

                            lock (Globals._processValuesReadWriteSyncLock)
                            {
                                autoThrottleActive = Globals.autoThrottleActive;
                            }

                            if (!autoThrottleActive)
                            {
                                //Return the fsuipc reverser lever to 0
                                lock (Globals._fsuipcReadWriteSyncLock)
                                {
                                    // Offset mode writes zero to the configured throttle lever 1
                                    // offset, replacing the negative reverse value written there
                                    // while engaged.
                                    if (Globals.Fsuipc.FSUIPC_Write(Globals.throttleLever1Offset, (Int16)0, ref FSUIPC_ErrorSwitch, ref FSUIPC_Error))
                                    {
                                        Globals.Fsuipc.FSUIPC_Process(ref FSUIPC_Error);
                                    }
                                }
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Runs processThrottle2Value on a thread-pool thread. The returned task completes when
        /// that call returns, and any exception it throws surfaces through the awaited task.
        /// </summary>
        private async Task processThrottle2ValueAsync(Int16 throttleValue)
        {
            await Task.Run(() =>
            {
                processThrottle2Value(throttleValue);
            });
        }

        //
        //*****    processThrottle2Value   *****
        public static void processThrottle2Value(Int16 throttleValue)
        {
            // Handles one reading of throttle lever 2: it writes the value to the configured
            // target, then updates throttle2LeverIdle. The error holders are passed by ref to each
            // FSUIPC call and not inspected afterwards.
            Int32 FSUIPC_ErrorSwitch = 0;
            Int32 FSUIPC_Error = 0;

            // While reverse 2 is engaged the whole method is skipped: no throttle write and no
            // idle update. This keeps forward throttle values from overwriting the reverse value
            // that ThrottleQ_RaiseReverser2 writes to offset 2340. It also leaves
            // throttle2LeverIdle true for the whole time reverse is engaged, because engaging
            // requires it to be true.
            if (!reverser2Active)
            {
                //******* CYRIREX *******
                //If CYRIREX Interface is active send to DLL, value need converting
                if (Globals.cyrirexUDP_InterfaceActive)
                {
                    lock (Globals._cyrirexUDP_InterfaceWriteSyncLock)
                    {
                        // The Int16 reading is cast to UInt16, so a negative reading wraps around;
                        // for example, -1 is stored as 65535. Non-negative readings pass through
                        // unchanged.
                        udpDatagramToFlightdeck.ThrottleLever2Position = (UInt16)throttleValue;
                    }

                    writeCYRIREX_TQ2FlightdeckUDP_Datagram();
                }
                else//******* NOT CYRIREX *******
                {
                    // Routing is by the control type configured for throttle lever 2. Button and
                    // Axis write nothing, but the idle check at the end of the method still runs
                    // for them.
                    switch (Globals.ThrottleLever2Type)
                    {
                        case Globals.ControlTypeEnum.Button:

                            break;

                        case Globals.ControlTypeEnum.Axis:

                            break;

                        case Globals.ControlTypeEnum.Auto:

                            //Auto Type
                            switch (Globals.AvionicsType)
                            {

                                //Sim
                                case Globals.AvionicsTypeEnum.None:
                                    switch (Globals.AddOnType)
                                    {
                                        case Globals.AddOnTypeEnum.None:
                                        case Globals.AddOnTypeEnum.JetstreamProSim737:
                                        case Globals.AddOnTypeEnum.X_737:
                                        case Globals.AddOnTypeEnum.IXEG737:
                                        case Globals.AddOnTypeEnum.IFly:
                                        case Globals.AddOnTypeEnum.PMDG737:

                                            // Each case declares its own local with its own name,
                                            // because C# switch sections share one scope. The same
                                            // name could not be declared twice.
                                            bool autoThrottleActive = false;

                                            //Get autoThrottleActive status to use later
                                            lock (Globals._processValuesReadWriteSyncLock)
                                            {
                                                autoThrottleActive = Globals.autoThrottleActive;
                                            }

                                            if (!autoThrottleActive)
                                            {
                                                lock (Globals._fsuipcReadWriteSyncLock)
                                                {
                                                    // The raw reading goes to offset 2340 unscaled.
                                                    // ThrottleQ_RaiseReverser2 writes its scaled
                                                    // negative values to this same offset, which is why
                                                    // this method pauses while reverse is engaged.
                                                    if (Globals.Fsuipc.FSUIPC_Write(2340, throttleValue, ref FSUIPC_ErrorSwitch, ref FSUIPC_Error))
                                                    {
                                                        Globals.Fsuipc.FSUIPC_Process(ref FSUIPC_Error);
                                                    }
                                                }
                                            }

                                            break;
                                    }
                                    break;

                                //ProSim737
                                case Globals.AvionicsTypeEnum.ProSim737:

                                    // Autothrottle and ground status are copied together under one
                                    // lock, so the decision below uses a consistent pair.
                                    bool autothrottle = false;
                                    bool onGround = false;

                                    lock (Globals._processValuesReadWriteSyncLock)
                                    {
                                        autothrottle = Globals.autoThrottleActive;
                                        onGround = Globals.onGroundStatus;
                                    }

                                    //Only write the data if not in autoThrottle or onGroundStatus, or in autoThrottle and have been SUSPENDED
                                    if (onGround || !autothrottle || autoThrottleSuspended)
                                    {
                                        // The reading is reduced by integer division by 64,
                                        // truncating toward zero. For example, 640 and 700 both
                                        // give 10, and 16383 gives 255.
                                        Int32 newThrottleValue = throttleValue / 64;

                                        // This amounts to "value differs from the last one sent",
                                        // so readings that fall in the same 64-wide step send
                                        // nothing. For example, after 640 sends 10, a reading of
                                        // 700 is skipped, and 704 sends 11.
                                        if (Math.Abs(newThrottleValue - throttle2ValueForProSimLast) > 0)
                                        {
                                            // The last value is recorded before sending, so an
                                            // identical next reading is suppressed even if the
                                            // ProSim write itself fails.
                                            throttle2ValueForProSimLast = newThrottleValue;
                                            writeDataToProSimComInterface("A_THROTTLE_RIGHT = " + newThrottleValue);
                                        }
                                    }

                                    break;

                                //ProjectMagenta
                                case Globals.AvionicsTypeEnum.ProjectMagenta:

                                    bool autoThrottleActive2 = false;

                                    //Get autoThrottleActive status to use later
                                    lock (Globals._processValuesReadWriteSyncLock)
                                    {
                                        autoThrottleActive2 = Globals.autoThrottleActive;
                                    }

                                    // ProjectMagenta uses the same offset and the same
                                    // autothrottle gating as the simulator path above.
                                    if (!autoThrottleActive2)
                                    {
                                        lock (Globals._fsuipcReadWriteSyncLock)
                                        {
                                            if (Globals.Fsuipc.FSUIPC_Write(2340, throttleValue, ref FSUIPC_ErrorSwitch, ref FSUIPC_Error))
                                            {
                                                Globals.Fsuipc.FSUIPC_Process(ref FSUIPC_Error);
                                            }
                                        }
                                    }
                                    break;

                                //CMD
                                case Globals.AvionicsTypeEnum.SimAvionics:

                                    lock (Globals._fsuipcReadWriteSyncLock)
                                    {
                                        // This target uses its own offset, 21244, and writes
                                        // regardless of autothrottle, as the SimAvionics reverser
                                        // branches do.
                                        if (Globals.Fsuipc.FSUIPC_Write(21244, throttleValue, ref FSUIPC_ErrorSwitch, ref FSUIPC_Error))
                                        {
                                            Globals.Fsuipc.FSUIPC_Process(ref FSUIPC_Error);
                                        }
                                    }

                                    break;
                            }

                            break;

                        case Globals.ControlTypeEnum.Offset:

                            bool autoThrottleActive1 = false;

                            lock (Globals._processValuesReadWriteSyncLock)
                            {
                                autoThrottleActive1 = Globals.autoThrottleActive;
                            }

                            // Offset mode writes the raw reading, unscaled, to the configured
                            // throttle lever 2 offset when autothrottle is off.
                            if (!autoThrottleActive1)
                            {
                                lock (Globals._fsuipcReadWriteSyncLock)
                                {
                                    if (Globals.Fsuipc.FSUIPC_Write(Globals.throttleLever2Offset, throttleValue, ref FSUIPC_ErrorSwitch, ref FSUIPC_Error))
                                    {
                                        Globals.Fsuipc.FSUIPC_Process(ref FSUIPC_Error);
                                    }
                                }
                            }
                            break;

                        // Unlisted control types write nothing, but execution still reaches the
                        // idle check below.
                        default:
                            break;
                    }
                }

                //Check whether lever in IDLE for reverser use only - leave 10 margin above and below for hetherogeneity of throttleValue
                if (throttleValue < 500)
                {
                    throttle2LeverIdle = true;
                }
                if (throttleValue > 510)
                {
                    throttle2LeverIdle = false;
                }
            }
        }

        /// <summary>
        /// Runs ThrottleQ_RaiseReverser2 on a thread-pool thread. The returned task completes when
        /// the reverser handling has finished.
        /// </summary>
        private async Task ThrottleQ_RaiseReverser2Async(Int16 reverserValue)
        {
            await Task.Run(() =>
            {
                ThrottleQ_RaiseReverser2(reverserValue);
            });
        }

        //ThrottleQ_RaiseReverser2
        static void ThrottleQ_RaiseReverser2(Int16 reverserValue)
        {
            // Handles one reading of reverse lever 2, using the same thresholds and scaling as
            // ThrottleQ_RaiseReverser1. It differs in using the lever 2 flags, offsets 2340 and
            // 21212, throttleLever2Offset, and the RIGHT ProSim command. The error holders are not
            // read after the FSUIPC calls.
            Int32 FSUIPC_ErrorSwitch = 0;
            Int32 FSUIPC_Error = 0;
            bool autoThrottleActive = false;
            bool onGroundStatus = false;

            // After negation, a raw 400 becomes -400 and can engage, while the closed raw -480
            // becomes +480 and releases an active reverser.
            reverserValue = (Int16)(reverserValue * -1);    //Need to reverse reverse value read in as it always -480 (closed) when inactive and goes to positive value above this when lever raised!

            //Get onGround status to use later
            lock (Globals._processValuesReadWriteSyncLock)
            {
                onGroundStatus = Globals.onGroundStatus;
            }


            // throttle2LeverIdle is maintained by processThrottle2Value. Reverse 2 can engage only
            // after a throttle 2 reading below 500 has set that flag, and no later reading above
            // 510 has cleared it.
            if ((reverserValue < -250) && throttle2LeverIdle && onGroundStatus)
            {
                // From this point processThrottle2Value returns without doing anything, for every
                // control type. This holds even for Button or Axis, which write nothing here,
                // until the release block clears the flag.
                reverser2Active = true;

                //******* CYRIREX *******
                //If CYRIREX Interface is active send to DLL, value need converting
                if (Globals.cyrirexUDP_InterfaceActive)
                {
                    lock (Globals._cyrirexUDP_InterfaceWriteSyncLock)
                    {
                        // The datagram gets the positive magnitude. For example, -400 is stored as
                        // 400.
                        udpDatagramToFlightdeck.ReverserLever2Position = (UInt16)(-reverserValue);
                    }

                    writeCYRIREX_TQ2FlightdeckUDP_Datagram();
                }

                else //******* NOT CYRIREX *******
                {
                    // Routing follows the type configured for throttle lever 2. Button and Axis
                    // produce no output but still leave reverser2Active set.
                    switch (Globals.ThrottleLever2Type)
                    {
                        case Globals.ControlTypeEnum.Button:
                            break;

                        case Globals.ControlTypeEnum.Axis:
                            break;

                        case Globals.ControlTypeEnum.Auto:

                            //Auto Type
                            switch (Globals.AvionicsType)
                            {
                                //Sim
                                case Globals.AvionicsTypeEnum.None:

                                    switch (Globals.AddOnType)
                                    {
                                        case Globals.AddOnTypeEnum.None:
                                        case Globals.AddOnTypeEnum.JetstreamProSim737:
                                        case Globals.AddOnTypeEnum.X_737:
                                        case Globals.AddOnTypeEnum.IXEG737:
                                        case Globals.AddOnTypeEnum.IFly:
                                        case Globals.AddOnTypeEnum.PMDG737:

                                            lock (Globals._processValuesReadWriteSyncLock)
                                            {
                                                autoThrottleActive = Globals.autoThrottleActive;
                                            }

                                            if (!autoThrottleActive)
                                            {
                                                //Move the fsuipc reverser lever backwards at appropriate rate based on reverserValue
                                                lock (Globals._fsuipcReadWriteSyncLock)
                                                {
                                                    // The scaled negative value goes to offset 2340, the
                                                    // same offset processThrottle2Value uses for the
                                                    // forward throttle in these Auto branches. For
                                                    // example, -400 × 1.5 gives -600.
                                                    if (Globals.Fsuipc.FSUIPC_Write(2340, (Int16)(reverserValue * 1.5), ref FSUIPC_ErrorSwitch, ref FSUIPC_Error))
                                                    {
                                                        Globals.Fsuipc.FSUIPC_Process(ref FSUIPC_Error);
                                                    }
                                                }
                                            }
                                            break;

                                    }
                                    break;

                                //ProSim737
                                case Globals.AvionicsTypeEnum.ProSim737:

                                    lock (Globals._processValuesReadWriteSyncLock)
                                    {
                                        autoThrottleActive = Globals.autoThrottleActive;
                                    }

                                    // ProSim receives the positive magnitude divided by 16. For
                                    // example, 400/16 = 25.
                                    if (!autoThrottleActive)
                                        writeDataToProSimComInterface("A_THROTTLE_REVERSE_RIGHT = " + (-reverserValue/16));

                                    break;

                                //ProjectMagenta
                                case Globals.AvionicsTypeEnum.ProjectMagenta:

                                    lock (Globals._processValuesReadWriteSyncLock)
                                    {
                                        autoThrottleActive = Globals.autoThrottleActive;
                                    }

                                    if (!autoThrottleActive)
                                    {
                                        //Move the fsuipc reverser lever backwards at appropriate rate based on reverserValue
                                        lock (Globals._fsuipcReadWriteSyncLock)
                                        {
                                            if (Globals.Fsuipc.FSUIPC_Write(2340, (Int16)(reverserValue * 1.5), ref FSUIPC_ErrorSwitch, ref FSUIPC_Error))
                                            {
                                                Globals.Fsuipc.FSUIPC_Process(ref FSUIPC_Error);
                                            }
                                        }
                                    }
                                    break;

                                //CMD
                                case Globals.AvionicsTypeEnum.SimAvionics:

                                    lock (Globals._fsuipcReadWriteSyncLock)
                                    {
                                        // SimAvionics uses offset 21212, factor 3.2 and no
                                        // autothrottle check. For example, -400 becomes -1280.
                                        if (Globals.Fsuipc.FSUIPC_Write(21212, (Int16)(reverserValue * 3.2), ref FSUIPC_ErrorSwitch, ref FSUIPC_Error))
                                        {
                                            Globals.Fsuipc.FSUIPC_Process(ref FSUIPC_Error);
                                        }
                                    }
                                    break;
                            }

                            break;

                        case Globals.ControlTypeEnum.Offset:

                            lock (Globals._processValuesReadWriteSyncLock)
                            {
                                autoThrottleActive = Globals.autoThrottleActive;
                            }

                            if (!autoThrottleActive)
                            {
                                //Move the fsuipc reverser lever backwards at appropriate rate based on reverserValue
                                lock (Globals._fsuipcReadWriteSyncLock)
                                {
                                    // The reverse value, scaled by 3.2, goes to the configured
                                    // throttle lever 2 offset, the same offset
                                    // processThrottle2Value writes the forward value to in Offset
                                    // mode.
                                    if (Globals.Fsuipc.FSUIPC_Write(Globals.throttleLever2Offset, (Int16)(reverserValue * 3.2), ref FSUIPC_ErrorSwitch, ref FSUIPC_Error))
                                    {
                                        Globals.Fsuipc.FSUIPC_Process(ref FSUIPC_Error);
                                    }
                                }
                            }
                            break;

                    }
                }
            }

            // This block runs once per engagement. Values from -250 to -150 change nothing and
            // keep the last value sent. Above -150 the flag clears and a zero goes out.
            if ((reverserValue > -150) && reverser2Active)
            {
                // Clearing the flag lets the next processThrottle2Value call write the forward
                // throttle again and resume updating the idle flag.
                reverser2Active = false;

                //******* CYRIREX *******
                //If CYRIREX Interface is active send to DLL, value need converting
                if (Globals.cyrirexUDP_InterfaceActive)
                {
                    lock (Globals._cyrirexUDP_InterfaceWriteSyncLock)
                    {
                        // A zero position reports reverse 2 as stowed to the flight deck.
                        udpDatagramToFlightdeck.ReverserLever2Position = 0;
                    }

                    writeCYRIREX_TQ2FlightdeckUDP_Datagram();
                }

                else //******* NOT CYRIREX *******
                {

                    switch (Globals.ThrottleLever2Type)
                    {
                        case Globals.ControlTypeEnum.Button:

                            break;

                        case Globals.ControlTypeEnum.Axis:

                            break;

                        case Globals.ControlTypeEnum.Auto:

                            //Auto Type
                            switch (Globals.AvionicsType)
                            {
                                //Sim
                                case Globals.AvionicsTypeEnum.None:

                                    switch (Globals.AddOnType)
                                    {
                                        case Globals.AddOnTypeEnum.None:
                                        case Globals.AddOnTypeEnum.JetstreamProSim737:
                                        case Globals.AddOnTypeEnum.X_737:
                                        case Globals.AddOnTypeEnum.IXEG737:
                                        case Globals.AddOnTypeEnum.IFly:
                                        case Globals.AddOnTypeEnum.PMDG737:

                                            lock (Globals._processValuesReadWriteSyncLock)
                                            {
                                                autoThrottleActive = Globals.autoThrottleActive;
                                            }

                                            // If autothrottle became active while reverse was
                                            // engaged, no zero is written and the last reverse
                                            // value stays at offset 2340. It remains there until a
                                            // throttle 2 write replaces it, which the autothrottle
                                            // test in that method also blocks.
                                            if (!autoThrottleActive)
                                            {
                                                //Return the fsuipc reverser lever to 0
                                                lock (Globals._fsuipcReadWriteSyncLock)
                                                {
                                                    if (Globals.Fsuipc.FSUIPC_Write(2340, (Int16)0, ref FSUIPC_ErrorSwitch, ref FSUIPC_Error))
                                                    {
                                                        Globals.Fsuipc.FSUIPC_Process(ref FSUIPC_Error);
                                                    }
                                                }
                                            }
                                            break;

                                    }
                                    break;

                                //ProSim737
                                case Globals.AvionicsTypeEnum.ProSim737:

                                    lock (Globals._processValuesReadWriteSyncLock)
                                    {
                                        autoThrottleActive = Globals.autoThrottleActive;
                                    }

                                    // ProSim receives a literal zero for the right reverser when
                                    // autothrottle is not active.
                                    if (!autoThrottleActive)
                                        writeDataToProSimComInterface("A_THROTTLE_REVERSE_RIGHT= 0");

                                    break;

                                //ProjectMagenta
                                case Globals.AvionicsTypeEnum.ProjectMagenta:

                                    lock (Globals._processValuesReadWriteSyncLock)
                                    {
                                        autoThrottleActive = Globals.autoThrottleActive;
                                    }

                                    if (!autoThrottleActive)
                                    {
                                        //Return the fsuipc reverser lever to 0
                                        lock (Globals._fsuipcReadWriteSyncLock)
                                        {
                                            if (Globals.Fsuipc.FSUIPC_Write(2340, (Int16)0, ref FSUIPC_ErrorSwitch, ref FSUIPC_Error))
                                            {
                                                Globals.Fsuipc.FSUIPC_Process(ref FSUIPC_Error);
                                            }
                                        }
                                    }
                                    break;

                                //CMD
                                case Globals.AvionicsTypeEnum.SimAvionics:
                                    lock (Globals._fsuipcReadWriteSyncLock)
                                    {
                                        // The SimAvionics zero is written regardless of
                                        // autothrottle, matching the engaging branch.
                                        if (Globals.Fsuipc.FSUIPC_Write(21212, (Int16)0, ref FSUIPC_ErrorSwitch, ref FSUIPC_Error))
                                        {
                                            Globals.Fsuipc.FSUIPC_Process(ref FSUIPC_Error);
                                        }
                                    }
                                    break;
                            }

                            break;

                        case Globals.ControlTypeEnum.Offset:

                            lock (Globals._processValuesReadWriteSyncLock)
                            {
                                autoThrottleActive = Globals.autoThrottleActive;
                            }

                            if (!autoThrottleActive)
                            {
                                //Return the fsuipc reverser lever to 0
                                lock (Globals._fsuipcReadWriteSyncLock)
                                {
                                    // Offset mode writes zero to the configured throttle lever 2
                                    // offset, replacing the negative reverse value, unless
                                    // autothrottle is active.
                                    if (Globals.Fsuipc.FSUIPC_Write(Globals.throttleLever2Offset, (Int16)0, ref FSUIPC_ErrorSwitch, ref FSUIPC_Error))
                                    {
                                        Globals.Fsuipc.FSUIPC_Process(ref FSUIPC_Error);
                                    }
                                }
                            }
                            break;
                    }
                }
            }
        }
    }
}
