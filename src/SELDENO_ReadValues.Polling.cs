/*
 * Polls a PoKeys-based throttle unit on a background worker and turns its analog and digital
 * inputs into simulator commands and UI change events, while keeping the device connection alive.
 * PollSELDENOValues runs a state machine that opens the device and calls SyncIO. In its Run state
 * it pings the device and calls throttleGetAnalogInputs and throttleGetDigitalInputs about every
 * 40 ms, and it falls back through Stop to Init when the link is lost or the UDP path goes quiet.
 * Each read method compares fresh values with stored old arrays and acts only on changes, unless
 * the shared _syncIO flag forces every channel to be re-sent. Device access is serialized by
 * Globals._pokeysReadWriteSyncLock, shared simulator state is read under
 * Globals._processValuesReadWriteSyncLock, and FSUIPC writes go through
 * Globals._fsuipcReadWriteSyncLock.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Media;
using System.Net.Sockets;
using System.Timers;
using System.Windows.Forms;
using PoKeysDevice_DLL;

namespace JalsaTor
{
    partial class SELDENO_ReadValues
    {
        /// <summary>
        /// Configures the device pins before polling starts. The work is done under the device
        /// lock, so no poll can interleave with the setup. The mode codes passed to SetPinData are
        /// used as they stand. Returns false and logs when the device is not connected.
        /// </summary>
        private bool SetupDigitalPins()
        {
            lock (Globals._pokeysReadWriteSyncLock)
            {
                if (PokeysSELDENODevice.Connected())
                {
                    PokeysSELDENODevice.SetPinData(0, 130); // FuelCutOff Lever 1
                    PokeysSELDENODevice.SetPinData(1, 130); // FuelCutOff Lever 2
                    PokeysSELDENODevice.SetPinData(2, 130); // WOW
                    PokeysSELDENODevice.SetPinData(3, 130); // AP yoke disengage
                    PokeysSELDENODevice.SetPinData(4, 130); // AT yoke disengage
                    PokeysSELDENODevice.SetPinData(5, 130); // Takeoff/Go around
                    PokeysSELDENODevice.SetPinData(6, 130); // Parking Brake
                    PokeysSELDENODevice.SetPinData(7, 2); // Stabilizer trim Normal/Elec 

                    PokeysSELDENODevice.SetPinData(8, 130); // Stabilizer trim AP Normal
                    PokeysSELDENODevice.SetPinData(9, 2); // disable Horn

                    // Pins given mode 4 are each set to an explicit starting level with SetOutput
                    // right after, so they begin from a known state; most start false, while pins
                    // 30 and 32 start true.
                    PokeysSELDENODevice.SetPinData(10, 4); // Autopilot disconnect
                    PokeysSELDENODevice.SetOutput(10, false);

                    PokeysSELDENODevice.SetPinData(11, 4); // Autothrottle disconnect
                    PokeysSELDENODevice.SetOutput(11, false);

                    PokeysSELDENODevice.SetPinData(12, 130); // Reverser stage 1
                    PokeysSELDENODevice.SetPinData(13, 130); // Reverser stage 2

                    PokeysSELDENODevice.SetPinData(14, 130); // Reverser right switch
                    PokeysSELDENODevice.SetPinData(15, 130); // Reverser left switch

                    PokeysSELDENODevice.SetPinData(22, 4); // trim down
                    PokeysSELDENODevice.SetOutput(22, false);

                    PokeysSELDENODevice.SetPinData(23, 4); // trim up  
                    PokeysSELDENODevice.SetOutput(23, false);

                    PokeysSELDENODevice.SetPinData(24, 4); // yoke trim up  
                    PokeysSELDENODevice.SetOutput(24, false);

                    PokeysSELDENODevice.SetPinData(25, 4); // yoke trim down 
                    PokeysSELDENODevice.SetOutput(25, false);

                    PokeysSELDENODevice.SetPinData(26, 4);
                    PokeysSELDENODevice.SetOutput(26, false);

                    PokeysSELDENODevice.SetPinData(27, 4);
                    PokeysSELDENODevice.SetOutput(27, false);

                    PokeysSELDENODevice.SetPinData(28, 4);
                    PokeysSELDENODevice.SetOutput(28, false);

                    PokeysSELDENODevice.SetPinData(29, 4);
                    PokeysSELDENODevice.SetOutput(29, false);

                    PokeysSELDENODevice.SetPinData(30, 4);
                    PokeysSELDENODevice.SetOutput(30, true);

                    PokeysSELDENODevice.SetPinData(31, 4);
                    PokeysSELDENODevice.SetOutput(31, false);

                    PokeysSELDENODevice.SetPinData(32, 4);
                    PokeysSELDENODevice.SetOutput(32, true);
                    // reverserStage1Released mirrors the level just written to pin 32 (true), and
                    // reverserStage2Released below mirrors pin 33 (false), so both flags agree
                    // with the hardware right after setup.
                    reverserStage1Released = true;

                    PokeysSELDENODevice.SetPinData(33, 4);
                    PokeysSELDENODevice.SetOutput(33, false);
                    reverserStage2Released = false;

                    PokeysSELDENODevice.SetPinData(34, 2); // Left Reverser switch LVR Variant
                    PokeysSELDENODevice.SetPinData(35, 2); // Right Reverser switch PRO Variant
                    PokeysSELDENODevice.SetPinData(36, 4);
                    PokeysSELDENODevice.SetPinData(37, 4);

                    // firstTimeAfterInit is raised only after a successful setup, never on the
                    // failure path.
                    firstTimeAfterInit = true;
                    File_io.WriteToLogFile("Digitalpins setup OK");
                    return true;
                }
                else
                {
                    File_io.WriteToLogFile("Digitalpins setup NOT OK");
                    return false;
                }
            }
        }

        /// <summary>
        /// Forces a full re-send. With _syncIO set, both read methods treat every channel as
        /// changed, so the simulator and the UI receive all current lever and switch states even if
        /// nothing moved. The flag is cleared only after both reads have returned.
        /// </summary>
        public void SyncIO()
        {
            _syncIO = true;
            throttleGetAnalogInputs();
            throttleGetDigitalInputs();
            _syncIO = false;
        }

        
        /*--------------------------------------------------------------------------*/
        /* Check if Pokeys is connected, try to reconnect, when failed              */
        /*--------------------------------------------------------------------------*/
        private bool ThrottlePing(ref uint counter)
        {
            // SELDENOPingFailedCounter works as a leaky counter: each connected check takes one
            // off, and each failed check adds one and tries a reconnect. Example: fail, fail gives
            // 2 with two reconnect attempts; a third failure makes it 3, which is above 2, so the
            // method marks the device disconnected and returns false without trying again. A
            // successful reconnect resets it to 0.
            lock (Globals._pokeysReadWriteSyncLock)
            {
                if (PokeysSELDENODevice.Connected())
                {
                    // Connected: count down previous failures
                    if (SELDENOPingFailedCounter > 0) SELDENOPingFailedCounter--;
                }
                else
                {
                    SELDENOPingFailedCounter++;
                    if (SELDENOPingFailedCounter > 2)
                    {
                        File_io.WriteToLogFile("Throttle ping failed after 3 times");
                        SELDENO_ReadValues._SELDENOPokeysIsConnected = false;
                        return false;
                    }

                    File_io.WriteToLogFile("Try to reconnect to: " + Globals.pokeysEthernetAddress);
                    // The old session is dropped and 500 ms given before reconnecting, all while
                    // the device lock is held, so the read methods wait out the whole attempt.
                    PokeysSELDENODevice.DisconnectDevice();
                    System.Threading.Thread.Sleep(500);

                    // The TCP setting reconnects by serial number and the other setting by
                    // Globals.pokeysEthernetAddress. A failed attempt leaves the counter raised
                    // for the next call.
                    if (Globals.tcpIpConnectionSettings == Globals.TCP_IP_ConnectionSettings.TCP)
                    {
                        if (PokeysSELDENODevice.ConnectToDevice(Convert.ToInt32(Globals.pokeysSerialNumber), 2))
                        {
                            File_io.WriteToLogFile("Reconnect OK");
                            SELDENOPingFailedCounter = 0;
                        }
                    }
                    else // Remote Access via Ethernet Connection
                    {
                        if (PokeysSELDENODevice.ConnectToNetworkDevice(Globals.pokeysEthernetAddress))
                        {
                            File_io.WriteToLogFile("Reconnect OK");
                            SELDENOPingFailedCounter = 0;
                        }
                    }
                }
            }
            // Also reached after a failed reconnect while the counter is still 2 or below, so
            // callers keep polling through up to two misses.
            return true; // throttle OK; 
        }

        /*--------------------------------------------------------------------------*/
        /* Get Throttleunit analog inputs                                            */
        /*--------------------------------------------------------------------------*/
        bool throttleGetAnalogInputs()
        {
            // AnalogValueEnum values index this array. Slots that no case handles are passed over
            // by the default branch of the dispatch below.
            int[] analogValues = new int[7]; // all elements are init to 0
            TQAnalogEventArgs e = new TQAnalogEventArgs();
            bool simConnected = false;
            bool seldenoCalibrated = false;
            int motorVelocityTemp = 0;
            
            // Only the device read happens under the device lock; filtering and dispatch below run
            // without it. A failed read or a missing connection returns false before any stored
            // old value is touched.
            lock (Globals._pokeysReadWriteSyncLock)
            {
                if (PokeysSELDENODevice.Connected())
                {
                    if (PokeysSELDENODevice.GetAllAnalogInputs(ref analogValues) == false)
                    {
                        File_io.WriteToLogFile("Read from TQ GetAllAnalogInputs failed, lock: " + Globals._pokeysReadWriteSyncLock);
                        return false;
                    }
                }
                else return false; // in case of shutdown but still receiving analog values.
            }
            //----------

            Throttle1LeverResistorValues.AddSample(4095 - analogValues[(int)AnalogValueEnum.ThrottleLever1Value]);
            // Throttle, spoiler and stab trim readings are mirrored around 4095 before filtering
            // (raw 1000 becomes 3095). Each filtered average then replaces its raw slot, so change
            // detection and every later step use the smoothed value.
            analogValues[(int)AnalogValueEnum.ThrottleLever1Value] = (int)Throttle1LeverResistorValues.Average;
            Throttle1Lever.RawLeverPosition = analogValues[(int)AnalogValueEnum.ThrottleLever1Value];

            Throttle2LeverResistorValues.AddSample(4095 - analogValues[(int)AnalogValueEnum.ThrottleLever2Value]);
            analogValues[(int)AnalogValueEnum.ThrottleLever2Value] = (int)Throttle2LeverResistorValues.Average;
            Throttle2Lever.RawLeverPosition = analogValues[(int)AnalogValueEnum.ThrottleLever2Value];

            SpoilerLeverResistorValues.AddSample(4095 - analogValues[(int)AnalogValueEnum.SpoilerLeverValue]);
            analogValues[(int)AnalogValueEnum.SpoilerLeverValue] = (int)SpoilerLeverResistorValues.Average;

            StabTrimResistorValues.AddSample(4095 - analogValues[(int)AnalogValueEnum.StabtrimWheelValue]);
            analogValues[(int)AnalogValueEnum.StabtrimWheelValue] = (int)StabTrimResistorValues.Average;
            StabTrimWheels.RawLeverPosition = analogValues[(int)AnalogValueEnum.StabtrimWheelValue];

            //-- Update motor velocities every second cycle
            if (delay++ > 0)
            {
                // delay alternates, so this block runs on every second call: with delay 0 the test
                // fails and delay becomes 1, and on the next call it passes and delay is reset to
                // 0. The same corrected position is stored as both measured velocity and measured
                // angle.
                delay = 0;
                //Throttle 1
                motorVelocityTemp = Throttle1Lever.CorrectedPos(Throttle1Lever.RawLeverPosition);
                Throttle1Lever.MeasuredMotorVelocity = motorVelocityTemp;
                Throttle1Lever.MeasuredLeverAngle = motorVelocityTemp;
                //Throttle 2
                motorVelocityTemp = Throttle2Lever.CorrectedPos(Throttle2Lever.RawLeverPosition);
                Throttle2Lever.MeasuredMotorVelocity = motorVelocityTemp;
                Throttle2Lever.MeasuredLeverAngle = motorVelocityTemp;
                //StabTrimWheels
                StabTrimWheels.MeasuredMotorVelocity = StabTrimWheels.RawLeverPosition;
            }

            // Reverser and flaps samples are averaged without the 4095 mirroring applied to the
            // levers above.
            Reverser1LeverResistorValues.AddSample(analogValues[(int)AnalogValueEnum.ReverserLever1Value]);
            analogValues[(int)AnalogValueEnum.ReverserLever1Value] = (int)Reverser1LeverResistorValues.Average;
            Reverser1Lever.RawLeverPosition = analogValues[(int)AnalogValueEnum.ReverserLever1Value];

            Reverser2LeverResistorValues.AddSample(analogValues[(int)AnalogValueEnum.ReverserLever2Value]);
            analogValues[(int)AnalogValueEnum.ReverserLever2Value] = (int)Reverser2LeverResistorValues.Average;
            Reverser2Lever.RawLeverPosition = analogValues[(int)AnalogValueEnum.ReverserLever2Value];

            FlapsLeverResistorValues.AddSample(analogValues[(int)AnalogValueEnum.FlapsLeverValue]);
            analogValues[(int)AnalogValueEnum.FlapsLeverValue] = (int)FlapsLeverResistorValues.Average;

            // --- All analog values read and filtered now, choose action
            lock (Globals._processValuesReadWriteSyncLock)
            {
                // Both flags are copied once under the process lock, so every channel in this pass
                // sees the same pair.
                simConnected = Globals._simConnected;
                seldenoCalibrated = Globals._seldenoCalibrated;
            }
            int i=0;
            foreach (int value in analogValues)
            {
                // A slot is handled only when its filtered value differs from analogRawValuesOld
                // or a sync is in progress. The old value is stored after handling, so a value is
                // not reported again until it changes.
                if ((value != analogRawValuesOld[i]) || (_syncIO == true))
                {
                    switch ((AnalogValueEnum)i)
                    {
                        case AnalogValueEnum.ThrottleLever1Value:
                            if (Math.Abs(throttle1ValueLast - value) >= 0)
                            {
                                throttle1ValueLast = value;
                                // The simulator receives lever positions only when the unit is
                                // both calibrated and connected, while the UI event below fires
                                // either way. The corrected position is scaled by 4, so a
                                // corrected 4095 is sent as 16380, which still fits a short.
                                if (seldenoCalibrated & simConnected)
                                {
                                    processThrottle1Value((short)(Throttle1Lever.CorrectedPos(value) * 4));
                                }
                                // One TQAnalogEventArgs instance is reused for every channel in
                                // this pass; each case overwrites ValueNumber and AnalogValue
                                // before raising it.
                                e.ValueNumber = (AnalogValueEnum)i;
                                e.AnalogValue = value;
                                OnAnalogValueChanged(e);
                                // The update timer is re-armed with a 500 ms interval on every
                                // reported change of this lever.
                                Throttle1UpdateTimer.Interval = 500;
                                Throttle1UpdateTimer.Enabled = true;
                            }
                            break;
                        case AnalogValueEnum.ThrottleLever2Value:
                            if (Math.Abs(throttle2ValueLast - value) >= 0)
                            {
                                throttle2ValueLast = value;
                                if (seldenoCalibrated & simConnected)
                                {
                                    processThrottle2Value((short)(Throttle2Lever.CorrectedPos(value) * 4));
                                }
                                e.ValueNumber = (AnalogValueEnum)i;
                                e.AnalogValue = value;
                                OnAnalogValueChanged(e);
                                Throttle2UpdateTimer.Interval = 500;
                                Throttle2UpdateTimer.Enabled = true;
                            }
                            break;
                        case AnalogValueEnum.SpoilerLeverValue:
                            spoilerValueLast = value; // Needed for syncIO when sim is loaded after PFC and not reset after first event.
                            if (seldenoCalibrated & simConnected)
                            {
                                ThrottleQ_RaiseSpoiler(SpoilerLever.CorrectedPos(value) * 4);
                            }
                            e.ValueNumber = (AnalogValueEnum)i;
                            e.AnalogValue = value;
                            OnAnalogValueChanged(e);
                            break;
                        case AnalogValueEnum.StabtrimWheelValue: // SpecialValue for sound event. SpecialValue used to display the corrected StabTrim Value for Debug
                            // currentTrimValue follows every change, even changes below the
                            // threshold, because the trim sound logic after the loop compares it
                            // with its own reference.
                            currentTrimValue = value;
                            // Changes of 1 count or less are not reported. trimValueLast moves
                            // only when a change passes, so slow drift accumulates until it
                            // exceeds 1.
                            if (Math.Abs(trimValueLast - value) > 1)
                            {
                                if (!Globals.specialFFB_Active)
                                {
                                    // The indicator runs from 15 down to 0. If CorrectedPos
                                    // returns 0 it is 15, if it returns 4095 it is 0, and 2047
                                    // gives about 7.5. The input here is the value mirrored again
                                    // as 4095 - value.
                                    StabTrimIndicator = 15 - StabTrimWheels.CorrectedPos(4095 - value) / 4095F * 15;

                                    if (seldenoCalibrated & simConnected)
                                    {
                                        // Run only if autopilot is disengaged. Otherwise FSUIPC is sending 256 Events/sec when AP is disenaged
                                        bool autopilotEngagementStatus = false;
                                        lock (Globals._processValuesReadWriteSyncLock)
                                        {
                                            autopilotEngagementStatus = Globals.autopilotEngagementStatus;
                                        }
                                        if (!autopilotEngagementStatus)
                                        {
                                            // Stab trim goes to the simulator only while the
                                            // autopilot is disengaged, and that state is read
                                            // fresh under the process lock.
                                            ThrottleQ_RaiseStabTrim(StabTrimIndicator, StabTrimWheels.CorrectedPos(value));
                                        }
                                    }
                                    e.AnalogValue = value;
                                    e.SpecialValue1 = StabTrimWheels.CorrectedPos(value); // Needed for debug overlay
                                }
                                else
                                {
                                    // While specialFFB_Active is set, StabTrimIndicator is not
                                    // recomputed and the event carries zeros, but SpecialValue
                                    // below still uses the last indicator that was computed.
                                    e.AnalogValue = 0;
                                    e.SpecialValue1 = 0;
                                }
                                e.ValueNumber = (AnalogValueEnum)i;
                                // SpecialValue maps the indicator back onto 0 to 1500: an
                                // indicator of 15 gives 0 and an indicator of 0 gives 1500.
                                e.SpecialValue = (int)((15 - StabTrimIndicator) * 100);
                                OnAnalogValueChanged(e);
                                trimValueLast = value;
                            }
                            break;
                        case AnalogValueEnum.ReverserLever1Value:
                            // Reverser positions are sent on every filtered change, with no
                            // threshold.
                            if (seldenoCalibrated & simConnected)
                            {
                                ThrottleQ_RaiseReverser1((short)Reverser1Lever.CorrectedPos(value));
                            }
                            e.ValueNumber = (AnalogValueEnum)i;
                            e.AnalogValue = value;
                            OnAnalogValueChanged(e);
                            break;
                        case AnalogValueEnum.ReverserLever2Value:
                            if (seldenoCalibrated & simConnected)
                            {
                                ThrottleQ_RaiseReverser2((short)Reverser2Lever.CorrectedPos(value));
                            }
                            e.ValueNumber = (AnalogValueEnum)i;
                            e.AnalogValue = value;
                            OnAnalogValueChanged(e);
                            break;
                        case AnalogValueEnum.FlapsLeverValue:
                            // Flaps go to the simulator only for moves of more than 1 count since
                            // flapsValueLast, or during a sync. The UI event below fires on every
                            // change regardless.
                            if (Math.Abs(flapsValueLast - value) > 1 || _syncIO)
                            {
                                flapsValueLast = value;
                                if (seldenoCalibrated & simConnected)
                                {
                                    ThrottleQ_RaiseFlaps((ushort)FlapsLever.CorrectedPos(value));
                                }
                            }
                            e.ValueNumber = (AnalogValueEnum)i;
                            e.AnalogValue = value;
                            OnAnalogValueChanged(e);
                            break;
                        default:
                            // There are other analogValues but not from Pokeys TQ. Return ok;
                            break;
                    }
                    analogRawValuesOld[i] = value;
                }
                i++;
            }

            // A move of more than 5 counts since trimValueLastRoundforTrimmingDetection counts as
            // spinning and starts the looping sound if it is idle. Otherwise the sound stops once
            // the stopwatch shows more than 1 s; the stopwatch is restarted only when the sound
            // starts. Example: a start at 0 ms followed by small moves stops the sound in the
            // first quiet cycle after 1000 ms.
            if (Globals.trimSoundShouldPlay)
            {
                if (Math.Abs(trimValueLastRoundforTrimmingDetection - currentTrimValue) > 5) // we don't need to check for tolerances. just for changing direction detection. Stab trim wheel is not yet in final position (sideeffect wow pin i.e. hard landing) 
                {
                    trimValueLastRoundforTrimmingDetection = currentTrimValue;

                    // Play sound event if not yet playing
                    if (!soundIsPlaying)
                    {
                        TrimWheelSpinStopwatch.Restart();
                        trimSound.PlayLooping();
                        soundIsPlaying = true;
                    }
                }
                else
                {
                    // Stop playing after 1s
                    if (TrimWheelSpinStopwatch.ElapsedMilliseconds > 1000)
                    {
                        trimSound.Stop();
                        soundIsPlaying = false;
                    }
                }
            }

            return true;
        }

        
        /*--------------------------------------------------------------------------*/
        /* Get Throttleunit digital inputs                                            */
        /*--------------------------------------------------------------------------*/
        bool throttleGetDigitalInputs()
        {
            // BlockGetInput2 fills its own 32-slot buffer, and only its first four entries are
            // copied into slots 32 to 35 of digitalValues_all; slots 36 to 63 stay false.
            bool[] digitalValues_1 = new bool[32]; // 33..64; only 33-36 are used
            bool[] digitalValues_all = new bool[64];
            TQDigitalEventArgs e = new TQDigitalEventArgs();
            bool simConnected = false, autopilotEngagementStatus = false, seldenoCalibrated = false;

            // ByteWritten and ReadyWritten serve only as ref arguments for the FSUIPC calls near
            // the end.
            int i = 0, ByteWritten = 0, ReadyWritten = 0;

            int trimAddress;
            byte trimWriteValue;            

            lock (Globals._pokeysReadWriteSyncLock)
            {
                if (PokeysSELDENODevice.Connected())
                {
                    bool result1 = PokeysSELDENODevice.BlockGetInput1(ref digitalValues_all); // First 32 input values from Pokeys device
                    bool result = PokeysSELDENODevice.BlockGetInput2(ref digitalValues_1); // Second input values from Pokeys device 
                    // The copy happens before the result check, so a failed read can still leave
                    // stale or zero data. The method then returns false and that data is never
                    // processed.
                    Array.Copy(digitalValues_1, 0, digitalValues_all, 32, 4);
                    if (!result || !result1)
                    {
                        File_io.WriteToLogFile("Read from TQ BlockGetInput1 failed");
                        return false;
                    }
                }
                else return false; // In case of Pokeys shutdown but still getting analog inputs.
            }
            //----------
            digitalValues_all[10] = false;
            // Slots 10 and 11 are forced false after every read, so they stop differing from their
            // stored state after the first pass. Pins 10 and 11 are the ones SetupDigitalPins
            // drives with SetOutput.
            digitalValues_all[11] = false;

            i = 0;
            // The three flags are copied once per pass. The autopilotEngagementStatus copy is also
            // used by the block-autopilot check after the loop.
            lock (Globals._processValuesReadWriteSyncLock)
            {
                simConnected = Globals._simConnected;
                autopilotEngagementStatus = Globals.autopilotEngagementStatus;
                seldenoCalibrated = Globals._seldenoCalibrated;
            }
            foreach (bool value in digitalValues_all)
            {
                // The new state is stored before the switch, so every slot, handled or not,
                // reports a change only once.
                if ((value != digitalRawValuesOld[i]) || _syncIO )
                {
                    digitalRawValuesOld[i] = value;
                    switch (i)
                    {
                        case 0:
                            if (seldenoCalibrated & simConnected)
                            {
                                lock (Globals._processValuesReadWriteSyncLock){
                                    // Parking brake full-on is 0x3FFF for simulator types up to
                                    // StepDown in FsTypeEnum order and 0x7FFF for later types.
                                    // Released is 0 for both.
                                    if ((short)Globals._fsType <= (short)FsTypeEnum.StepDown)
                                    { 
                                        ThrottleQ_RaiseParkingBrake((short)(value ? 0x3FFF : 0x0000));  // FSX max = 127, Pokeys: 16383
                                    } 
                                    else
                                    { 
                                        ThrottleQ_RaiseParkingBrake((short)(value ? 0x7FFF : 0x0000));
                                    }
                                }                     
                            }
                            e.ValueNumber = (DigitalValueEnum)i;
                            e.DigitalValue = value;
                            OnDigitalValueChanged(e);
                            break;
                        case 1:
                            if (seldenoCalibrated & simConnected)
                            {
                                ThrottleQ_RaiseToGa(value);
                            }
                            e.ValueNumber = (DigitalValueEnum)i;
                            e.DigitalValue = value;
                            OnDigitalValueChanged(e);
                            break;
                        case 2:
                            if (seldenoCalibrated & simConnected)
                            {
                                ThrottleQ_RaiseToGa(value);
                            }
                            e.ValueNumber = (DigitalValueEnum)i;
                            e.DigitalValue = value;
                            OnDigitalValueChanged(e);
                            break;
                        case 3:
                            if (seldenoCalibrated & simConnected)
                            {
                                ThrottleQ_RaiseAutoThrottleDisconnect(value);
                            }
                            e.ValueNumber = (DigitalValueEnum)i;
                            e.DigitalValue = value;
                            OnDigitalValueChanged(e);
                            break;
                        case 4:
                            if (seldenoCalibrated & simConnected)
                            {
                                ThrottleQ_RaiseAutoThrottleDisconnect(value);
                            }
                            e.ValueNumber = (DigitalValueEnum)i;
                            e.DigitalValue = value;
                            OnDigitalValueChanged(e);
                            break;
                        case 5:
                            if (seldenoCalibrated & simConnected)
                            {
                                // For this one specialSerial value the two fuel cutoff inputs are
                                // swapped, both in the call to the simulator and in the
                                // ValueNumber shown on the UI. Cases 5 and 6 must change together
                                // to keep the swap consistent.
                                if (Globals.specialSerial == 23731)
                                { 
                                    ThrottleQ_RaiseFuelCutOff2(value);
                                }
                                else 
                                { 
                                    ThrottleQ_RaiseFuelCutOff1(value);
                                }
                            }
                            if (Globals.specialSerial == 23731)
                            {
                                e.ValueNumber = DigitalValueEnum.FuelCutOffLever2; // To show on UI
                            }
                            else
                            { 
                                e.ValueNumber = (DigitalValueEnum)i;
                            }
                            e.DigitalValue = value;
                            OnDigitalValueChanged(e);
                            break;
                        case 6:
                            if (seldenoCalibrated & simConnected)
                            {
                                if (Globals.specialSerial == 23731)
                                {
                                    ThrottleQ_RaiseFuelCutOff1(value);
                                    e.ValueNumber = DigitalValueEnum.FuelCutOffLever1;
                                }
                                else
                                {
                                    ThrottleQ_RaiseFuelCutOff2(value);
                                    e.ValueNumber = (DigitalValueEnum)i;
                                }
                            }
                            if (Globals.specialSerial == 23731)
                            {
                                e.ValueNumber = DigitalValueEnum.FuelCutOffLever1;
                            }
                            else
                            {
                                e.ValueNumber = (DigitalValueEnum)i;
                            }
                            e.DigitalValue = value;
                            OnDigitalValueChanged(e);
                            break;
                        case 7:
                            if (seldenoCalibrated & simConnected)
                            {
                                ThrottleQ_RaiseStabTrimElecNormal(value);
                            }
                            e.ValueNumber = (DigitalValueEnum)i;
                            e.DigitalValue = value;
                            OnDigitalValueChanged(e);
                            break;
                        case 8:
                            if (seldenoCalibrated & simConnected)
                            {
                                ThrottleQ_RaiseHornCutout(value);
                            }
                            e.ValueNumber = (DigitalValueEnum)i;
                            e.DigitalValue = value;
                            OnDigitalValueChanged(e);
                            break;
                        case 9:
                            lock (Globals._processValuesReadWriteSyncLock)
                            {
                                // blockAutopilot is the inverse of the switch and is kept in a
                                // field written under the process lock, because the check after
                                // the loop reads it on every pass, not only when this input
                                // changes.
                                blockAutopilot = !value;
                            }
                            if (seldenoCalibrated & simConnected)
                            {
                                // The disconnect call gets the block flag together with this
                                // pass's autopilot copy, and the stab trim call gets the raw
                                // switch value.
                                ThrottleQ_RaiseAutopilotDisconnect(blockAutopilot, autopilotEngagementStatus);
                                ThrottleQ_RaiseStabTrimAutopilotNormal(value);
                            }
                            e.ValueNumber = (DigitalValueEnum)i;
                            e.DigitalValue = value;
                            OnDigitalValueChanged(e);
                            break;
                        case 34:
                            // Slots 34 and 35 are acted on only for the Pro variant; otherwise
                            // their changes are stored and ignored.
                            if (!Globals.serialIsProVariant)
                            {
                                break;
                            }
                            if (seldenoCalibrated & simConnected)
                            {
                                // During a sync the reverser switch state is not sent to the
                                // simulator, but the UI event still fires.
                                if (!_syncIO) {
                                    ThrottleQ_RaiseLeftReverserSwitch(value);
                                }
                            }
                            e.ValueNumber = (DigitalValueEnum)i;
                            e.DigitalValue = value;
                            OnDigitalValueChanged(e);
                            break;
                        case 35:
                            if (Globals.serialIsProVariant)
                            { 
                                if (seldenoCalibrated & simConnected)
                                {
                                    if (!_syncIO) { 
                                        ThrottleQ_RaiseRightReverserSwitch(value);
                                    }
                                }
                                e.ValueNumber = (DigitalValueEnum)i;
                                e.DigitalValue = value;
                                OnDigitalValueChanged(e);
                            }
                            break;
                        default:
                            break;
                    }
                }
                i++;
            }

            // Trim Up/Down
            byte trimNewValue = 0; // sentry
            lock (Globals._processValuesReadWriteSyncLock)
            {
                trimAddress = Globals.trimOffset;
                if (Globals.yokeTrimUpSwitch || Globals.yokeTrimDownSwitch)
                {
                    trimNewValue = Globals.yokeTrimUpSwitch ? Globals.trimUpValue : Globals.trimDownValue;
                }
                else
                {
                    trimNewValue = 0;
                }
            }
            // The value is written only on a change and only while the simulator is connected.
            // trimSendValueOld is not updated otherwise, so a change made while disconnected is
            // written once the connection returns. Example: holding trim up writes trimUpValue
            // once, and releasing writes 0 once.
            if (simConnected && (trimNewValue != trimSendValueOld))
            {
                trimSendValueOld = trimNewValue;
                lock (Globals._fsuipcReadWriteSyncLock)
                {
                    // FSUIPC_Process runs only after a successful FSUIPC_Write. Both stay inside
                    // the FSUIPC lock, so the write and its processing happen as one step relative
                    // to other users of that lock.
                    if (Globals.Fsuipc.FSUIPC_Write(trimAddress, trimNewValue, ref ByteWritten, ref ReadyWritten) == true)
                    {
                        Globals.Fsuipc.FSUIPC_Process(ref ReadyWritten);
                    }
                }
            }

            // Unlike the per-change call in case 9, this runs on every pass, so an autopilot
            // engaged while the switch blocks it is disconnected again on the next poll.
            if (blockAutopilot & autopilotEngagementStatus)
            {
                if (simConnected)
                {
                    ThrottleQ_RaiseAutopilotDisconnect(blockAutopilot, autopilotEngagementStatus);
                }
            }
            return true;
        }

        /// <summary>
        /// BackgroundWorker DoWork handler that loops until cancellation, running one state step
        /// per loop followed by a 40 ms sleep.
        /// </summary>
        private void PollSELDENOValues(object sender, DoWorkEventArgs e)
        {
            uint CounterPingFailed = 0;
            TQInterfaceEnumState state = TQInterfaceEnumState.tqInterfaceInit;

            File_io.WriteToLogFile("Starting PRIRATOR TQ interface");

            // The UDP listener is started once, before the loop, with doReceiveNG_UDP_Datagrams
            // set first.
            doReceiveNG_UDP_Datagrams = true;
            TQ_NG_UDP_Listener();

            do
            {
                switch (state)
                {
                    case TQInterfaceEnumState.tqInterfaceCheckForUpdate:
                        // A non-zero result from SearchForPokeysAndUpdate is followed by a 2 s
                        // pause and re-initialisation; a zero result repeats the check on the next
                        // loop.
                        if (SearchForPokeysAndUpdate() != 0)
                        {
                            System.Threading.Thread.Sleep(2000);    // Give Firmware time to reset
                            state = TQInterfaceEnumState.tqInterfaceInit;
                        }
                        break;
                    case TQInterfaceEnumState.tqInterfaceInit:
                        // Init also proceeds when Open fails but the NG UDP interface is active,
                        // so the UDP path works without a local device. A failed Open without UDP
                        // simply retries on every loop.
                        if (Open() || Globals.tqNG_UDP_InterfaceActive)
                        {
                            System.Threading.Thread.Sleep(1000);
                            state = TQInterfaceEnumState.tqInterfaceRun;

                            // SyncIO for board with PID blue board
                            SyncIO();

                            // Wait 1s for simConnected
                            if (Globals._simConnected) // already connected
                            {
                                // When the simulator is already connected, the SyncIO state sends
                                // a second full sync one second after the first.
                                state = TQInterfaceEnumState.tqInterfaceSyncIO;
                            }
                        }
                        break;

                    case TQInterfaceEnumState.tqInterfaceSyncIO:
                        System.Threading.Thread.Sleep(1000);
                        SyncIO();
                        state = TQInterfaceEnumState.tqInterfaceRun;
                        break;

                    case TQInterfaceEnumState.tqInterfaceRun:

                        // check if the UDP Interface is at least sending data
                        if (Globals.tqNG_UDP_InterfaceActive)
                        {
                            // In UDP mode the local device is not polled at all.
                            // tqNG_TxUDP_InterfaceActiveCounter drops by one each cycle, and the
                            // interface stops once the counter is already 0 at the start of a
                            // cycle.
                            UDP_TQNGInterfaceSendTimer.Enabled = true;
                            if (tqNG_TxUDP_InterfaceActiveCounter > 0)
                                tqNG_TxUDP_InterfaceActiveCounter--;
                            else
                            {
                                state = TQInterfaceEnumState.tqInterfaceStop;
                            }
                        }
                        else // AMST TQ not active, so my own interface can still send updetes
                        {
                            // Send UDP Values to the AMST virtual device if configured and active
                            if (Globals.cyrirexUDP_InterfaceActive)
                            {
                                // ethernet AMST interface to 1026:TQ
                                UDP_AMSTInterfaceSendTimer.Enabled = true;
                            }
                            else
                            {
                                UDP_AMSTInterfaceSendTimer.Enabled = false;
                            }

                            //--------------------------------------------------------------
                            bool pingFailed = !ThrottlePing(ref CounterPingFailed);
                            // _seldenoInitialised is set before the ping result is checked; if the
                            // ping failed, the Stop state clears it on the next loop.
                            Globals._seldenoInitialised = true;
                            if (pingFailed) // not critical. Softcontroller connected instead
                            {
                                File_io.WriteToLogFile("Reason for cancel:  throttlePing= " + pingFailed.ToString() + " Counter= " + CounterPingFailed.ToString());
                                state = TQInterfaceEnumState.tqInterfaceStop;
                            }
                            else // Connected OK
                            {
                                // Changes of pause state are tracked, and leaving pause triggers a
                                // full sync so the simulator receives the current lever positions.
                                if (Globals.simIsPaused != simIsPausedOld) // catch manual pause and sync afterwards so default position is not used
                                {
                                    simIsPausedOld = Globals.simIsPaused;
                                    if (Globals.simIsPaused == false)
                                    { 
                                        SyncIO();
                                    }
                                }
                                // Counting up from 0, syncIO_Counter passes 150 on its 152nd
                                // increment, so with the 40 ms sleep a resync comes no more often
                                // than about every 6 s (152 x 40 ms). No normal poll runs on that
                                // cycle, and for the excluded avionics type nothing is read at
                                // all.
                                if (syncIO_Counter++ > 150) // Resync periodically, in case of backend crash/in-game-reset
                                {
                                    syncIO_Counter = 0;
                                    if (Globals.AvionicsType != Globals.AvionicsTypeEnum.ProSim737) { 
                                        SyncIO();
                                    }
                                }
                                else
                                {
                                    throttleGetAnalogInputs();
                                    throttleGetDigitalInputs();
                                }
                            }
                        }
                        break;
                    case TQInterfaceEnumState.tqInterfaceStop:
                        // Stop tears everything down and returns to Init, so a lost device or a
                        // silent UDP link leads to repeated reconnect attempts instead of ending
                        // the worker.
                        Globals._seldenoInitialised = false; // call shutdown procedure.
                        UDP_AMSTInterfaceSendTimer.Enabled = false;
                        UDP_TQNGInterfaceSendTimer.Enabled = false;
                        Globals.tqNG_UDP_InterfaceActive = false;
                        Close();
                        state = TQInterfaceEnumState.tqInterfaceInit;
                        break;
                    default:
                        break;
                }

                // Worker closing...
                if (SELDENOValueReaderWriter.CancellationPending == true)
                {
                    // Setting e.Cancel ends the do-while after this cycle's 40 ms sleep.
                    e.Cancel = true;
                    SELDENO_ReadValues._SELDENOPokeysIsConnected = false;
                    File_io.WriteToLogFile("CancellationPending: " + SELDENOValueReaderWriter.CancellationPending);
                }

                System.Threading.Thread.Sleep(40); // less than 11ms leads to CPU-100%
            } while (e.Cancel == false);

            File_io.WriteToLogFile("PRIRATOR poll thread terminated");
        }
    }
}
