/*
 * Supervises the throttle quadrant hardware against simulator state and passes lever, switch and
 * lamp events on to whichever avionics interface is configured. A supervision pass copies shared
 * flight values under the process-values lock. It then drives autopilot disconnect, the flight
 * detent, the reverser stage locks, spoiler deploy and retract, and the parking brake through the
 * ThrottleQ_ helpers. Each Raise method switches on Globals.AvionicsType. For the hardwired None
 * type it also checks whether the UDP datagram interface is active, and otherwise switches on
 * Globals.AddOnType, then sets datagram fields, writes FSUIPC offsets, sends SimConnect events or
 * sends text commands. Separate locks guard the process values, the outgoing datagram, FSUIPC,
 * SimConnect and the PoKeys device. Several handlers block the calling thread: for 1 s before
 * closing a disconnect pulse, or for up to ten 10 ms polls while waiting for a handshake.
 */
using System;
using System.Threading;
using System.Timers;
using PoKeysDevice_DLL;
using SharpDX.DirectInput;

namespace JalsaTor
{
    partial class SELDENO_ReadValues
    {
        /// <summary>
        /// Each call makes one pass over the shared values and issues commands. AircraftState is a
        /// two-state machine (OnGround, Flying) that persists between calls and is advanced here.
        /// The parking brake section can end the pass early with return. Because it is the last
        /// section, every earlier step has already run by the time that happens.
        /// </summary>
        public static void InternalSupervision()
        {
            // ProSim737 only. atIsEngagedOld holds the last engagement value seen, so lever
            // positions are pushed once on the edge where the autothrottle drops out, not on every
            // pass. A change to engaged only updates the stored value.
            if (Globals.AvionicsType == Globals.AvionicsTypeEnum.ProSim737)
            {
                if(Globals.proSimTCP_InterfaceDataType.AtIsEngaged != atIsEngagedOld)
                {
                    atIsEngagedOld = Globals.proSimTCP_InterfaceDataType.AtIsEngaged;

                    if (Globals.proSimTCP_InterfaceDataType.AtIsEngaged == false)
                    {
                        // The corrected position is divided by 16 before it is sent as text. For
                        // example, a corrected position of 3200 becomes "A_THROTTLE_LEFT = 200".
                        writeDataToProSimComInterface("A_THROTTLE_LEFT = " + (Throttle1Lever.CorrectedPos(Throttle1Lever.RawLeverPosition) / 16));
                        writeDataToProSimComInterface("A_THROTTLE_RIGHT = " + (Throttle2Lever.CorrectedPos(Throttle2Lever.RawLeverPosition) / 16));
                    }
                }
            }

            //Store globally shared values to local ones
            bool stabTrimManElecSwitchNormal = false;
            bool autopilotEngaged = false;
            bool stabTrimOperated = false;

            // The three flags are read together under one lock, so the disconnect check below sees
            // values from a single moment rather than a mix of old and new.
            lock (Globals._processValuesReadWriteSyncLock)
            {
                stabTrimManElecSwitchNormal = Globals.stabTrimManElecNormalSwitch;
                autopilotEngaged = Globals.autopilotEngagementStatus;
                // Any positive count of trim triggers counts as trim operated. Zero or a negative
                // count does not.
                stabTrimOperated = Globals.trimTriggered > 0;
                // The throttle override command is copied into the outgoing datagram here, under
                // the datagram's write lock, so every later send in this pass carries the current
                // value.
                lock (Globals._cyrirexUDP_InterfaceWriteSyncLock)
                {
                    udpDatagramToFlightdeck.ThrottleOverrideCmd = Globals._throttleOverrideCmd;
                }
            }

            //Check stab far disconnect condition
            if (stabTrimManElecSwitchNormal && autopilotEngaged && stabTrimOperated)
            {
                // All three conditions must hold. autopilotEngaged is necessarily true here, so
                // the callee always takes its disconnect path and never its release path from this
                // call site.
                ThrottleQ_RaiseAutopilotDisconnect(true, autopilotEngaged);
            }

            //Store globally shared values to local ones
            bool onGround = false;
            bool below50Feet = false;
            bool parkingBrakeSet = false;
            bool parkingBrakeSwitch = false;
            short leftToeBrake = 0;
            short rightToeBrake = 0;
            int groundSpeed = 0;

            // The values are copied into locals under the lock and used afterwards without it.
            // Device and simulator calls later in the pass therefore never run while the
            // process-values lock is held.
            lock (Globals._processValuesReadWriteSyncLock)
            {
                onGround = Globals.onGroundStatus;
                below50Feet = Globals.aircraftIsBelow50Feet;
                parkingBrakeSet = Globals.parkingBrakeSet;
                parkingBrakeSwitch = Globals.parkingBrakeSwitch;
                leftToeBrake = Globals.leftToeBrake;
                rightToeBrake = Globals.rightToeBrake;
                groundSpeed = Globals.aircraftGroundspeed;
            }

            //Block flight detent while on ground
            ThrottleQ_RaiseReleaseFlightDetend(onGround);

            //Lift the retarded reverser safety mechanism according to altitude the aircraft is below
            if (Globals.serialIsProVariant)
            {
                // Runs on every pass for the pro variant, so stage 1 follows altitude
                // continuously. It is released below 50 feet and blocked again as soon as
                // below50Feet turns false.
                if (below50Feet)
                {
                    ThrottleQ_ReleaseReverserLeverStage1();
                }
                else
                {
                    ThrottleQ_BlockReverserLeverStage1();
                }
            }

            // Only the two enum cases are handled. OnGround moves to Flying when onGround goes
            // false. Flying moves to OnGround on touchdown and restarts the landing stopwatch.
            switch (AircraftState)
            {
                case AircraftStateEnum.OnGround:

                    //Lift the retarded reverser safety mechanism 2
                    if (Globals.serialIsProVariant)
                    {
                        // Either reverser switch starts ReverserActivateStage2Timer. The guard
                        // enables it only while it is off, so repeated passes do not touch a
                        // running timer. With neither switch active, stage 2 is blocked at once.
                        if (leftReverserSwitchActivated || rightReverserSwitchActivated)
                        {
                            if (!ReverserActivateStage2Timer.Enabled)
                            {
                                ReverserActivateStage2Timer.Enabled = true;
                            }
                        }
                        else
                        {
                            ThrottleQ_BlockReverserLeverStage2();
                        }
                    }

                    //Check spoiler retract conditions on ground
                    if ((!throttle1LeverIdle || !throttle2LeverIdle) && (!reverser1Active || !reverser2Active))
                    {
                        // Retraction needs all of the following: at least one throttle off idle,
                        // at least one reverser inactive, more than 5000 ms since touchdown,
                        // spoilers up, and no external control. For example, advancing a throttle
                        // 3 s after touchdown does nothing, while doing so 5.1 s after touchdown
                        // retracts the spoilers.
                        if (TimeAfterLandingStopwatch.ElapsedMilliseconds > 5000 && spoilerCondition == SpoilerEnumState.SpoilerUp && !Globals.externalControlActive)
                        {
                            ThrottleQ_RetractSpoilers();
                        }
                    }

                    //Check if the spoilers have to be deployed during landing and rollout
                    if (reverser1Active || reverser2Active)
                    {
                        // Spoilers are deployed only above a ground speed of 28 with a reverser
                        // active, and only from the Down or Off state. Armed and Up states are
                        // left as they are.
                        if (groundSpeed > 28)
                        {
                            if (spoilerCondition == SpoilerEnumState.SpoilerDown || spoilerCondition == SpoilerEnumState.SpoilerOff)
                            {
                                if (!Globals.externalControlActive)
                                {
                                    ThrottleQ_DeploySpoilers(4095);
                                }
                            }
                        }
                    }

                    //Set aircraft state to "flying" when airborne
                    if (!onGround)
                    {
                        AircraftState = AircraftStateEnum.Flying;
                    }
                    break;

                case AircraftStateEnum.Flying:

                    //Check if the spoilers have to be deployed during descent
                    if (spoilerCondition == SpoilerEnumState.SpoilerArmed & onGround)
                    {
                        if (!Globals.externalControlActive)
                        {
                            ThrottleQ_DeploySpoilers(4095);
                        }
                    }

                    //Set aircraft state to "on ground" after touch down
                    if (onGround)
                    {
                        AircraftState = AircraftStateEnum.OnGround;
                        // Restart zeroes and starts the stopwatch, so the 5000 ms retract rule in
                        // the OnGround case counts from this touchdown.
                        TimeAfterLandingStopwatch.Restart();
                    }
                    break;
            }

            //Check remote procedure call conditions for CYRIREX
            if (!Globals.cyrirexUDP_InterfaceActive)
            {
                //Check of parking brake release conditions
                if (!parkingBrakeSwitch && !parkingBrakeSet)
                {
                    // This branch is reached only with neither the switch nor the set flag on.
                    // Both toe brakes above 4000 at a ground speed below 1 release the brake, and
                    // both below 2000 apply it. For example, 4500 and 4200 give Released, 1500 and
                    // 1800 give Applied, and 4500 with 1800 changes nothing. While moving, or off
                    // the ground, nothing is commanded.
                    if (onGround && leftToeBrake > 4000 && rightToeBrake > 4000 && groundSpeed < 1)
                    {
                        ThrottleQ_BlockParkingBrake(ParkingBrakeStateEnum.Released);
                        return;
                    }

                    if (onGround && leftToeBrake < 2000 && rightToeBrake < 2000 && groundSpeed < 1)
                    {
                        ThrottleQ_BlockParkingBrake(ParkingBrakeStateEnum.Applied);
                        return;
                    }
                }
                //Check of parking brake set conditions
                else
                {
                    // This branch is reached when the switch, the set flag or both are on. Both on
                    // gives Applied. Either one alone gives Released.
                    if (parkingBrakeSwitch && parkingBrakeSet)
                    {
                        ThrottleQ_BlockParkingBrake(ParkingBrakeStateEnum.Applied);
                        return;
                    }

                    if (parkingBrakeSwitch && !parkingBrakeSet)
                    {
                        ThrottleQ_BlockParkingBrake(ParkingBrakeStateEnum.Released);
                        return;
                    }

                    if (!parkingBrakeSwitch && parkingBrakeSet)
                    {
                        ThrottleQ_BlockParkingBrake(ParkingBrakeStateEnum.Released);
                    }
                }
            }
        }

        /// <summary>
        /// Drives the engine 1 fire lamp pin. The call is skipped silently when the PoKeys device
        /// is not connected, and the lock serialises it with every other PoKeys access in this
        /// class.
        /// </summary>
        public static void ThrottleQ_RaiseFireIndicationEngine1(bool state)
        {
            lock (Globals._pokeysReadWriteSyncLock)
            {
                if (PokeysSELDENODevice.Connected())
                {
                    PokeysSELDENODevice.SetOutput((byte)PinConfigSELDENO.FireIndicationEngine1, state);
                }
            }
        }

        //Fire warning light control on SELDENO
        public static void ThrottleQ_RaiseFireIndicationEngine2(bool state)
        {
            lock (Globals._pokeysReadWriteSyncLock)
            {
                if (PokeysSELDENODevice.Connected())
                {
                    PokeysSELDENODevice.SetOutput((byte)PinConfigSELDENO.FireIndicationEngine2, state);
                }
            }
        }

        //Autopilot disconnect hard wire control
        public static void ThrottleQ_RaiseAutopilotDisconnect(bool disconnectPushed, bool autopilotEngaged)
        {
            // dwResult and pbuffer are shared by reference across every FSUIPC call in the method
            // and are otherwise unused here.
            int dwResult = 0;
            int pbuffer = 0;

            switch (Globals.AvionicsType)
            {
                //Hard wire used
                case Globals.AvionicsTypeEnum.None:
                    // With the datagram interface, the command flag set by a push stays true until
                    // a later call with disconnectPushed or autopilotEngaged false. That later
                    // call clears the flag after a 1 s wait.
                    if (disconnectPushed && autopilotEngaged == true)
                    {
                        //UDP interface
                        if (Globals.cyrirexUDP_InterfaceActive)
                        {
                            lock (Globals._cyrirexUDP_InterfaceWriteSyncLock)
                            {
                                // The flag is set under the datagram write lock. The datagram is
                                // then written after that lock has been released.
                                udpDatagramToFlightdeck.AutopilotDisconnectCommand = true;
                            }

                            writeCYRIREX_TQ2FlightdeckUDP_Datagram();
                        }
                        //FSUIPC interface
                        else
                        {
                            switch (Globals.AddOnType)
                            {
                                case Globals.AddOnTypeEnum.IFly:
                                    lock (Globals._fsuipcReadWriteSyncLock)
                                    {
                                        // FSUIPC_Write only queues the value. FSUIPC_Process sends
                                        // it, and here it runs only when the write was accepted.
                                        if (Globals.Fsuipc.FSUIPC_Write(0x9400, (Int16)0xE8, ref dwResult, ref pbuffer)) Globals.Fsuipc.FSUIPC_Process(ref pbuffer);

                                        //Wait for AT to send back reaction of acknowledge handshaking (auto throttle disconnect offset 0x9400 is set zero by FS-Iris-BUS), timeout then after 100 ms
                                        int buffer1 = 0;
                                        ushort buffer2 = 0;
                                        int cnt = 0;
                                        // The loop reads the two bytes at the same offset up to
                                        // ten times with 10 ms between reads. It stops early once
                                        // the value reads 0xFFFF, and buffer2 starts at 0, so at
                                        // least one read happens. The FSUIPC lock is held for the
                                        // whole loop, so other FSUIPC users wait for up to about
                                        // 100 ms. An acknowledgement on the third read, for
                                        // example, ends the loop after about 30 ms.
                                        do
                                        {
                                            Globals.Fsuipc.FSUIPC_Read(0x9400, 2, ref buffer1, ref pbuffer);

                                            if (Globals.Fsuipc.FSUIPC_Process(ref pbuffer))
                                            {
                                                Globals.Fsuipc.FSUIPC_Get(ref buffer1, ref buffer2);
                                            }

                                            Thread.Sleep(10);
                                            cnt++;
                                        }
                                        while (buffer2 != 0xFFFF && cnt < 10);
                                    }
                                    break;

                                case Globals.AddOnTypeEnum.None:
                                case Globals.AddOnTypeEnum.X_737:
                                case Globals.AddOnTypeEnum.JetstreamProSim737:
                                case Globals.AddOnTypeEnum.IXEG737:
                                    lock (Globals._fsuipcReadWriteSyncLock)
                                    {
                                        // These add-on types share one zero write to a single
                                        // offset, which is sent only if the write was accepted.
                                        if (Globals.Fsuipc.FSUIPC_Write(0x07BC, (Int16)0x00, ref dwResult, ref pbuffer)) Globals.Fsuipc.FSUIPC_Process(ref pbuffer);
                                    }
                                    break;

                                case Globals.AddOnTypeEnum.PMDG737:
                                    if (Globals.SimconnectConnected)
                                    {
                                        // The same event is sent with 1 and then 0 back to back
                                        // under the SimConnect lock, giving a press followed by a
                                        // release. Nothing is sent while SimConnect is
                                        // disconnected.
                                        lock (Globals._simConnectReadWriteSyncLock)
                                        {
                                            //If the dataref is accessible create data blocks and send them to the PMDG simulator                            
                                            Globals.PMDG_I_O.SetSimData(PMDG_SDK.PMDGEvents.EVT_MCP_DISENGAGE_BAR, 1);
                                            Globals.PMDG_I_O.SetSimData(PMDG_SDK.PMDGEvents.EVT_MCP_DISENGAGE_BAR, 0);
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                    else
                    {
                        //UDP interface
                        if (Globals.cyrirexUDP_InterfaceActive)
                        {
                            // Blocks the calling thread for one second before clearing the flag.
                            // Any datagram sent by other code in that second still carries the
                            // disconnect command.
                            Thread.Sleep(1000);

                            //Close AP disconnect circle
                            lock (Globals._cyrirexUDP_InterfaceWriteSyncLock)
                            {
                                udpDatagramToFlightdeck.AutopilotDisconnectCommand = false;
                            }

                            //Send
                            writeCYRIREX_TQ2FlightdeckUDP_Datagram();
                        }
                    }
                    break;

                case Globals.AvionicsTypeEnum.SimAvionics:
                    // The SimAvionics type acts only on a push. A release call does nothing for
                    // this type.
                    if (disconnectPushed && autopilotEngaged == true)
                    {
                        lock (Globals._fsuipcReadWriteSyncLock)
                        {
                            if (Globals.Fsuipc.FSUIPC_Write(0x53FE, (Int16)0x0227, ref dwResult, ref pbuffer)) Globals.Fsuipc.FSUIPC_Process(ref pbuffer);
                        }
                    }
                    break;

                case Globals.AvionicsTypeEnum.ProjectMagenta:
                    if (disconnectPushed && autopilotEngaged == true)
                    {
                        lock (Globals._fsuipcReadWriteSyncLock)
                        {
                            if (Globals.Fsuipc.FSUIPC_Write(0x050A, (Int16)0x0002, ref dwResult, ref pbuffer)) Globals.Fsuipc.FSUIPC_Process(ref pbuffer);

                            // Right after the FSUIPC write, and still inside the FSUIPC lock,
                            // AutopilotDisconnectTimer is set to 250 ms and enabled.
                            AutopilotDisconnectTimer.Interval = 250;
                            AutopilotDisconnectTimer.Enabled = true;
                        }
                    }
                    break;

                case Globals.AvionicsTypeEnum.ProSim737:
                    if (disconnectPushed && autopilotEngaged == true)
                    {
                        // A push sends Pushed and then Normal at once. Every other call sends only
                        // Normal, so the switch value always ends at Normal.
                        writeDataToProSimComInterface("S_YOKE_AP_DISCONNECT_CAPT = Pushed");
                        writeDataToProSimComInterface("S_YOKE_AP_DISCONNECT_CAPT = Normal");
                    }
                    else
                    {
                        writeDataToProSimComInterface("S_YOKE_AP_DISCONNECT_CAPT = Normal");
                    }
                    break;
            }
        }

        //Auto throttle disconnect hard wire control
        public static void ThrottleQ_RaiseAutoThrottleDisconnect(bool atDisconnectPushed)
        {
            // Like the autopilot handler, but for the UDP and FSUIPC paths it may also rewrite the
            // current lever positions alongside the disconnect command.
            int dwResult = 0;
            int pbuffer = 0;

            switch (Globals.AvionicsType)
            {
                //Hard wire used
                case Globals.AvionicsTypeEnum.None:
                    //UDP interface
                    if (Globals.cyrirexUDP_InterfaceActive)
                    {
                        // A push sets the flag and both lever positions scaled by 4. For example,
                        // a corrected position of 1000 is sent as 4000. Convert.ToUInt16 throws an
                        // OverflowException for a product outside 0 to 65535.
                        if (atDisconnectPushed)
                        {
                            lock (Globals._cyrirexUDP_InterfaceWriteSyncLock)
                            {
                                udpDatagramToFlightdeck.AutothrottleDisconnectCommand = true;
                                udpDatagramToFlightdeck.ThrottleLever1Position = Convert.ToUInt16(Throttle1Lever.CorrectedPos(Throttle1Lever.RawLeverPosition) * 4);
                                udpDatagramToFlightdeck.ThrottleLever2Position = Convert.ToUInt16(Throttle2Lever.CorrectedPos(Throttle2Lever.RawLeverPosition) * 4);
                            }

                            writeCYRIREX_TQ2FlightdeckUDP_Datagram();
                        }
                        else
                        {
                            // A release waits one second and then clears only the disconnect flag.
                            // The lever positions in the datagram are left as they were.
                            Thread.Sleep(1000);

                            //Close AT disconnect circle
                            lock (Globals._cyrirexUDP_InterfaceWriteSyncLock)
                            {
                                udpDatagramToFlightdeck.AutothrottleDisconnectCommand = false;
                            }

                            //Send
                            writeCYRIREX_TQ2FlightdeckUDP_Datagram();
                        }
                    }
                    else //FSUIPC interface
                    {
                        switch (Globals.AddOnType)
                        {
                            case Globals.AddOnTypeEnum.None:
                            case Globals.AddOnTypeEnum.JetstreamProSim737:
                            case Globals.AddOnTypeEnum.X_737:
                                if (atDisconnectPushed)
                                {
                                    lock (Globals._fsuipcReadWriteSyncLock)
                                    {
                                        // Zero is written to four offsets. The last three writes
                                        // and the Process call happen only if the first write was
                                        // accepted.
                                        if (Globals.Fsuipc.FSUIPC_Write(0x07DC, 0, ref dwResult, ref pbuffer))
                                        {
                                            //Take these offsets into account as well for JS 737, reaching full range
                                            Globals.Fsuipc.FSUIPC_Write(0x07E4, 0, ref dwResult, ref pbuffer);
                                            Globals.Fsuipc.FSUIPC_Write(0x080C, 0, ref dwResult, ref pbuffer);
                                            Globals.Fsuipc.FSUIPC_Write(0x0810, 0, ref dwResult, ref pbuffer);

                                            Globals.Fsuipc.FSUIPC_Process(ref pbuffer);
                                        }
                                    }
                                }
                                break;

                            case Globals.AddOnTypeEnum.IFly:
                                if (atDisconnectPushed)
                                {
                                    lock (Globals._fsuipcReadWriteSyncLock)
                                    {
                                        // This uses the same write-then-poll handshake as the
                                        // autopilot disconnect, with a different command value. It
                                        // blocks for up to about 100 ms under the FSUIPC lock.
                                        if (Globals.Fsuipc.FSUIPC_Write(0x9400, (Int16)0xE9, ref dwResult, ref pbuffer)) Globals.Fsuipc.FSUIPC_Process(ref pbuffer);

                                        //Wait for AT to send back reaction of acknowledge handshaking (auto throttle disconnect offset 0x9400 is set zero by FS-Iris-BUS), timeout then after 100 ms
                                        int buffer1 = 0;
                                        ushort buffer2 = 0;
                                        int cnt = 0;
                                        do
                                        {
                                            Globals.Fsuipc.FSUIPC_Read(0x9400, 2, ref buffer1, ref pbuffer);
                                            if (Globals.Fsuipc.FSUIPC_Process(ref pbuffer))
                                            {
                                                Globals.Fsuipc.FSUIPC_Get(ref buffer1, ref buffer2);
                                            }
                                            Thread.Sleep(10);
                                            cnt++;
                                        }
                                        while (buffer2 != 0xFFFF && cnt < 10);
                                    }
                                }
                                break;

                            case Globals.AddOnTypeEnum.PMDG737:
                                if (atDisconnectPushed && Globals.SimconnectConnected)
                                {
                                    lock (Globals._simConnectReadWriteSyncLock)
                                    {
                                        // Both disengage events are sent with the same parameter.
                                        // Nothing is sent when the button is released or
                                        // SimConnect is disconnected.
                                        Globals.PMDG_I_O.SetSimData(PMDG_SDK.PMDGEvents.EVT_CONTROL_STAND_AT1_DISENGAGE_SWITCH, 536870912);
                                        Globals.PMDG_I_O.SetSimData(PMDG_SDK.PMDGEvents.EVT_CONTROL_STAND_AT2_DISENGAGE_SWITCH, 536870912);
                                    }
                                }
                                break;

                            case Globals.AddOnTypeEnum.IXEG737:
                                if (atDisconnectPushed)
                                {
                                    lock (Globals._fsuipcReadWriteSyncLock)
                                    {
                                        //Event is the other way round, with open toggle switch 0x0810 is zero, there is no blocking logic
                                        if (Globals.Fsuipc.FSUIPC_Write(0x0810, 0, ref dwResult, ref pbuffer)) Globals.Fsuipc.FSUIPC_Process(ref pbuffer);
                                    }
                                }
                                break;
                        }

                        //Update levers by various interfaces (keep disconnect of IOWarrior away from dynamic spoiler movement)
                        if (!_syncIO)
                        {
                            // This runs after the add-on switch whether the button was pushed or
                            // released, unless _syncIO is set. reverser1Active alone picks the
                            // formula for both levers. Forward thrust is scaled by 4, for example
                            // 2000 becomes 8000. Reverse is negated and scaled by 3.2, for example
                            // 1000 becomes -3200. The second lever is written only if the first
                            // write was accepted.
                            lock (Globals._fsuipcReadWriteSyncLock)
                            {
                                if (!reverser1Active)
                                {
                                    if (Globals.Fsuipc.FSUIPC_Write(0x088C, (Int16)(Throttle1Lever.CorrectedPos(Throttle1Lever.RawLeverPosition) * 4), ref dwResult, ref pbuffer))
                                    {
                                        Globals.Fsuipc.FSUIPC_Write(0x0924, (Int16)(Throttle2Lever.CorrectedPos(Throttle2Lever.RawLeverPosition) * 4), ref dwResult, ref pbuffer);
                                        Globals.Fsuipc.FSUIPC_Process(ref pbuffer);
                                    }
                                }
                                else
                                {
                                    if (Globals.Fsuipc.FSUIPC_Write(0x088C, (Int16)(-Reverser1Lever.CorrectedPos(Reverser1Lever.RawLeverPosition) * 3.2), ref dwResult, ref pbuffer))
                                    {
                                        Globals.Fsuipc.FSUIPC_Write(0x0924, (Int16)(-Reverser2Lever.CorrectedPos(Reverser2Lever.RawLeverPosition) * 3.2), ref dwResult, ref pbuffer);
                                        Globals.Fsuipc.FSUIPC_Process(ref pbuffer);
                                    }
                                }
                            }
                        }
                    }
                    break;

                case Globals.AvionicsTypeEnum.SimAvionics:
                    // Sends a SimAvionics event value on push only. A release writes nothing.
                    if (atDisconnectPushed)
                    {
                        lock (Globals._fsuipcReadWriteSyncLock)
                        {
                            if (Globals.Fsuipc.FSUIPC_Write(0x53FE, (Int16)0x0233, ref dwResult, ref pbuffer)) Globals.Fsuipc.FSUIPC_Process(ref pbuffer);
                        }
                    }
                    break;

                case Globals.AvionicsTypeEnum.ProjectMagenta:
                    // The whole branch runs inside the FSUIPC lock. A push writes its value and
                    // then, unless _syncIO is set, rewrites the lever offsets with the same
                    // scaling as the hardwired path. A release writes zero to the same offset.
                    lock (Globals._fsuipcReadWriteSyncLock)
                    {
                        if (atDisconnectPushed)
                        {
                            if (Globals.Fsuipc.FSUIPC_Write(0x050A, (Int16)0x0004, ref dwResult, ref pbuffer)) Globals.Fsuipc.FSUIPC_Process(ref pbuffer);

                            //Update levers by various interfaces
                            if (!_syncIO)
                            {
                                if (!reverser1Active)
                                {
                                    if (Globals.Fsuipc.FSUIPC_Write(0x088C, (Int16)(Throttle1Lever.CorrectedPos(Throttle1Lever.RawLeverPosition) * 4), ref dwResult, ref pbuffer))
                                    {
                                        Globals.Fsuipc.FSUIPC_Write(0x0924, (Int16)(Throttle2Lever.CorrectedPos(Throttle2Lever.RawLeverPosition) * 4), ref dwResult, ref pbuffer);
                                        Globals.Fsuipc.FSUIPC_Process(ref pbuffer);
                                    }
                                }
                                else
                                {
                                    if (Globals.Fsuipc.FSUIPC_Write(0x088C, (Int16)(-Reverser1Lever.CorrectedPos(Reverser1Lever.RawLeverPosition) * 3.2), ref dwResult, ref pbuffer))
                                    {
                                        Globals.Fsuipc.FSUIPC_Write(0x0924, (Int16)(-Reverser2Lever.CorrectedPos(Reverser2Lever.RawLeverPosition) * 3.2), ref dwResult, ref pbuffer);
                                        Globals.Fsuipc.FSUIPC_Process(ref pbuffer);
                                    }

                                }
                            }
                        }
                        else
                        {
                            if (Globals.Fsuipc.FSUIPC_Write(0x050A, (Int16)0x0000, ref dwResult, ref pbuffer)) Globals.Fsuipc.FSUIPC_Process(ref pbuffer);
                        }
                    }
                    break;

                case Globals.AvionicsTypeEnum.ProSim737:
                    // A push sends the disengage text. Unless _syncIO is set, forward lever
                    // positions are then sent as text divided by 16, while reverse positions go to
                    // the FSUIPC lever offsets negated and scaled by 3.2. The FSUIPC lock is held
                    // around both kinds of output. A release sends Off.
                    if (atDisconnectPushed)
                    {
                        writeDataToProSimComInterface("S_THROTTLE_AT_DISENGAGE_2 = Pushed");

                        //Update levers by various interfaces (keep disconnect of IOWarrior away from dynamic spoiler movement)
                        if (!_syncIO)
                        {
                            lock (Globals._fsuipcReadWriteSyncLock)
                            {
                                //Keep spoiler movement apart from throttle movement in any case, otherwise comment the following "if" block
                                if (!reverser1Active)
                                {
                                    writeDataToProSimComInterface("A_THROTTLE_LEFT = " + (Throttle1Lever.CorrectedPos(Throttle1Lever.RawLeverPosition) / 16));
                                    writeDataToProSimComInterface("A_THROTTLE_RIGHT = " + (Throttle2Lever.CorrectedPos(Throttle2Lever.RawLeverPosition) / 16));
                                }
                                else
                                {
                                    if (Globals.Fsuipc.FSUIPC_Write(0x088C, (Int16)(-Reverser1Lever.CorrectedPos(Reverser1Lever.RawLeverPosition) * 3.2), ref dwResult, ref pbuffer))
                                    {
                                        Globals.Fsuipc.FSUIPC_Write(0x0924, (Int16)(-Reverser2Lever.CorrectedPos(Reverser2Lever.RawLeverPosition) * 3.2), ref dwResult, ref pbuffer);
                                        Globals.Fsuipc.FSUIPC_Process(ref pbuffer);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        writeDataToProSimComInterface("S_THROTTLE_AT_DISENGAGE_2 = Off");
                    }
                    break;
            }
        }

        //Parking brake control
        private static void ThrottleQ_RaiseParkingBrake(Int16 brakeValue)
        {
            // brakeValue is interpreted differently by each interface. The datagram flag is true
            // only for values above 0. The FSUIPC paths write the raw value to one offset.
            // ProSim737 sends Off only for exactly 0, so any other value, negative included, gives
            // On.
            int dwResult = 0;
            int pbuffer = 0;

            switch (Globals.AvionicsType)
            {
                //Hard wire used
                case Globals.AvionicsTypeEnum.None:
                    //UDP interface
                    if (Globals.cyrirexUDP_InterfaceActive)
                    {
                        lock (Globals._cyrirexUDP_InterfaceWriteSyncLock)
                        {
                            udpDatagramToFlightdeck.ParkingBrakeCommand = brakeValue > 0;
                        }

                        writeCYRIREX_TQ2FlightdeckUDP_Datagram();
                    }
                    else //FSUIPC interface
                    {
                        switch (Globals.AddOnType)
                        {
                            case Globals.AddOnTypeEnum.None:
                            case Globals.AddOnTypeEnum.IFly:
                            case Globals.AddOnTypeEnum.JetstreamProSim737:
                            case Globals.AddOnTypeEnum.X_737:
                            case Globals.AddOnTypeEnum.IXEG737:
                            case Globals.AddOnTypeEnum.PMDG737:
                                lock (Globals._fsuipcReadWriteSyncLock)
                                {
                                    if (Globals.Fsuipc.FSUIPC_Write(0x0BC8, brakeValue, ref dwResult, ref pbuffer)) Globals.Fsuipc.FSUIPC_Process(ref pbuffer);
                                }
                                break;
                        }
                    }
                    break;

                case Globals.AvionicsTypeEnum.ProSim737:
                    if (brakeValue == 0)
                    {
                        writeDataToProSimComInterface("S_MIP_PARKING_BRAKE = Off");
                    }
                    else
                    {
                        writeDataToProSimComInterface("S_MIP_PARKING_BRAKE = On");
                    }
                    break;

                case Globals.AvionicsTypeEnum.SimAvionics:
                case Globals.AvionicsTypeEnum.ProjectMagenta:
                    lock (Globals._fsuipcReadWriteSyncLock)
                    {
                        if (Globals.Fsuipc.FSUIPC_Write(0x0BC8, brakeValue, ref dwResult, ref pbuffer)) Globals.Fsuipc.FSUIPC_Process(ref pbuffer);
                    }
                    break;
            }
        }

        //Parking brake light control
        public static void ThrottleQ_RaiseParkingBrakeLight(bool parkingBrakeLightState)
        {
            // When energizing is configured to affect the lamp, a requested on state is ANDed with
            // battery power. The output is written only when the result differs from
            // parkingBrakeLightStateOld. The stored value is updated even when the device is not
            // connected, so that state is not resent later.
            if (Globals.aircraftEngergizingStateInfluencesPB_Light)
            {
                parkingBrakeLightState = parkingBrakeLightState & Globals.batteryOfAircraftOn;
            }

            if (parkingBrakeLightStateOld != parkingBrakeLightState)
            {
                parkingBrakeLightStateOld = parkingBrakeLightState;

                lock (Globals._pokeysReadWriteSyncLock)
                {
                    if (PokeysSELDENODevice.Connected())
                    {
                        PokeysSELDENODevice.SetOutput((byte)PinConfigSELDENO.ParkingBrakeLight, parkingBrakeLightState);
                    }
                }
            }
        }

        //Decal light control
        public static void ThrottleQ_RaiseDecalsLight(bool state)
        {
            // Unlike the parking brake lamp, there is no change check here. Every call writes the
            // pin while the device is connected.
            lock (Globals._pokeysReadWriteSyncLock)
            {
                if (PokeysSELDENODevice.Connected())
                {
                    PokeysSELDENODevice.SetOutput((byte)PinConfigSELDENO.Decals, state);
                }
            }
        }

        //Fuel cut off control 1
        private static void ThrottleQ_RaiseFuelCutOff1(bool fuelCutOffPushed)
        {
            int dwResult = 0;
            int pbuffer = 0;
            // Pushed gives 0 and released gives 0x3FFF for the shared offset. For the iFly path,
            // pushed gives 0x1FF and released gives 0x1FE.
            Int16 fuelCuftOffSwitchValue = (Int16)(fuelCutOffPushed ? 0 : 0x3FFF);

            //Needed for iFly with axis value output (FSX-SE only)
            Int16 iFlyFuelCutoffOffset = (Int16)(fuelCutOffPushed ? 0x1FF : 0x1FE);

            switch (Globals.AvionicsType)
            {
                //Hard wire used
                case Globals.AvionicsTypeEnum.None:
                    //UDP interface
                    if (Globals.cyrirexUDP_InterfaceActive)
                    {
                        // The datagram carries the lever state as a plain bool and is written
                        // after the lock has been released.
                        lock (Globals._cyrirexUDP_InterfaceWriteSyncLock)
                        {
                            udpDatagramToFlightdeck.FuelCutoffLever1Command = fuelCutOffPushed;
                        }

                        writeCYRIREX_TQ2FlightdeckUDP_Datagram();
                    }
                    else //FSUIPC interface
                    {
                        switch (Globals.AddOnType)
                        {
                            case Globals.AddOnTypeEnum.IFly:
                                lock (Globals._fsuipcReadWriteSyncLock)
                                {
                                    // The handshake loop is the same as in the disconnect handlers
                                    // and can hold the FSUIPC lock for about 100 ms.
                                    if (Globals.Fsuipc.FSUIPC_Write(0x9400, iFlyFuelCutoffOffset, ref dwResult, ref pbuffer)) Globals.Fsuipc.FSUIPC_Process(ref pbuffer);

                                    //Wait for AT to send back reaction of acknowledge handshaking (auto throttle disconnect offset 0x9400 is set zero by FS-Iris-BUS), timeout then after 100 ms
                                    int buffer1 = 0;
                                    ushort buffer2 = 0;
                                    int cnt = 0;
                                    do
                                    {
                                        Globals.Fsuipc.FSUIPC_Read(0x9400, 2, ref buffer1, ref pbuffer);
                                        if (Globals.Fsuipc.FSUIPC_Process(ref pbuffer))
                                        {
                                            Globals.Fsuipc.FSUIPC_Get(ref buffer1, ref buffer2);
                                        }
                                        Thread.Sleep(10);
                                        cnt++;
                                    }
                                    while (buffer2 != 0xFFFF && cnt < 10);
                                }
                                break;

                            case Globals.AddOnTypeEnum.None:
                            case Globals.AddOnTypeEnum.JetstreamProSim737:
                            case Globals.AddOnTypeEnum.X_737:
                            case Globals.AddOnTypeEnum.IXEG737:
                                lock (Globals._fsuipcReadWriteSyncLock)
                                {
                                    // These add-on types write the switch value computed above, 0
                                    // when pushed and 0x3FFF when released.
                                    if (Globals.Fsuipc.FSUIPC_Write(0x0890, fuelCuftOffSwitchValue, ref dwResult, ref pbuffer)) Globals.Fsuipc.FSUIPC_Process(ref pbuffer);
                                }
                                break;

                            case Globals.AddOnTypeEnum.PMDG737:
                                // The start lever event gets 1 when pushed and 0 when released.
                                // Nothing is sent without a SimConnect connection.
                                if (Globals.SimconnectConnected)
                                {
                                    lock (Globals._simConnectReadWriteSyncLock)
                                    {
                                        if (fuelCutOffPushed)
                                        {
                                            Globals.PMDG_I_O.SetSimData(PMDG_SDK.PMDGEvents.EVT_CONTROL_STAND_ENG1_START_LEVER, 1);
                                        }
                                        else
                                        {
                                            Globals.PMDG_I_O.SetSimData(PMDG_SDK.PMDGEvents.EVT_CONTROL_STAND_ENG1_START_LEVER, 0);
                                        }
                                    }
                                }
                                break;
                        }
                    }
                    break;

                case Globals.AvionicsTypeEnum.SimAvionics:
                    lock (Globals._fsuipcReadWriteSyncLock)
                    {
                        // Convert.ToByte(!fuelCutOffPushed) writes 1 when the lever is released
                        // and 0 when it is pushed. The event value follows only if that byte write
                        // was accepted.
                        if (Globals.Fsuipc.FSUIPC_Write(0x5452, Convert.ToByte(!fuelCutOffPushed), ref dwResult, ref pbuffer))
                        {
                            Int16 eventValue = (Int16)(fuelCutOffPushed ? 0x034A : 0x034B);

                            Globals.Fsuipc.FSUIPC_Write(0x53FE, eventValue, ref dwResult, ref pbuffer);
                            Globals.Fsuipc.FSUIPC_Process(ref pbuffer);
                        }
                    }
                    break;

                case Globals.AvionicsTypeEnum.ProjectMagenta:
                    lock (Globals._fsuipcReadWriteSyncLock)
                    {
                        // This is a read-modify-write of one byte: bit 0 is set when pushed and
                        // cleared otherwise, and the other bits are kept. For example, a read of
                        // 0x06 becomes 0x07 when pushed, and 0x07 becomes 0x06 when released. If
                        // Process fails, buffer2 stays 0 and only bit 0 can end up set. The byte
                        // is written only if the 0x0890 write was accepted.
                        int buffer1 = 0;
                        byte buffer2 = 0;
                        Globals.Fsuipc.FSUIPC_Read(0x561A, 1, ref buffer1, ref pbuffer);
                        if (Globals.Fsuipc.FSUIPC_Process(ref pbuffer))
                        {
                            Globals.Fsuipc.FSUIPC_Get(ref buffer1, ref buffer2);
                        }

                        if (fuelCutOffPushed)
                        {
                            buffer2 = (byte)(buffer2 | 0x01);
                        }
                        else
                        {
                            buffer2 = (byte)(buffer2 & 0xFE);
                        }

                        if (Globals.Fsuipc.FSUIPC_Write(0x0890, fuelCuftOffSwitchValue, ref dwResult, ref pbuffer))
                        {
                            Globals.Fsuipc.FSUIPC_Write(0x561A, buffer2, ref dwResult, ref pbuffer);
                            Globals.Fsuipc.FSUIPC_Process(ref pbuffer);
                        }
                    }
                    break;

                case Globals.AvionicsTypeEnum.ProSim737:
                    // ProSim737 takes the lever state as text: Cutoff when pushed and Idle when
                    // released.
                    if (fuelCutOffPushed)
                    {
                        writeDataToProSimComInterface("S_THROTTLE_FUEL_CUTOFF1 = Cutoff");
                    }
                    else
                    {
                        writeDataToProSimComInterface("S_THROTTLE_FUEL_CUTOFF1 = Idle");
                    }
                    break;
            }
        }
    }
}
