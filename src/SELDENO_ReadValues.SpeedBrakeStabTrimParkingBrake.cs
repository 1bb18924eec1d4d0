/*
 * Turns throttle-quadrant inputs (spoiler lever position, stab trim wheel reading and the two stab
 * trim cutout switches) into writes for whichever simulator link is selected, and drives the
 * quadrant's spoiler lever motor and parking brake PWM channel. Every public method branches first
 * on Globals.AvionicsType and, for AvionicsTypeEnum.None, on the UDP interface flag and then on
 * Globals.AddOnType, so one hardware event reaches exactly one of the FSUIPC, SimConnect, UDP
 * datagram or ProSim text paths. Each path takes its own Globals lock before writing. State shared
 * between calls (spoilerCondition and its old copy, spoilerValueToSimOld,
 * spoilerWasOutOfStowedPosition, spoilerValueForProSimLast, stateOld) is read at the start and
 * written at the end of a call, so each call is compared against the previous one. Motor moves
 * start timers here, and SpoilerMotorOff and AutopilotDisconnectOff switch their timers off again.
 */
using System;
using System.CodeDom;
using System.Windows.Forms;
using PoKeysDevice_DLL;
using System.Net.Sockets;
using System.Threading;
using System.Timers;
using Timer = System.Timers.Timer;
using SharpDX.DirectInput;

namespace JalsaTor
{
    partial class SELDENO_ReadValues
    {
        /// <summary>
        /// Sorts the raw lever reading into one of five bands, sets spoilerCondition and derives
        /// speedBrakeSpeed, then forwards the result to the active interface. speedBrakeSpeed is 0
        /// for stowed or down, the fixed marker 4800 for armed, and the raw reading otherwise. For
        /// example, 30 gives stowed and 0, 3000 gives armed and 4800, and 9000 gives normal and
        /// 9000.
        /// </summary>
        public static void ThrottleQ_RaiseSpoiler(int spoilerValue)
        {
            // dwRetval and dwErr only collect FSUIPC status and are never checked; speedBrakeSpeed
            // is assigned in every band, so each later branch can read it.
            int dwRetval = 0, dwErr = 0, speedBrakeSpeed;
            // Band limits are inclusive at the top: 50 is still stowed, 1000 is still down, 5000
            // is still armed, 12870 is still normal, and anything above 12870, or any value not
            // caught by an earlier band, counts as up.
            if (spoilerValue <= 50)
            {
                // The flag is set by every other band, so the lever motor is pulsed only on the
                // first stowed reading after the lever has left stowed; later stowed readings skip
                // this block.
                if (spoilerWasOutOfStowedPosition)
                {
                    speedBrakeSpeed = 0;
                    spoilerWasOutOfStowedPosition = false;
                    // Runs the lever motor forward at speed 70 and arms SpoilerRetractTimer for
                    // 2000 ms; SpoilerMotorOff coasts the motor and disables the same timer.
                    SpoilerLever.SetSpeed(70, DC_motorController.MotorDirection.Foreward);
                    SpoilerRetractTimer.Interval = 2000;
                    SpoilerRetractTimer.Enabled = true;
                }
                spoilerCondition = SpoilerEnumState.SpoilerStowed;
                speedBrakeSpeed = 0;
            }

            else if ((spoilerValue > 50) && (spoilerValue <= 1000))
            {
                spoilerWasOutOfStowedPosition = true;
                spoilerCondition = SpoilerEnumState.SpoilerDown;
                speedBrakeSpeed = 0;
            }

            else if ((spoilerValue > 1000) && (spoilerValue <= 5000))
            {
                spoilerWasOutOfStowedPosition = true;
                spoilerCondition = SpoilerEnumState.SpoilerArmed;
                // 4800 lies below the normal band, whose values start at 5001, so it can only come
                // from this band; the FSUIPC branch below tests for exactly 4800 to pick the armed
                // writes.
                speedBrakeSpeed = 4800;
            }
            else if ((spoilerValue > 5000) && (spoilerValue <= 12870))
            {
                spoilerWasOutOfStowedPosition = true;
                spoilerCondition = SpoilerEnumState.SpoilerNormal;
                // In the normal and up bands the raw reading is passed on unchanged, so downstream
                // values range above 5000 with no upper cap applied here.
                speedBrakeSpeed = spoilerValue;
            }
            else
            {
                spoilerWasOutOfStowedPosition = true;
                spoilerCondition = SpoilerEnumState.SpoilerUp;
                speedBrakeSpeed = spoilerValue;
            }

            // Only the four avionics types listed get any output; the state updates after the
            // switch still run for every type.
            switch (Globals.AvionicsType)
            {
                case Globals.AvionicsTypeEnum.None:
                    // When the UDP interface is active, only the datagram field is updated and
                    // sent, and no simulator writes happen.
                    if (Globals.cyrirexUDP_InterfaceActive)
                    {
                        lock (Globals._cyrirexUDP_InterfaceWriteSyncLock)
                        {
                            // Casting to ushort keeps the low 16 bits, so a speed of 4800 is sent
                            // as 4800 and readings up to 65535 pass through unchanged.
                            udpDatagramToFlightdeck.SpoilerLeverPosition = (ushort)speedBrakeSpeed;
                        }
                        writeCYRIREX_TQ2FlightdeckUDP_Datagram();
                    }
                    else
                    {
                        // Five add-on types share one FSUIPC path and PMDG737 has its own; any
                        // other add-on type sends nothing from this method.
                        switch (Globals.AddOnType)
                        {
                            case Globals.AddOnTypeEnum.None:
                            case Globals.AddOnTypeEnum.JetstreamProSim737:
                            case Globals.AddOnTypeEnum.IFly:
                            case Globals.AddOnTypeEnum.X_737:
                            case Globals.AddOnTypeEnum.IXEG737:
                                // The FSUIPC lock covers the read-modify-write of the hardware
                                // byte and the final Process, so other threads cannot interleave
                                // their queued FSUIPC requests with these.
                                lock (Globals._fsuipcReadWriteSyncLock)
                                {
                                    // The 4800 marker means armed; every other value, including 0
                                    // for stowed or down, takes the else branch as an analog
                                    // position.
                                    if (speedBrakeSpeed == 4800)
                                    {
                                        if (Globals.iFlyProActive)
                                        {
                                            Int32 hardwareByte = 0;
                                            byte iFlyHardwareByte = 0;
                                            // Reads the current hardware byte first so that only
                                            // bit value 4 changes when the byte is written back;
                                            // other bits keep what the simulator reported.
                                            Globals.Fsuipc.FSUIPC_Read(0x9414, 1, ref hardwareByte, ref dwErr);
                                            if (Globals.Fsuipc.FSUIPC_Process(ref dwErr) == true)
                                            {
                                                Globals.Fsuipc.FSUIPC_Get(ref hardwareByte, ref iFlyHardwareByte);
                                            }
                                            // Sets bit value 4 in the byte; the non-armed branch
                                            // below clears the same bit with a mask of 251.
                                            iFlyHardwareByte |= 4;
                                            Globals.Fsuipc.FSUIPC_Write(0x9414, iFlyHardwareByte, ref dwRetval, ref dwErr);
                                            Globals.Fsuipc.FSUIPC_Write(0x9428, (byte)25, ref dwRetval, ref dwErr);
                                        }
                                        else
                                        {
                                            Globals.Fsuipc.FSUIPC_Write(0x0BCC, 1, ref dwRetval, ref dwErr);  //Write 01 to offset 0x0BCC, spoilers armed
                                        }
                                    }

                                    else
                                    {
                                        if (Globals.iFlyProActive)
                                        {
                                            // Scales the speed by 78 into one byte: 9000 gives 115
                                            // and 12870 gives 165, while 16383 gives 210 and is
                                            // capped to 208. Convert.ToByte throws
                                            // OverflowException for a quotient above 255, which
                                            // happens once speedBrakeSpeed reaches 19968.
                                            byte iFlyByte = Convert.ToByte(speedBrakeSpeed / 78);
                                            if (iFlyByte > 208)
                                            {
                                                iFlyByte = 208;
                                            }
                                            Int32 hardwareByte = 0;
                                            byte iFlyHardwareByte = 0;
                                            Globals.Fsuipc.FSUIPC_Read(0x9414, 1, ref hardwareByte, ref dwErr);
                                            if (Globals.Fsuipc.FSUIPC_Process(ref dwErr) == true)
                                            {
                                                Globals.Fsuipc.FSUIPC_Get(ref hardwareByte, ref iFlyHardwareByte);
                                            }
                                            // The mask 251 clears only bit value 4, undoing the OR
                                            // from the armed branch, before the scaled position is
                                            // written.
                                            iFlyHardwareByte &= 251;
                                            Globals.Fsuipc.FSUIPC_Write(0x9414, iFlyHardwareByte, ref dwRetval, ref dwErr);
                                            Globals.Fsuipc.FSUIPC_Write(0x9428, iFlyByte, ref dwRetval, ref dwErr);
                                        }
                                        else
                                        {
                                            Globals.Fsuipc.FSUIPC_Write(0x0BCC, 0, ref dwRetval, ref dwErr);  //Write 00 to offset 0x0BCC, spoilers not armed
                                            Globals.Fsuipc.FSUIPC_Write(0x0BD0, speedBrakeSpeed, ref dwRetval, ref dwErr);  // write the analog value constructed above to the spoiler control 0x0BD0
                                        }
                                    }
                                    // FSUIPC_Write only queues requests; this single Process sends
                                    // all writes queued in whichever sub-branch ran.
                                    Globals.Fsuipc.FSUIPC_Process(ref dwErr);
                                }
                                break;

                            case Globals.AddOnTypeEnum.PMDG737:
                                lock (Globals._fsuipcReadWriteSyncLock)
                                {
                                    // For PMDG737 the raw speed goes to 0x0BD0 in every band,
                                    // including the 4800 armed marker, before any lever event is
                                    // raised.
                                    if (Globals.Fsuipc.FSUIPC_Write(0x0BD0, speedBrakeSpeed, ref dwRetval, ref dwErr)) Globals.Fsuipc.FSUIPC_Process(ref dwErr);
                                }
                                // Lever events are sent only when the band changed since the last
                                // call, except in the normal band, where a step event is sent on
                                // every call so the lever keeps tracking the hardware.
                                if (spoilerCondition != spoilerConditionOld || spoilerCondition == SpoilerEnumState.SpoilerNormal)
                                {
                                    switch (spoilerCondition)
                                    {
                                        case SpoilerEnumState.SpoilerStowed:
                                        case SpoilerEnumState.SpoilerDown:
                                            if (Globals.SimconnectConnected)
                                            {
                                                lock (Globals._simConnectReadWriteSyncLock)
                                                {
                                                    Globals.PMDG_I_O.SetSimData(PMDG_SDK.PMDGEvents.EVT_CONTROL_STAND_SPEED_BRAKE_LEVER_DOWN, 0x20000000);
                                                }
                                            }
                                            break;
                                        case SpoilerEnumState.SpoilerArmed:
                                            if (Globals.SimconnectConnected)
                                            {
                                                lock (Globals._simConnectReadWriteSyncLock)
                                                {
                                                    Globals.PMDG_I_O.SetSimData(PMDG_SDK.PMDGEvents.EVT_CONTROL_STAND_SPEED_BRAKE_LEVER_ARM, 0x20000000);
                                                }
                                            }
                                            break;
                                        case SpoilerEnumState.SpoilerNormal:
                                            UInt32 speedBrakeLeverDirection = 0;
                                            // The direction comes from the change against the
                                            // previous value sent. For example, 6000 to 6500
                                            // requests up, while 6500 to 6000 requests down. An
                                            // unchanged value also falls into the down request.
                                            // Arriving from armed, the old value is 4800, so the
                                            // first normal reading always requests up.
                                            if ((speedBrakeSpeed - spoilerValueToSimOld) > 0)
                                            {
                                                speedBrakeLeverDirection = 0x20000000;  //Request speedbrake lever up
                                            }
                                            else
                                            {
                                                speedBrakeLeverDirection = 0x80000000;  //Request speedbrake lever down
                                            }

                                            if (Globals.SimconnectConnected)
                                            {
                                                lock (Globals._simConnectReadWriteSyncLock)
                                                {
                                                    Globals.PMDG_I_O.SetSimData(PMDG_SDK.PMDGEvents.EVT_CONTROL_STAND_SPEED_BRAKE_LEVER, speedBrakeLeverDirection);
                                                }
                                            }
                                            break;
                                        case SpoilerEnumState.SpoilerUp:
                                            if (Globals.SimconnectConnected)
                                            {
                                                lock (Globals._simConnectReadWriteSyncLock)
                                                {
                                                    Globals.PMDG_I_O.SetSimData(PMDG_SDK.PMDGEvents.EVT_CONTROL_STAND_SPEED_BRAKE_LEVER_UP, 0x20000000);
                                                }
                                            }
                                            break;
                                    }
                                }
                                break;
                        }
                    }
                    break;

                case Globals.AvionicsTypeEnum.ProSim737:
                    // Maps the condition to the integer ProSim expects: 0 for stowed or down, 1
                    // for armed, and a scaled value for normal and up.
                    int spoilerValueForProSim = 0;
                    if (spoilerCondition == SpoilerEnumState.SpoilerStowed || spoilerCondition == SpoilerEnumState.SpoilerDown)
                    {
                        spoilerValueForProSim = 0;
                    }
                    else if (spoilerCondition == SpoilerEnumState.SpoilerArmed)
                    {
                        spoilerValueForProSim = 1;
                    }
                    else
                    {
                        // Subtracts the armed limit, divides by 45 with integer division, then
                        // adds 1. For example, 5001 gives 0 + 1 = 1 (the same as armed), 12870
                        // gives 7870 / 45 = 174, so 175, and 16383 gives 253.
                        spoilerValueForProSim = spoilerValue - 5000;
                        spoilerValueForProSim /= 45;
                        spoilerValueForProSim++;
                    }
                    // The absolute difference is above zero whenever the values differ, so a
                    // command is sent only on change and repeated identical readings are dropped.
                    if ((Math.Abs(spoilerValueForProSim - spoilerValueForProSimLast)) > 0)
                    {
                        spoilerValueForProSimLast = spoilerValueForProSim;

                        writeDataToProSimComInterface("A_SPEEDBRAKE = " + spoilerValueForProSim.ToString());
                    }
                    break;

                case Globals.AvionicsTypeEnum.SimAvionics:
                case Globals.AvionicsTypeEnum.ProjectMagenta:
                    // Both types receive only the raw speed at 0x0BD0, so armed arrives there as
                    // 4800 and there is no separate armed write.
                    lock (Globals._fsuipcReadWriteSyncLock)
                    {
                        if (Globals.Fsuipc.FSUIPC_Write(0x0BD0, speedBrakeSpeed, ref dwRetval, ref dwErr)) Globals.Fsuipc.FSUIPC_Process(ref dwErr);
                    }
                    break;
            }
            // Stores the band and the value sent for the next call; the PMDG737 branch compares
            // against both, and this runs after every branch including ProSim.
            spoilerConditionOld = spoilerCondition;
            spoilerValueToSimOld = speedBrakeSpeed;
        }
        /// <summary>
        /// Coasts the spoiler lever motor rather than braking it, and disables SpoilerRetractTimer
        /// so the timer started by a lever move does not stay running.
        /// </summary>
        private static void SpoilerMotorOff()
        {
            SpoilerLever.Stop(DC_motorController.MotorStates.Coast);
            SpoilerRetractTimer.Enabled = false;
        }
        /// <summary>
        /// Readings of 1000 and below are ignored; above that the motor runs backward at 80 for a
        /// 2000 ms timer, the opposite direction from the stowing moves.
        /// </summary>
        public static void ThrottleQ_DeploySpoilers(int spoilerValueFromSim)
        {
            if (spoilerValueFromSim > 1000)
            {
                SpoilerLever.SetSpeed(80f, DC_motorController.MotorDirection.Backward);
                SpoilerRetractTimer.Interval = 2000;
                SpoilerRetractTimer.Enabled = true;
            }
        }
        /// <summary>
        /// Drives the motor forward at 80, faster than the stowing pulse in ThrottleQ_RaiseSpoiler,
        /// with a shorter 1000 ms timer.
        /// </summary>
        public static void ThrottleQ_RetractSpoilers()
        {
            SpoilerLever.SetSpeed(80, DC_motorController.MotorDirection.Foreward);
            SpoilerRetractTimer.Interval = 1000;
            SpoilerRetractTimer.Enabled = true;
        }
        /// <summary>
        /// Only ProjectMagenta gets a write, a 16-bit zero at 0x050A; every other avionics type
        /// writes nothing. The timer is disabled for all of them.
        /// </summary>
        private static void AutopilotDisconnectOff()
        {
            switch (Globals.AvionicsType)
            {
                case Globals.AvionicsTypeEnum.ProSim737:
                    break;
                case Globals.AvionicsTypeEnum.ProjectMagenta:
                    int dwResult = 0, dwerr = 0;
                    lock (Globals._fsuipcReadWriteSyncLock)
                    {
                        if (Globals.Fsuipc.FSUIPC_Write(0x050A, (Int16)0, ref dwerr, ref dwResult)) Globals.Fsuipc.FSUIPC_Process(ref dwResult);
                    }
                    break;
            }
            AutopilotDisconnectTimer.Enabled = false;
        }
        /// <summary>
        /// Turns the raw trim reading into a signed 16-bit indicator value for the active
        /// interface. Most paths use value = raw × (width / 4095) + offset, so raw 0 gives the
        /// offset and raw 4095 gives offset + width, and the result is then clamped to ±16383.
        /// stabTrimValue is used only by the IFly path, to choose a segment.
        /// </summary>
        public static void ThrottleQ_RaiseStabTrim(float stabTrimValue, int rawTrimValue)
        {
            int dwResult = 0, dwerr = 0;
            Int16 stabTrimIndicaterValue = 0;
            float rangeDouble;
            float offsetDouble;
            switch (Globals.AvionicsType)
            {
                case Globals.AvionicsTypeEnum.None:
                    if (Globals.cyrirexUDP_InterfaceActive)
                    {
                        Int16 cyrirexUDP_InterfaceTrimIndicatorValue;

                        // Width 30000 over 4095 steps is about 7.326 per step: raw 0 gives -15000,
                        // raw 2048 gives 3 after truncation, and raw 4095 gives 15000. This UDP
                        // path has no ±16383 clamp.
                        rangeDouble = Math.Abs(30000) / 4095.0f;
                        offsetDouble = -15000;
                        cyrirexUDP_InterfaceTrimIndicatorValue = (Int16)((rangeDouble * rawTrimValue) + offsetDouble);
                        lock (Globals._cyrirexUDP_InterfaceWriteSyncLock)
                        {
                            udpDatagramToFlightdeck.StabilizerTrimIndicatorPosition = cyrirexUDP_InterfaceTrimIndicatorValue;
                        }
                        writeCYRIREX_TQ2FlightdeckUDP_Datagram();
                    }
                    else
                    {
                        switch (Globals.AddOnType)
                        {
                            case Globals.AddOnTypeEnum.None:
                                // Width 28695 with offset -16383 maps raw 0 to -16383 and raw 4095
                                // to 12312, so the top of this scale stays below the positive
                                // limit.
                                rangeDouble = Math.Abs(28695) / 4095.0f;
                                offsetDouble = -16383;
                                stabTrimIndicaterValue = (Int16)((rangeDouble * rawTrimValue) + offsetDouble);
                                // The clamp runs after the cast to Int16 and keeps the written
                                // value within ±16383.
                                if (stabTrimIndicaterValue < -16383)
                                {
                                    stabTrimIndicaterValue = -16383;
                                }
                                else if (stabTrimIndicaterValue > 16383)
                                {
                                    stabTrimIndicaterValue = 16383;
                                }
                                lock (Globals._fsuipcReadWriteSyncLock)
                                {
                                    if (Globals.Fsuipc.FSUIPC_Write(0x0bb0, stabTrimIndicaterValue, ref dwResult, ref dwerr))
                                        Globals.Fsuipc.FSUIPC_Process(ref dwerr);
                                }
                                break;
                            case Globals.AddOnTypeEnum.X_737:
                                // Width 32766 with offset -16383 spans the full ±16383 range: raw
                                // 0 gives -16383, raw 2048 gives 4, and raw 4095 gives 16383.
                                rangeDouble = Math.Abs(32766) / 4095.0f;
                                offsetDouble = -16383;
                                stabTrimIndicaterValue = (Int16)((rangeDouble * rawTrimValue) + offsetDouble);
                                if (stabTrimIndicaterValue < -16383)
                                {
                                    stabTrimIndicaterValue = -16383;
                                }
                                else if (stabTrimIndicaterValue > 16383)
                                {
                                    stabTrimIndicaterValue = 16383;
                                }
                                lock (Globals._fsuipcReadWriteSyncLock)
                                {
                                    if (Globals.Fsuipc.FSUIPC_Write(0x0bb0, stabTrimIndicaterValue, ref dwResult, ref dwerr))
                                        Globals.Fsuipc.FSUIPC_Process(ref dwerr);
                                }
                                break;

                            // The IFly path is a piecewise-linear curve made of fifteen segments,
                            // each 273 raw steps wide (15 × 273 = 4095). stabTrimValue chooses
                            // segment k (0 for values up to 1, up to 14 for values above 14), and
                            // each segment computes base + (span / 273) × (raw − 273k).
                            case Globals.AddOnTypeEnum.IFly:
                                float range;
                                float offsetFloat;
                                // Each segment ends exactly on the next segment's base, so the
                                // curve is continuous: -13622 at raw 0, -9800 at 273, -6767 at
                                // 546, and so on up to 14017 at 3822 and 14932 at 4095.
                                if (stabTrimValue <= 1)
                                {
                                    // Segment 0 has span 3822, so 14 per step. For example, raw
                                    // 100 gives -13622 + 1400 = -12222.
                                    range = ((float)Math.Abs(-832 - -4654)) / 273;
                                    offsetFloat = -13622 - range * 0 * 273;
                                    stabTrimIndicaterValue = (Int16)(range * rawTrimValue + offsetFloat);
                                }
                                else if (stabTrimValue <= 2)
                                {
                                    // Segment 1 has span 3033, about 11.11 per step from -9800.
                                    // For example, stabTrimValue 1.5 with raw 400 gives -9800 +
                                    // 127 × 11.11, about -8389. If raw lies outside 273..546, the
                                    // same line is extended past the segment ends.
                                    range = ((float)Math.Abs(-3630 - -6663)) / 273;
                                    offsetFloat = -9800 - range * 1 * 273;
                                    stabTrimIndicaterValue = (Int16)(range * rawTrimValue + offsetFloat);
                                }
                                else if (stabTrimValue <= 3)
                                {
                                    range = ((float)Math.Abs(-557 - -4744)) / 273;
                                    offsetFloat = -6767 - range * 2 * 273;
                                    stabTrimIndicaterValue = (Int16)(range * rawTrimValue + offsetFloat);
                                }
                                else if (stabTrimValue <= 4)
                                {
                                    range = ((float)Math.Abs(-3197 - -6105)) / 273;
                                    offsetFloat = -2580 - range * 3 * 273;
                                    stabTrimIndicaterValue = (Int16)(range * rawTrimValue + offsetFloat);
                                }
                                else if (stabTrimValue <= 5)
                                {
                                    range = ((float)Math.Abs(-2834 - -5841)) / 273;
                                    offsetFloat = 328 - range * 4 * 273;
                                    stabTrimIndicaterValue = (Int16)(range * rawTrimValue + offsetFloat);
                                }
                                else if (stabTrimValue <= 6)
                                {
                                    range = ((float)Math.Abs(243 - -2902)) / 273;
                                    offsetFloat = 3335 - range * 5 * 273;
                                    stabTrimIndicaterValue = (Int16)(range * rawTrimValue + offsetFloat);
                                }
                                else if (stabTrimValue <= 7)
                                {
                                    range = ((float)Math.Abs(4281 - 2120)) / 273;
                                    offsetFloat = 6480 - range * 6 * 273;
                                    stabTrimIndicaterValue = (Int16)(range * rawTrimValue + offsetFloat);
                                }
                                else if (stabTrimValue <= 8)
                                {
                                    range = ((float)Math.Abs(5254 - 4642)) / 273;
                                    offsetFloat = 8641 - range * 7 * 273;
                                    stabTrimIndicaterValue = (Int16)(range * rawTrimValue + offsetFloat);
                                }
                                else if (stabTrimValue <= 9)
                                {
                                    range = ((float)Math.Abs(6123 - 5254)) / 273;
                                    offsetFloat = 9253 - range * 8 * 273;
                                    stabTrimIndicaterValue = (Int16)(range * rawTrimValue + offsetFloat);
                                }
                                else if (stabTrimValue <= 10)
                                {
                                    range = ((float)Math.Abs(6873 - 6123)) / 273;
                                    offsetFloat = 10122 - range * 9 * 273;
                                    stabTrimIndicaterValue = (Int16)(range * rawTrimValue + offsetFloat);
                                }
                                else if (stabTrimValue <= 11)
                                {
                                    range = ((float)Math.Abs(7697 - 6873)) / 273;
                                    offsetFloat = 10872 - range * 10 * 273;
                                    stabTrimIndicaterValue = (Int16)(range * rawTrimValue + offsetFloat);
                                }
                                else if (stabTrimValue <= 12)
                                {
                                    range = ((float)Math.Abs(8386 - 7697)) / 273;
                                    offsetFloat = 11696 - range * 11 * 273;
                                    stabTrimIndicaterValue = (Int16)(range * rawTrimValue + offsetFloat);
                                }
                                else if (stabTrimValue <= 13)
                                {
                                    range = ((float)Math.Abs(855)) / 273;
                                    offsetFloat = 12385 - range * 12 * 273;
                                    stabTrimIndicaterValue = (Int16)(range * rawTrimValue + offsetFloat);
                                }
                                else if (stabTrimValue <= 14)
                                {
                                    range = ((float)Math.Abs(777)) / 273;
                                    offsetFloat = 13240 - range * 13 * 273;
                                    stabTrimIndicaterValue = (Int16)(range * rawTrimValue + offsetFloat);
                                }
                                else
                                {
                                    range = ((float)Math.Abs(10930 - 10015)) / 273;
                                    offsetFloat = 14017 - range * 14 * 273;
                                    stabTrimIndicaterValue = (Int16)(range * rawTrimValue + offsetFloat);
                                }

                                // On this curve the clamp only matters when raw lies far outside
                                // the chosen segment; in-segment results stay between -13622 and
                                // 14932.
                                if (stabTrimIndicaterValue < -16383)
                                {
                                    stabTrimIndicaterValue = -16383;
                                }
                                else if (stabTrimIndicaterValue > 16383)
                                {
                                    stabTrimIndicaterValue = 16383;
                                }

                                lock (Globals._fsuipcReadWriteSyncLock)
                                {
                                    if (Globals.Fsuipc.FSUIPC_Write(0x0bb0, stabTrimIndicaterValue, ref dwResult, ref dwerr))
                                        Globals.Fsuipc.FSUIPC_Process(ref dwerr);
                                }
                                break;

                            case Globals.AddOnTypeEnum.IXEG737:
                                // Offset -12312 with width 28693 gives -12312 at raw 0 and 16381
                                // at raw 4095, which is the mirror of the AddOn None scale.
                                rangeDouble = Math.Abs(28693) / 4095.0f;
                                offsetDouble = -12312;
                                stabTrimIndicaterValue = (Int16)((rangeDouble * rawTrimValue) + offsetDouble);
                                if (stabTrimIndicaterValue < -16383)
                                {
                                    stabTrimIndicaterValue = -16383;
                                }
                                else if (stabTrimIndicaterValue > 16383)
                                {
                                    stabTrimIndicaterValue = 16383;
                                }
                                lock (Globals._fsuipcReadWriteSyncLock)
                                {
                                    if (Globals.Fsuipc.FSUIPC_Write(0x0bb0, stabTrimIndicaterValue, ref dwResult, ref dwerr))
                                        Globals.Fsuipc.FSUIPC_Process(ref dwerr);
                                }
                                break;

                            case Globals.AddOnTypeEnum.JetstreamProSim737:
                                rangeDouble = Math.Abs(32766) / 4095.0f;
                                offsetDouble = -16383;
                                stabTrimIndicaterValue = (Int16)((rangeDouble * rawTrimValue) + offsetDouble);
                                if (stabTrimIndicaterValue < -16383)
                                {
                                    stabTrimIndicaterValue = -16383;
                                }
                                else if (stabTrimIndicaterValue > 16383)
                                {
                                    stabTrimIndicaterValue = 16383;
                                }
                                lock (Globals._fsuipcReadWriteSyncLock)
                                {
                                    if (Globals.Fsuipc.FSUIPC_Write(0x0bb0, stabTrimIndicaterValue, ref dwResult, ref dwerr))
                                        Globals.Fsuipc.FSUIPC_Process(ref dwerr);
                                }
                                break;

                            case Globals.AddOnTypeEnum.PMDG737:
                                // Width 18294 with offset -4951 gives -4951 at raw 0 and 13343 at
                                // raw 4095.
                                rangeDouble = Math.Abs(18294) / 4095.0f;
                                offsetDouble = -4951;
                                stabTrimIndicaterValue = (Int16)((rangeDouble * rawTrimValue) + offsetDouble);
                                if (stabTrimIndicaterValue < -16383)
                                {
                                    stabTrimIndicaterValue = -16383;
                                }
                                else if (stabTrimIndicaterValue > 16383)
                                {
                                    stabTrimIndicaterValue = 16383;
                                }
                                lock (Globals._fsuipcReadWriteSyncLock)
                                {
                                    if (Globals.Fsuipc.FSUIPC_Write(0x0bb0, stabTrimIndicaterValue, ref dwResult, ref dwerr))
                                        Globals.Fsuipc.FSUIPC_Process(ref dwerr);
                                }

                                // Re-arms PMDG_TrimIndicatorUpdateTimer at 250 ms on every trim
                                // reading, so it runs again after each movement.
                                PMDG_TrimIndicatorUpdateTimer.Interval = 250;
                                PMDG_TrimIndicatorUpdateTimer.Enabled = true;
                                break;
                        }
                    }
                    break;

                case Globals.AvionicsTypeEnum.ProSim737:
                    // Only add-on types None and JetstreamProSim737 compute a value here; any
                    // other add-on leaves the value at 0, and 0 is still written below.
                    switch (Globals.AddOnType)
                    {
                        case Globals.AddOnTypeEnum.None:
                            // None maps raw 0..4095 to -3126..8603, and JetstreamProSim737 below
                            // maps it to -4949..13611.
                            rangeDouble = Math.Abs(11729) / 4095.0f;
                            offsetDouble = -3126;
                            stabTrimIndicaterValue = (Int16)((rangeDouble * rawTrimValue) + offsetDouble);
                            break;

                        case Globals.AddOnTypeEnum.JetstreamProSim737:
                            rangeDouble = Math.Abs(18560) / 4095.0f;
                            offsetDouble = -4949;
                            stabTrimIndicaterValue = (Int16)((rangeDouble * rawTrimValue) + offsetDouble);
                            break;
                    }
                    // This clamp and the write are shared by both ProSim add-on cases.
                    if (stabTrimIndicaterValue < -16383)
                    {
                        stabTrimIndicaterValue = -16383;
                    }
                    else if (stabTrimIndicaterValue > 16383)
                    {
                        stabTrimIndicaterValue = 16383;
                    }
                    lock (Globals._fsuipcReadWriteSyncLock)
                    {
                        if (Globals.Fsuipc.FSUIPC_Write(0x0bb0, stabTrimIndicaterValue, ref dwResult, ref dwerr))
                            Globals.Fsuipc.FSUIPC_Process(ref dwerr);
                    }
                    break;

                case Globals.AvionicsTypeEnum.SimAvionics:
                    // Width 22500 with offset -6230 gives -6230 at raw 0 and 16270 at raw 4095, so
                    // the clamp is not reached in range.
                    rangeDouble = Math.Abs(22500) / 4095.0f;
                    offsetDouble = -6230;
                    stabTrimIndicaterValue = (Int16)((rangeDouble * rawTrimValue) + offsetDouble);
                    if (stabTrimIndicaterValue < -16383)
                    {
                        stabTrimIndicaterValue = -16383;
                    }
                    else if (stabTrimIndicaterValue > 16383)
                    {
                        stabTrimIndicaterValue = 16383;
                    }
                    lock (Globals._fsuipcReadWriteSyncLock)
                    {
                        if (Globals.Fsuipc.FSUIPC_Write(0x0bb0, stabTrimIndicaterValue, ref dwResult, ref dwerr))
                            Globals.Fsuipc.FSUIPC_Process(ref dwerr);
                    }
                    break;

                case Globals.AvionicsTypeEnum.ProjectMagenta:
                    // About 10.99 per step from -13500: raw 2719 gives 16379, raw 2720 gives about
                    // 16390, which is clamped to 16383, so the whole upper part of the raw range
                    // reads as the limit.
                    rangeDouble = Math.Abs(45000) / 4095.0f;
                    offsetDouble = -13500;
                    stabTrimIndicaterValue = (Int16)((rangeDouble * rawTrimValue) + offsetDouble);
                    if (stabTrimIndicaterValue < -16383)
                    {
                        stabTrimIndicaterValue = -16383;
                    }
                    else if (stabTrimIndicaterValue > 16383)
                    {
                        stabTrimIndicaterValue = 16383;
                    }
                    lock (Globals._fsuipcReadWriteSyncLock)
                    {
                        if (Globals.Fsuipc.FSUIPC_Write(0x0bb0, stabTrimIndicaterValue, ref dwResult, ref dwerr))
                            Globals.Fsuipc.FSUIPC_Process(ref dwerr);
                    }
                    break;
            }
        }
        /// <summary>
        /// Sets PWM channel 0 to a point between the biting point and the off value, in proportion
        /// to the command divided by 4096, then sends the whole shared motorSpeeds array to the
        /// PoKeys device.
        /// </summary>
        public static void ThrottleQ_ReleaseParkingBrake(Int16 commandedParkingBrake)
        {
            float parkingBrakeOffValue = 59333f;
            float parkingBrakeBitingPoint = 22972f;
            // The span is 59333 − 22972 = 36361. For example, command 2048 gives 0.5, and 36361 ×
            // 0.5 + 22972 truncates to 41152, while command 4096 gives 59333.
            float range = parkingBrakeOffValue - parkingBrakeBitingPoint;
            float motorSpeed = commandedParkingBrake / 4096f;
            // A zero command gives the biting point; the general formula below gives the same
            // 22972 for zero.
            if (motorSpeed == 0f)
            {
                Globals.motorSpeeds[0] = (uint)parkingBrakeBitingPoint;
            }
            else
            {
                Globals.motorSpeeds[0] = (uint)((range * motorSpeed) + parkingBrakeBitingPoint);
            }
            lock (Globals._pokeysReadWriteSyncLock)
            {
                // The whole motorSpeeds array is written, so the other channels are sent again
                // with whatever values other code last stored in them.
                if (PokeysSELDENODevice.Connected()) PokeysSELDENODevice.SetPWMOutputsFast(ref Globals.motorSpeeds);
            }
        }
        /// <summary>
        /// Acts only when the requested state differs from stateOld, so repeated calls with the
        /// same state send nothing and do not restart the timeout timer.
        /// </summary>
        public static void ThrottleQ_BlockParkingBrake(ParkingBrakeStateEnum state)
        {
            if (state != stateOld)
            {
                stateOld = state;
                if (state == ParkingBrakeStateEnum.Applied)
                {
                    // Applied drives channel 0 to 43000, and any other state drives it to 34000.
                    Globals.motorSpeeds[0] = 43000;
                }
                else
                {
                    Globals.motorSpeeds[0] = 34000;
                }
                lock (Globals._pokeysReadWriteSyncLock)
                {
                    if (PokeysSELDENODevice.Connected()) PokeysSELDENODevice.SetPWMOutputsFast(ref Globals.motorSpeeds);
                }
                // The timeout timer is enabled even when the PoKeys device is not connected and no
                // PWM write took place.
                ParkBrakeServoTimeoutTimer.Enabled = true;
            }
        }
        /// <summary>
        /// Forwards the stab trim autopilot cutout switch position. normal true means the Normal
        /// position and false means Cutout. SimAvionics, ProjectMagenta and add-on types None,
        /// JetstreamProSim737 and X_737 send nothing.
        /// </summary>
        public static void ThrottleQ_RaiseStabTrimAutopilotNormal(bool normal)
        {
            int dwResult = 0, dwerr = 0;
            switch (Globals.AvionicsType)
            {
                case Globals.AvionicsTypeEnum.None:
                    if (Globals.cyrirexUDP_InterfaceActive)
                    {
                        lock (Globals._cyrirexUDP_InterfaceWriteSyncLock)
                        {
                            // The datagram field is the inverse of normal, so true in the datagram
                            // means Cutout.
                            udpDatagramToFlightdeck.StabTrimAutopilotCmd = !normal;
                        }
                        writeCYRIREX_TQ2FlightdeckUDP_Datagram();
                    }
                    else
                    {
                        switch (Globals.AddOnType)
                        {
                            case Globals.AddOnTypeEnum.None:
                            case Globals.AddOnTypeEnum.JetstreamProSim737:
                            case Globals.AddOnTypeEnum.X_737:
                                break;

                            case Globals.AddOnTypeEnum.IFly:
                                // The add-on takes one of two command codes at 0x9400 depending on
                                // the switch position.
                                Int16 tempInt16 = (Int16)(normal == true ? 598 : 599);
                                int error = 0;
                                int addOnOffsetReceived = 0;
                                ushort stabTrimConfigurationReceived = 0;
                                lock (Globals._fsuipcReadWriteSyncLock)
                                {
                                    if (Globals.Fsuipc.FSUIPC_Write(0x9400, tempInt16, ref dwResult, ref dwerr))
                                        Globals.Fsuipc.FSUIPC_Process(ref dwerr);

                                    // Polls 0x9400 up to 10 times with a 10 ms sleep each time,
                                    // stopping early once it reads 65535. The FSUIPC lock is held
                                    // for all of it, so other FSUIPC writers can be blocked for
                                    // about 100 ms. If a Process call fails, the value read last
                                    // time is kept for the loop test.
                                    int iFlyTumbCheckCntr = 0;
                                    do  //wait for completion of tumbler operation
                                    {
                                        Globals.Fsuipc.FSUIPC_Read(0x9400, 2, ref addOnOffsetReceived, ref error);
                                        if (Globals.Fsuipc.FSUIPC_Process(ref error))
                                        {
                                            Globals.Fsuipc.FSUIPC_Get(ref addOnOffsetReceived, ref stabTrimConfigurationReceived);
                                        }
                                        Thread.Sleep(10);
                                        iFlyTumbCheckCntr++;
                                    } while (stabTrimConfigurationReceived != 65535 && iFlyTumbCheckCntr < 10);
                                }
                                break;

                            case Globals.AddOnTypeEnum.PMDG737:
                                // The switch event takes 0 for Normal and 1 for Cutout, and the
                                // guard event is sent first so the switch is reached.
                                uint apDirection = (uint)(normal ? 0 : 0x00000001);

                                // Nothing is sent while _syncIO is set or SimConnect is
                                // disconnected, so this path is skipped whenever that flag is on.
                                if (!_syncIO && Globals.SimconnectConnected)
                                {
                                    lock (Globals._simConnectReadWriteSyncLock)
                                    {
                                        Globals.PMDG_I_O.SetSimData(PMDG_SDK.PMDGEvents.EVT_CONTROL_STAND_STABTRIM_AP_SWITCH_GUARD, 0x20000000);
                                        Globals.PMDG_I_O.SetSimData(PMDG_SDK.PMDGEvents.EVT_CONTROL_STAND_STABTRIM_AP_SWITCH, apDirection);
                                    }
                                }
                                break;
                        }
                    }
                    break;

                case Globals.AvionicsTypeEnum.ProSim737:
                    // ProSim receives a text command with the switch position spelled out, sent
                    // once for each call.
                    if (normal == true) writeDataToProSimComInterface("S_THROTTLE_STAB_TRIM_AP = Normal");
                    else writeDataToProSimComInterface("S_THROTTLE_STAB_TRIM_AP = Cutout");
                    break;

                case Globals.AvionicsTypeEnum.SimAvionics:
                    break;

                case Globals.AvionicsTypeEnum.ProjectMagenta:
                    break;
            }
        }
        /// <summary>
        /// Does the same as ThrottleQ_RaiseStabTrimAutopilotNormal for the main electric stab trim
        /// cutout switch, with its own datagram field, IFly command codes and PMDG events.
        /// </summary>
        public static void ThrottleQ_RaiseStabTrimElecNormal(bool normal)
        {
            int dwResult = 0, dwerr = 0;
            switch (Globals.AvionicsType)
            {
                case Globals.AvionicsTypeEnum.None:
                    if (Globals.cyrirexUDP_InterfaceActive)
                    {
                        lock (Globals._cyrirexUDP_InterfaceWriteSyncLock)
                        {
                            // As for the autopilot switch, true in the datagram means Cutout.
                            udpDatagramToFlightdeck.StabTrimMainElecCmd = !normal;
                        }
                        writeCYRIREX_TQ2FlightdeckUDP_Datagram();
                    }
                    else
                    {
                        switch (Globals.AddOnType)
                        {
                            case Globals.AddOnTypeEnum.None:
                            case Globals.AddOnTypeEnum.JetstreamProSim737:
                            case Globals.AddOnTypeEnum.X_737:
                                break;

                            case Globals.AddOnTypeEnum.IFly:
                                // Uses a different pair of command codes from the autopilot switch
                                // at the same offset 0x9400, with the same completion poll below.
                                Int16 tempInt16 = (Int16)(normal == true ? 595 : 596);
                                int error = 0;
                                int addOnOffsetReceived = 0;
                                ushort stabTrimConfigurationReceived = 0;
                                lock (Globals._fsuipcReadWriteSyncLock)
                                {
                                    if (Globals.Fsuipc.FSUIPC_Write(0x9400, tempInt16, ref dwResult, ref dwerr))
                                        Globals.Fsuipc.FSUIPC_Process(ref dwerr);

                                    // Polls up to 10 times at 10 ms intervals for 65535 while
                                    // holding the FSUIPC lock, exactly as in the autopilot switch
                                    // method.
                                    int iFlyTumbCheckCntr = 0;
                                    do  //wait for completion of tumbler operation
                                    {
                                        Globals.Fsuipc.FSUIPC_Read(0x9400, 2, ref addOnOffsetReceived, ref error);
                                        if (Globals.Fsuipc.FSUIPC_Process(ref error))
                                        {
                                            Globals.Fsuipc.FSUIPC_Get(ref addOnOffsetReceived, ref stabTrimConfigurationReceived);
                                        }
                                        Thread.Sleep(10);
                                        iFlyTumbCheckCntr++;
                                    } while (stabTrimConfigurationReceived != 65535 && iFlyTumbCheckCntr < 10);
                                }
                                break;

                            case Globals.AddOnTypeEnum.PMDG737:
                                // The switch event takes 0 for Normal and 1 for Cutout.
                                uint stabTrimDirection = (uint)(normal ? 0 : 0x00000001);
                                if (!_syncIO && Globals.SimconnectConnected)
                                {
                                    lock (Globals._simConnectReadWriteSyncLock)
                                    {
                                        Globals.PMDG_I_O.SetSimData(PMDG_SDK.PMDGEvents.EVT_CONTROL_STAND_STABTRIM_ELEC_SWITCH_GUARD, 0x20000000);
                                        // Unlike the autopilot switch method, waits 10 ms between
                                        // the guard event and the switch event, while still
                                        // holding the SimConnect lock.
                                        Thread.Sleep(10);
                                        Globals.PMDG_I_O.SetSimData(PMDG_SDK.PMDGEvents.EVT_CONTROL_STAND_STABTRIM_ELEC_SWITCH, stabTrimDirection);
                                    }
                                }
                                break;
                        }
                    }
                    break;

                case Globals.AvionicsTypeEnum.ProSim737:
                    if (normal == true) writeDataToProSimComInterface("S_THROTTLE_STAB_TRIM_ELEC = Normal");
                    else writeDataToProSimComInterface("S_THROTTLE_STAB_TRIM_ELEC = Cutout");
                    break;

                case Globals.AvionicsTypeEnum.SimAvionics:
                    break;
                case Globals.AvionicsTypeEnum.ProjectMagenta:
                    break;
            }
        }
    }
}
