/*
 * Turns throttle-quadrant inputs into commands for the configured simulator or avionics suite: the
 * engine 2 fuel cutoff lever, the TOGA switch, the flap lever and throttle lever 1. Each handler
 * switches on Globals.AvionicsType. In the None case it first checks whether the CYRIREX UDP
 * interface is active, and otherwise switches on Globals.AddOnType. Output leaves through one of
 * four channels: fields of the shared udpDatagramToFlightdeck followed by
 * writeCYRIREX_TQ2FlightdeckUDP_Datagram, FSUIPC offset writes, PMDG events over SimConnect, or
 * text lines to the ProSim interface. FSUIPC and SimConnect calls run inside their Globals locks,
 * while datagram fields are set under the UDP write lock and the datagram is sent after it is
 * released. Avionics types with no matching case send nothing.
 */
using System;
using System.Threading.Tasks;
using PoKeysDevice_DLL;
using System.Threading;

namespace JalsaTor
{
    partial class SELDENO_ReadValues
    {
        // fuelCutoff1 & 2
        static void ThrottleQ_RaiseFuelCutOff2(bool fuelCutOffPushed)
        {
            // Sends the engine 2 fuel cutoff lever state: true means the lever is in cutoff, false
            // means it is raised. iRequest and dwResult are scratch ref parameters for the FSUIPC
            // calls and are reused by every write in a branch.
            Int32 iRequest = 0;
            Int32 dwResult = 0;
            // Axis form of the lever state, 0 when cut off and 16383 when raised. Only the
            // None/Jetstream/X_737/IXEG add-on branch and the ProjectMagenta branch use it, both
            // writing it to offset 0x928.
            Int16 value = (Int16)(fuelCutOffPushed ? 0 : 16383);

            // Avionics types not listed below fall through the switch and send nothing.
            switch ((int)Globals.AvionicsType)
            {
                // x-Plane / MSFS / PS1-a32nx / none avionics
                case (int)Globals.AvionicsTypeEnum.None:
                    // When the UDP interface is active, the FSUIPC and SimConnect add-on branches
                    // below are skipped entirely.
                    if (Globals.cyrirexUDP_InterfaceActive)
                    {
                        lock (Globals._cyrirexUDP_InterfaceWriteSyncLock)
                        {
                            // The field is set under the UDP lock so it does not interleave with
                            // other handlers writing the same shared datagram. The datagram goes
                            // out after the lock is released and carries whatever other fields it
                            // currently holds.
                            udpDatagramToFlightdeck.FuelCutoffLever2Command = fuelCutOffPushed;
                        }

                        writeCYRIREX_TQ2FlightdeckUDP_Datagram();
                    }
                    else
                        switch ((int)Globals.AddOnType)
                        {
                            case (int)Globals.AddOnTypeEnum.IFly:
                                {
                                    short qpacValue = (Int16)(fuelCutOffPushed ? 0x202 : 0x201);      // 0x201: raise; 0x202: cut off
                                    // The command word is queued for 0x9400 and sent. The same two
                                    // bytes are then polled below while this lock is still held.
                                    lock (Globals._fsuipcReadWriteSyncLock)
                                    {
                                        if (Globals.Fsuipc.FSUIPC_Write(0x9400, qpacValue, ref iRequest, ref dwResult))
                                            Globals.Fsuipc.FSUIPC_Process(ref dwResult);

                                        // Polls the two bytes at 0x9400 up to ten times, 10 ms
                                        // apart, and stops early once they read 0xffff. If a
                                        // Process call fails, uiQpacResult keeps its previous
                                        // value (0 on the first pass), so the loop just counts on.
                                        // The FSUIPC lock stays held for the whole wait, which can
                                        // include about 100 ms of sleep, so other FSUIPC users
                                        // block meanwhile.
                                        int iOffset = 0;
                                        UInt16 uiQpacResult = 0;
                                        Int32 counter = 0;
                                        do
                                        {
                                            Globals.Fsuipc.FSUIPC_Read(0x9400, 0x02, ref iOffset, ref dwResult);
                                            if (Globals.Fsuipc.FSUIPC_Process(ref dwResult))
                                            {
                                                Globals.Fsuipc.FSUIPC_Get(ref iOffset, ref uiQpacResult);
                                            }

                                            Thread.Sleep(10);
                                            counter++;
                                        }
                                        while ((uiQpacResult != 0xffff) && (counter < 10));
                                    }

                                }
                                break;
                            case (int)Globals.AddOnTypeEnum.None:
                            case (int)Globals.AddOnTypeEnum.JetstreamProSim737:
                            case (int)Globals.AddOnTypeEnum.X_737:
                            case (int)Globals.AddOnTypeEnum.IXEG737:
                                {
                                    lock (Globals._fsuipcReadWriteSyncLock)
                                    {
                                        // FSUIPC_Write queues the 2-byte value and FSUIPC_Process
                                        // sends the queue. Process is skipped when the write could
                                        // not be queued. Example: fuelCutOffPushed true writes 0,
                                        // false writes 16383.
                                        if (Globals.Fsuipc.FSUIPC_Write(0x928, value, ref iRequest, ref dwResult))
                                            Globals.Fsuipc.FSUIPC_Process(ref dwResult);
                                    }
                                }
                                break;
                            case (int)Globals.AddOnTypeEnum.PMDG737:
                                // Without a SimConnect connection the PMDG event is dropped;
                                // nothing is kept to be sent later.
                                if (Globals.SimconnectConnected)
                                {
                                    lock (Globals._simConnectReadWriteSyncLock)
                                    {
                                        // The start lever event gets 1 for cutoff and 0 for
                                        // raised, the reverse of the 0/16383 axis value used by
                                        // the FSUIPC branches.
                                        if (fuelCutOffPushed)
                                        {
                                            Globals.PMDG_I_O.SetSimData(PMDG_SDK.PMDGEvents.EVT_CONTROL_STAND_ENG2_START_LEVER, 1);
                                        }
                                        else
                                        {
                                            Globals.PMDG_I_O.SetSimData(PMDG_SDK.PMDGEvents.EVT_CONTROL_STAND_ENG2_START_LEVER, 0);
                                        }
                                    }
                                }

                                break;

                        }
                    break;

                // Fenix
                case (int)Globals.AvionicsTypeEnum.SimAvionics:
                    // This branch ignores Globals.AddOnType and the UDP flag, so it writes through
                    // FSUIPC whatever add-on is configured.
                    lock (Globals._fsuipcReadWriteSyncLock)
                    {
                        // Convert.ToByte(!fuelCutOffPushed) gives 1 when raised and 0 when cut
                        // off. The write to 0x53FE is queued only if this one was, and both go out
                        // in the single Process call that follows.
                        if (Globals.Fsuipc.FSUIPC_Write(0x5453, Convert.ToByte(!fuelCutOffPushed), ref iRequest, ref dwResult))
                        {
                            // trigger FSUIPC [Controls] events: 
                            // FSUIPC9=if{ (A:FUELSYSTEM VALVE SWITCH:3," Enum") >= 1 1000 = (>VARIABLE36) } els{ (>VARIABLE29) }
                            // FSUIPC10=if{ (A:FUELSYSTEM VALVE SWITCH:3," Enum") == 0 1000 = (>VARIABLE37) } els{ (>VARIABLE30) }
                            Int16 value2 = (Int16)(fuelCutOffPushed ? 844 : 845);
                            // 844 is chosen for cutoff and 845 for raise. It is queued after the
                            // 0x5453 byte, so both reach the simulator in the same batch.
                            Globals.Fsuipc.FSUIPC_Write(0x53FE, value2, ref iRequest, ref dwResult);

                            Globals.Fsuipc.FSUIPC_Process(ref dwResult);
                        }
                    }

                    break;
                case (int)Globals.AvionicsTypeEnum.ProjectMagenta:
                    lock (Globals._fsuipcReadWriteSyncLock)
                    {
                        int iOffset = 0;
                        Byte buffer = 0x00;
                        // Reads the current byte at 0x561A so that only bit 1 is changed and the
                        // other bits are written back as read. If Process fails, buffer stays 0x00
                        // and the write-back carries zeros in the other bits. Example: reading
                        // 0x07 stays 0x07 on cutoff and becomes 0x05 on raise.
                        Globals.Fsuipc.FSUIPC_Read(0x561A, 1, ref iOffset, ref dwResult);
                        if (Globals.Fsuipc.FSUIPC_Process(ref dwResult))
                            Globals.Fsuipc.FSUIPC_Get(ref iOffset, ref buffer);


                        if (fuelCutOffPushed)
                        {
                            // fuelCutoff2: set bit 1
                            buffer |= 0x02;
                        }
                        else
                        {
                            // fuelCutoff2: clear bit 1
                            buffer &= 0xFD;
                        }

                        // The axis value at 0x928 and the flag byte at 0x561A are sent together.
                        // If the 0x928 write cannot be queued, neither value is sent.
                        if (Globals.Fsuipc.FSUIPC_Write(0x928, value, ref iRequest, ref dwResult))
                        {
                            Globals.Fsuipc.FSUIPC_Write(0x561A, buffer, ref iRequest, ref dwResult);
                            Globals.Fsuipc.FSUIPC_Process(ref dwResult);
                        }
                    }
                    break;

                // ProSim 737-800
                case (int)Globals.AvionicsTypeEnum.ProSim737:
                    // ProSim receives a named lever state, not an axis value.
                    // writeDataToProSimComInterface is called here without taking any lock.
                    if (fuelCutOffPushed)
                    {
                        writeDataToProSimComInterface("S_THROTTLE_FUEL_CUTOFF2 = Cutoff");
                    }
                    else
                    {
                        writeDataToProSimComInterface("S_THROTTLE_FUEL_CUTOFF2 = Idle");
                    }
                    break;
            }
        }


        // to GA
        static void ThrottleQ_RaiseToGa(bool toGaPushed)
        {
            // Sends the TOGA switch state, true on press and false on release. Several branches
            // act only on press, and some of them set ThrottleQ_ATEngagementFlipFlop to Set after
            // sending.
            Int32 iRequest = 0;
            Int32 dwResult = 0;

            switch ((int)Globals.AvionicsType)
            {
                // x-Plane / MSFS / PS1-a32nx / none avionics
                case (int)Globals.AvionicsTypeEnum.None:
                    // The UDP path sends both press and release for every add-on, unlike the
                    // FSUIPC release path further down.
                    if (Globals.cyrirexUDP_InterfaceActive)
                    {
                        // on
                        if (toGaPushed)
                        {
                            lock (Globals._cyrirexUDP_InterfaceWriteSyncLock)
                            {
                                udpDatagramToFlightdeck.TOGA_Command = true;
                            }

                            writeCYRIREX_TQ2FlightdeckUDP_Datagram();
                        }
                        // off
                        else
                        {
                            // On release the calling thread sleeps one second before TOGA_Command
                            // is cleared and resent. The caller is blocked for that second, and
                            // the datagram keeps TOGA_Command true until then.
                            System.Threading.Thread.Sleep(1000);

                            lock (Globals._cyrirexUDP_InterfaceWriteSyncLock)
                            {
                                udpDatagramToFlightdeck.TOGA_Command = false;
                            }

                            writeCYRIREX_TQ2FlightdeckUDP_Datagram();
                        }

                    }
                    else
                        // on
                        if (toGaPushed)
                        {
                            switch ((int)Globals.AddOnType)
                            {
                                case (int)Globals.AddOnTypeEnum.None:
                                case (int)Globals.AddOnTypeEnum.JetstreamProSim737:
                                    {
                                        lock (Globals._fsuipcReadWriteSyncLock)
                                        {
                                            // Writes 1 to 0x80C and, outside X-Plane, also 1 to
                                            // 0x7DC and 0x7E4. All queued writes go out in one
                                            // Process call, and nothing is sent if the first write
                                            // cannot be queued.
                                            if (Globals.Fsuipc.FSUIPC_Write(0x80c, 1, ref iRequest, ref dwResult))
                                            {
                                                // The check uses Globals._fsType, the simulator
                                                // platform, not the add-on type, so the extra
                                                // offsets depend on which simulator is running.
                                                if (Globals._fsType != Globals.FsEnumType.X_Plane)
                                                {
                                                    Globals.Fsuipc.FSUIPC_Write(0x7DC, 1, ref iRequest, ref dwResult);
                                                    Globals.Fsuipc.FSUIPC_Write(0x7E4, 1, ref iRequest, ref dwResult); // for some reason, disengages not always 100% sure why, just pressing a second time will do it
                                                }
                                                Globals.Fsuipc.FSUIPC_Process(ref dwResult);
                                            }
                                        }
                                    }
                                    break;
                                case (int)Globals.AddOnTypeEnum.X_737:
                                case (int)Globals.AddOnTypeEnum.IXEG737:
                                    {
                                        lock (Globals._fsuipcReadWriteSyncLock)
                                        {
                                            // X_737 and IXEG737 write 1 to 0x80C alone, without
                                            // the extra offsets of the generic branch.
                                            if (Globals.Fsuipc.FSUIPC_Write(0x80C, 1, ref iRequest, ref dwResult))
                                            {
                                                Globals.Fsuipc.FSUIPC_Process(ref dwResult);
                                            }
                                        }
                                    }
                                    break;
                                case (int)Globals.AddOnTypeEnum.IFly:
                                    {
                                        lock (Globals._fsuipcReadWriteSyncLock)
                                        {
                                            // On press, the iFly branch writes 0xea to 0x9400 and
                                            // then waits on the same offset with the same polling
                                            // loop as the fuel cutoff and flaps iFly branches.
                                            if (Globals.Fsuipc.FSUIPC_Write(0x9400, (short)0xea, ref iRequest, ref dwResult))
                                                Globals.Fsuipc.FSUIPC_Process(ref dwResult);

                                            int iOffset2 = 0;
                                            UInt16 uiQpacResult2 = 0;
                                            Int32 counter2 = 0;
                                            do
                                            {
                                                Globals.Fsuipc.FSUIPC_Read(0x9400, 0x02, ref iOffset2, ref dwResult);
                                                if (Globals.Fsuipc.FSUIPC_Process(ref dwResult))
                                                {
                                                    Globals.Fsuipc.FSUIPC_Get(ref iOffset2, ref uiQpacResult2);
                                                }

                                                Thread.Sleep(10);
                                                counter2++;
                                            }
                                            while ((uiQpacResult2 != 0xffff) && (counter2 < 10));

                                            // Set after the polling loop ends, whether it stopped
                                            // on 0xffff or after ten attempts.
                                            ThrottleQ_ATEngagementFlipFlop = FlipFlopEnum.Set;
                                        }
                                    }
                                    break;
                                case (int)Globals.AddOnTypeEnum.PMDG737:
                                    if (Globals.SimconnectConnected)
                                    {
                                        lock (Globals._simConnectReadWriteSyncLock)
                                        {
                                            // Inside this branch toGaPushed is always true, so
                                            // both TOGA switch events receive 536870912 and the
                                            // ternary never yields 0 here.
                                            Globals.PMDG_I_O.SetSimData(PMDG_SDK.PMDGEvents.EVT_CONTROL_STAND_TOGA1_SWITCH, (uint)(toGaPushed ? 536870912 : 0));
                                            Globals.PMDG_I_O.SetSimData(PMDG_SDK.PMDGEvents.EVT_CONTROL_STAND_TOGA2_SWITCH, (uint)(toGaPushed ? 536870912 : 0));
                                        }
                                        // Set only when SimConnect is connected, after both events
                                        // have been sent and the SimConnect lock released.
                                        ThrottleQ_ATEngagementFlipFlop = FlipFlopEnum.Set;
                                    }
                                    break;


                            }
                        }
                        // off
                        else
                        {
                            // On release only X_737 writes 0 to 0x80C. IXEG737 and the remaining
                            // add-ons send nothing.
                            switch ((int)Globals.AddOnType)
                            {
                                // there is no "T.O. GA OFF" for iFly
                                case (int)Globals.AddOnTypeEnum.X_737:
                                    {
                                        lock (Globals._fsuipcReadWriteSyncLock)
                                        {
                                            if (Globals.Fsuipc.FSUIPC_Write(0x80C, 0, ref iRequest, ref dwResult))
                                            {
                                                Globals.Fsuipc.FSUIPC_Process(ref dwResult);
                                            }
                                        }
                                    }
                                    break;
                            }
                        }

                    break;

                // Fenix
                case (int)Globals.AvionicsTypeEnum.SimAvionics:
                    // Only the press is sent in this case; a release leaves the simulator
                    // untouched.
                    if (toGaPushed)
                    {
                        lock (Globals._fsuipcReadWriteSyncLock)
                        {
                                                        // trigger FSUIPC [Controls] event 
                            // FSUIPC105=(>K:AUTOPILOT_TOGA)
                            if (Globals.Fsuipc.FSUIPC_Write(0x53FE, (short)567, ref iRequest, ref dwResult))
                            {
                                Globals.Fsuipc.FSUIPC_Process(ref dwResult);
                            }
                        }
                    }
                    break;

                // Project Magneta Boeing 777-200
                case (int)Globals.AvionicsTypeEnum.ProjectMagenta:
                    lock (Globals._fsuipcReadWriteSyncLock)
                    {
                        // Press writes 1 and release writes 0 to the 2-byte offset 0x50A, both
                        // under the FSUIPC lock.
                        if (toGaPushed)
                        {
                            if (Globals.Fsuipc.FSUIPC_Write(0x50A, (short)1, ref iRequest, ref dwResult))
                            {
                                Globals.Fsuipc.FSUIPC_Process(ref dwResult);
                            }

                            // The flip-flop is set on every press, even when the 0x50A write could
                            // not be queued.
                            ThrottleQ_ATEngagementFlipFlop = FlipFlopEnum.Set;
                        }
                        else
                        {
                            if (Globals.Fsuipc.FSUIPC_Write(0x50A, (short)0, ref iRequest, ref dwResult))
                            {
                                Globals.Fsuipc.FSUIPC_Process(ref dwResult);
                            }
                        }


                    }
                    break;

                // ProSim 737-800
                case (int)Globals.AvionicsTypeEnum.ProSim737:
                    // ProSim gets the TOGA state as text on both press and release.
                    if (toGaPushed)
                    {
                        writeDataToProSimComInterface("S_THROTTLE_TOGA = Pushed");
                    }
                    else
                    {
                        writeDataToProSimComInterface("S_THROTTLE_TOGA = Off");
                    }
                    break;
            }
        }


        // flaps
        // max flaps value in Flight sim is 16383
        // max flaps value in 737NG sim is 120 - 16383 (resp. INT 8191 - 16383)
        // max flaps value for CYRIREX UDP: 31200
        static void ThrottleQ_RaiseFlaps(UInt16 flapsValue)
        {
            // Quantizes the raw flap lever reading into one of nine detents and stores it in the
            // shared Globals.flapsToSimValue. It then sends that detent through the channel chosen
            // by the avionics and add-on type.
            Int32 iRequest = 0;
            Int32 dwResult = 0;
            
            // The ranges cover every UInt16 value without gaps, so flapsToSimValue is always
            // assigned; flapsValue >= 0 always holds for an unsigned value. Detents above 0 step
            // by 2048 minus one: 2047, 4095, and so on up to 16383. Example: a reading of 1500
            // falls in 1301..1950 and gives 6143, and 4000 gives 16383.
            if ((flapsValue >= 0) && (flapsValue <= 200))
            {
                Globals.flapsToSimValue = 0;        // UP
            }
            else if ((flapsValue > 200) && (flapsValue <= 900))
            {
                Globals.flapsToSimValue = 2047;
            }
            else if ((flapsValue > 900) && (flapsValue <= 1300))
            {
                Globals.flapsToSimValue = 4095;
            }
            else if ((flapsValue > 1300) && (flapsValue <= 1950))
            {
                Globals.flapsToSimValue = 6143;
            }
            else if ((flapsValue > 1950) && (flapsValue <= 2400))
            {
                Globals.flapsToSimValue = 8191;
            }
            else if ((flapsValue > 2400) && (flapsValue <= 2900))
            {
                Globals.flapsToSimValue = 10239;
            }
            else if ((flapsValue > 2900) && (flapsValue <= 3300))
            {
                Globals.flapsToSimValue = 12287;
            }
            else if ((flapsValue > 3300) && (flapsValue <= 3900))
            {
                Globals.flapsToSimValue = 14335;
            }
            else if (flapsValue > 3900)
            {
                Globals.flapsToSimValue = 16383;     // FULL
            }



            // From here on only the quantized flapsToSimValue is used; the raw flapsValue is not
            // sent anywhere.
            switch ((int)Globals.AvionicsType)
            {
                // x-Plane / MSFS / PS1-a32nx / none avionics
                case (int)Globals.AvionicsTypeEnum.None:
                    if (Globals.cyrirexUDP_InterfaceActive)
                    {
                        lock (Globals._cyrirexUDP_InterfaceWriteSyncLock)
                        {
                            // The UDP datagram receives the quantized detent value, not the raw
                            // reading.
                            udpDatagramToFlightdeck.FlapsLeverCommand = Globals.flapsToSimValue;
                        }

                        writeCYRIREX_TQ2FlightdeckUDP_Datagram();
                    }
                    else
                        switch ((int)Globals.AddOnType)
                        {
                            case (int)Globals.AddOnTypeEnum.IFly:
                                {
                                    short qpacValue;
                                    // Maps each detent to one of nine consecutive iFly command
                                    // words, from 0x25e for 0 to 0x266 for 16383. The write and
                                    // polling loop that follow match the fuel cutoff iFly branch.
                                    switch (Globals.flapsToSimValue)
                                    {
                                        case 0:
                                            qpacValue = 0x25e;
                                            break;
                                        case 2047:
                                            qpacValue = 0x25f;
                                            break;
                                        case 4095:
                                            qpacValue = 0x260;
                                            break;
                                        case 6143:
                                            qpacValue = 0x261;
                                            break;
                                        case 8191:
                                            qpacValue = 0x262;
                                            break;
                                        case 10239:
                                            qpacValue = 0x263;
                                            break;
                                        case 12287:
                                            qpacValue = 0x264;
                                            break;
                                        case 14335:
                                            qpacValue = 0x265;
                                            break;
                                        case 16383:
                                            qpacValue = 0x266;
                                            break;
                                        default:
                                            qpacValue = 0x25c;
                                            break;
                                    }

                                    lock (Globals._fsuipcReadWriteSyncLock)
                                    {
                                        if (Globals.Fsuipc.FSUIPC_Write(0x9400, qpacValue, ref iRequest, ref dwResult))
                                            Globals.Fsuipc.FSUIPC_Process(ref dwResult);

                                        int iOffset = 0;
                                        UInt16 uiQpacResult = 0;
                                        Int32 counter = 0;
                                        do
                                        {
                                            Globals.Fsuipc.FSUIPC_Read(0x9400, 0x02, ref iOffset, ref dwResult);
                                            if (Globals.Fsuipc.FSUIPC_Process(ref dwResult))
                                            {
                                                Globals.Fsuipc.FSUIPC_Get(ref iOffset, ref uiQpacResult);
                                            }

                                            Thread.Sleep(10);
                                            counter++;
                                        }
                                        while ((uiQpacResult != 0xffff) && (counter < 10));
                                    }
                                }
                                break;

                            case (int)Globals.AddOnTypeEnum.None:
                            case (int)Globals.AddOnTypeEnum.JetstreamProSim737:
                            case (int)Globals.AddOnTypeEnum.X_737:
                            case (int)Globals.AddOnTypeEnum.IXEG737:
                                {
                                    lock (Globals._fsuipcReadWriteSyncLock)
                                    {
                                        // new for 737NG, but leave here for other Addons, otherwise transition will be overwritten
                                        if (Globals.Fsuipc.FSUIPC_Write(0xBDC, (int)Globals.flapsToSimValue, ref iRequest, ref dwResult))
                                            Globals.Fsuipc.FSUIPC_Process(ref dwResult);
                                    }
                                }
                                break;

                            case (int)Globals.AddOnTypeEnum.PMDG737:
                                PMDG_SDK.PMDGEvents pmdgEvent;
                                // Maps each detent to a PMDG flap lever event. The event is chosen
                                // even without SimConnect but sent only when it is connected.
                                // Example: 8191 maps to EVT_CONTROL_STAND_FLAPS_LEVER_10.
                                switch (Globals.flapsToSimValue)
                                {
                                    case 0:
                                        pmdgEvent = PMDG_SDK.PMDGEvents.EVT_CONTROL_STAND_FLAPS_LEVER_0;
                                        break;
                                    case 2047:
                                        pmdgEvent = PMDG_SDK.PMDGEvents.EVT_CONTROL_STAND_FLAPS_LEVER_1;
                                        break;
                                    case 4095:
                                        pmdgEvent = PMDG_SDK.PMDGEvents.EVT_CONTROL_STAND_FLAPS_LEVER_2;
                                        break;
                                    case 6143:
                                        pmdgEvent = PMDG_SDK.PMDGEvents.EVT_CONTROL_STAND_FLAPS_LEVER_5;
                                        break;
                                    case 8191:
                                        pmdgEvent = PMDG_SDK.PMDGEvents.EVT_CONTROL_STAND_FLAPS_LEVER_10;
                                        break;
                                    case 10239:
                                        pmdgEvent = PMDG_SDK.PMDGEvents.EVT_CONTROL_STAND_FLAPS_LEVER_15;
                                        break;
                                    case 12287:
                                        pmdgEvent = PMDG_SDK.PMDGEvents.EVT_CONTROL_STAND_FLAPS_LEVER_25;
                                        break;
                                    case 14335:
                                        pmdgEvent = PMDG_SDK.PMDGEvents.EVT_CONTROL_STAND_FLAPS_LEVER_30;
                                        break;
                                    case 16383:
                                        pmdgEvent = PMDG_SDK.PMDGEvents.EVT_CONTROL_STAND_FLAPS_LEVER_40;
                                        break;
                                    default:
                                        pmdgEvent = PMDG_SDK.PMDGEvents.EVT_CONTROL_STAND_FLAPS_LEVER;
                                        break;
                                }
                                if (Globals.SimconnectConnected)
                                {
                                    lock (Globals._simConnectReadWriteSyncLock)
                                    {
                                        // Every flap event is sent with the same value, 536870912,
                                        // that the PMDG TOGA events use.
                                        Globals.PMDG_I_O.SetSimData(pmdgEvent, 536870912);
                                    }
                                }
                                break;
                        }
                    break;

                case (int)Globals.AvionicsTypeEnum.SimAvionics:
                case (int)Globals.AvionicsTypeEnum.ProjectMagenta:
                    // SimAvionics and ProjectMagenta share the same 0xBDC write as the generic
                    // add-on branch, with the detent cast to int.
                    lock (Globals._fsuipcReadWriteSyncLock)
                    {
                        if (Globals.Fsuipc.FSUIPC_Write(0xBDC, (int)Globals.flapsToSimValue, ref iRequest, ref dwResult))
                            Globals.Fsuipc.FSUIPC_Process(ref dwResult);
                    }
                    break;


                // ProSim 737-800
                case (int)Globals.AvionicsTypeEnum.ProSim737:
                    // ProSim is sent a flap command only when the detent differs from the last one
                    // sent to it, tracked in the class-level flapsValueForProSimLast. Example:
                    // readings of 1000 and then 1200 both give 4095, so the second call sends
                    // nothing.
                    if (Globals.flapsToSimValue != flapsValueForProSimLast)
                    {
                        // Updated before the command is written, so this detent counts as sent
                        // whatever writeDataToProSimComInterface does with it.
                        flapsValueForProSimLast = Globals.flapsToSimValue;

                        switch (Globals.flapsToSimValue)
                        {
                            case 0:
                                writeDataToProSimComInterface("S_THROTTLE_FLAP = Up");
                                break;
                            case 2047:
                                writeDataToProSimComInterface("S_THROTTLE_FLAP = 1");
                                break;
                            case 4095:
                                writeDataToProSimComInterface("S_THROTTLE_FLAP = 2");
                                break;
                            case 6143:
                                writeDataToProSimComInterface("S_THROTTLE_FLAP = 5");
                                break;
                            case 8191:
                                writeDataToProSimComInterface("S_THROTTLE_FLAP = 10");
                                break;
                            case 10239:
                                writeDataToProSimComInterface("S_THROTTLE_FLAP = 15");
                                break;
                            case 12287:
                                writeDataToProSimComInterface("S_THROTTLE_FLAP = 25");
                                break;
                            case 14335:
                                writeDataToProSimComInterface("S_THROTTLE_FLAP = 30");
                                break;
                            case 16383:
                                writeDataToProSimComInterface("S_THROTTLE_FLAP = 40");
                                break;
                            default:
                                writeDataToProSimComInterface("S_THROTTLE_FLAP = Up");
                                break;
                        }
                    }
                    break;
            }
        }



        // Throttle 1
        async Task processThrottle1ValueAsync(Int16 throttleValue)
        {
            // Runs the synchronous handler on a thread-pool thread. ConfigureAwait(false) means
            // the code after the await does not resume on the caller's context.
            await Task.Run(() =>
            {
                processThrottle1Value(throttleValue);
            }).ConfigureAwait(false);
        }
        /// <summary>
        /// Sends the throttle lever 1 position unless reverser 1 is active. While the reverser is
        /// active nothing is sent and throttle1LeverIdle is left unchanged.
        /// </summary>
        public static void processThrottle1Value(Int16 throttleValue)
        {
            Int32 iRequest = 0;
            Int32 dwResult = 0;
            

            // reverser up
            if (!reverser1Active)
            {
                // The UDP path sends the position whatever the lever type or autothrottle state.
                if (Globals.cyrirexUDP_InterfaceActive)
                {
                    lock (Globals._cyrirexUDP_InterfaceWriteSyncLock)
                    {
                        // The cast reinterprets the signed reading, so a negative value such as -1
                        // becomes 65535.
                        udpDatagramToFlightdeck.ThrottleLever1Position = (UInt16)throttleValue;
                    }

                    writeCYRIREX_TQ2FlightdeckUDP_Datagram();
                }
                else
                    switch (Globals.ThrottleLever1Type)
                    {
                        // original values
                        case Globals.ControlTypeEnum.Button:
                            // Button and Axis lever types write nothing from here, though the idle
                            // flag below is still updated.
                            break;
                        case Globals.ControlTypeEnum.Axis:
                            break;
                        // values we determined ourselves
                        case Globals.ControlTypeEnum.Auto:
                            // In Auto mode the target depends on the avionics type. Every FSUIPC
                            // target except SimAvionics is skipped while autothrottle is active.
                            switch ((int)Globals.AvionicsType)
                            {
                                case (int)Globals.AvionicsTypeEnum.None:
                                    switch ((int)Globals.AddOnType)
                                    {
                                        case (int)Globals.AddOnTypeEnum.None:
                                        case (int)Globals.AddOnTypeEnum.JetstreamProSim737:
                                        case (int)Globals.AddOnTypeEnum.X_737:
                                        case (int)Globals.AddOnTypeEnum.IXEG737:
                                        case (int)Globals.AddOnTypeEnum.IFly:
                                        case (int)Globals.AddOnTypeEnum.PMDG737:
                                            // All six listed add-ons share one path: the throttle
                                            // goes to 0x88C only while autothrottle is off. Other
                                            // add-on values send nothing.
                                            bool atActive = false;
                                            // The autothrottle flag is copied to a local under the
                                            // process-values lock, and that lock is released
                                            // before the FSUIPC lock is taken.
                                            lock (Globals._processValuesReadWriteSyncLock)
                                            {
                                                atActive = Globals.autoThrottleActive;
                                            }

                                            if (!atActive)
                                            {
                                                lock (Globals._fsuipcReadWriteSyncLock)
                                                {
                                                    // new setting for 737NG
                                                    if (Globals.Fsuipc.FSUIPC_Write(0x88C, throttleValue, ref iRequest, ref dwResult))
                                                        Globals.Fsuipc.FSUIPC_Process(ref dwResult);
                                                }
                                            }
                                            break;

                                    }
                                    break;

                                // ProSim 737-800
                                // controller update: V1
                                // currently, ProSim737 controller is V1; thus, no more values will be transmitted via UDP 
                                case (int)Globals.AvionicsTypeEnum.ProSim737:
                                    bool autoThrottleActive = false;
                                    bool onGround = false;
                                    lock (Globals._processValuesReadWriteSyncLock)
                                    {
                                        autoThrottleActive = Globals.autoThrottleActive;
                                        onGround = Globals.onGroundStatus;
                                    }

                                    // Manual throttle is sent to ProSim when on the ground, when
                                    // autothrottle is off, or when autoThrottleSuspended is set.
                                    if ((onGround) || (!autoThrottleActive) || autoThrottleSuspended)
                                    {
                                        // Integer division by 64 scales the axis down, so 16383
                                        // gives 255 and 8191 gives 127. A command is sent only
                                        // when the scaled value differs from
                                        // throttle1ValueForProSimLast, which is updated before the
                                        // send.
                                        int throttle1ValueForProSim = throttleValue / 64;
                                        if ((Math.Abs(throttle1ValueForProSim - throttle1ValueForProSimLast)) > 0)
                                        {
                                            throttle1ValueForProSimLast = throttle1ValueForProSim;
                                            writeDataToProSimComInterface("A_THROTTLE_LEFT = " + throttle1ValueForProSim);
                                        }
                                    }
                                    break;

                                case (int)Globals.AvionicsTypeEnum.ProjectMagenta:
                                    bool autoThrottleActiveForPM = false;
                                    lock (Globals._processValuesReadWriteSyncLock)
                                    {
                                        autoThrottleActiveForPM = Globals.autoThrottleActive;
                                    }
                                    
                                    if (!autoThrottleActiveForPM)
                                    {
                                        lock (Globals._fsuipcReadWriteSyncLock)
                                        {
                                            if (Globals.Fsuipc.FSUIPC_Write(0x88C, throttleValue, ref iRequest, ref dwResult))
                                                Globals.Fsuipc.FSUIPC_Process(ref dwResult);
                                        }
                                    }
                                    break;

                                // CL 650, Fenix
                                case (int)Globals.AvionicsTypeEnum.SimAvionics:
                                    // Unlike the other Auto targets, this write to 0x52FA happens
                                    // regardless of autothrottle state.
                                    lock (Globals._fsuipcReadWriteSyncLock)
                                    {
                                        // CL650 quadrant thottle
                                        if (Globals.Fsuipc.FSUIPC_Write(0x52FA, throttleValue, ref iRequest, ref dwResult))
                                            Globals.Fsuipc.FSUIPC_Process(ref dwResult);
                                    }
                                    break;
                            }
                            break;

                        // manually entered offsets
                        case Globals.ControlTypeEnum.Offset:
                            // Writes to the address held in Globals.throttleLever1Offset, gated by
                            // autothrottle in the same way as the Auto FSUIPC paths.
                            bool autoThrottleActiveOffset = false;
                            lock (Globals._processValuesReadWriteSyncLock)
                            {
                                autoThrottleActiveOffset = Globals.autoThrottleActive;
                            }
                            
                            if (!autoThrottleActiveOffset)
                            {
                                lock (Globals._fsuipcReadWriteSyncLock)
                                {
                                    if (Globals.Fsuipc.FSUIPC_Write(Globals.throttleLever1Offset, throttleValue, ref iRequest, ref dwResult))
                                        Globals.Fsuipc.FSUIPC_Process(ref dwResult);
                                }
                            }
                            break;
                    }

                // Hysteresis: below 500 marks the lever idle, above 510 clears that, and 500
                // through 510 keeps the previous state. Example: 505 after 400 stays idle, while
                // 505 after 600 stays not idle. This runs after any channel, including UDP.
                if (throttleValue < 500) throttle1LeverIdle = true;
                if (throttleValue > 510) throttle1LeverIdle = false;
            }
        }

        /// <summary>
        /// Runs ThrottleQ_RaiseReverser1 on a thread-pool thread. Unlike the throttle wrapper, this
        /// await does not use ConfigureAwait(false), so its continuation can resume on the caller's
        /// captured context.
        /// </summary>
        async Task ThrottleQ_RaiseReverser1Async(Int16 reverserValue)
        {
            await Task.Run(() =>
            {
                ThrottleQ_RaiseReverser1(reverserValue);
            });
        }
    }
}
