/*
 * Runs a motorised calibration of four lever channels as a BackgroundWorker DoWork handler, then
 * publishes the result through Globals and a CalibrationReady event. A state machine goes through
 * Init and a modal manual step once. For each channel it then runs Off, CheckRange (with a
 * CheckMinSpeed substate and a CheckRange substate) and Stop, which moves motorToCalibrate from 2
 * up to 6. For the two throttle levers it parks the lever near 2048, raises the drive until the
 * lever moves, measures movement rates, then drives to each end stop and records where the lever
 * stalls; the stab trim only gets a minimum-speed search and the spoiler is only braked. Every 40
 * ms tick also polls cancellation and a 120 second per-channel timeout. Afterwards the two
 * throttle minimum speeds are made equal, the config is written and the motors are released.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Timers;
using System.Threading;
using PoKeysDevice_DLL;
using System.Windows.Forms;

namespace JalsaTor
{
    /// <summary>
    /// Class for reading TQ Values
    /// </summary>
    partial class SELDENO_ReadValues
    {
        /// <summary>
        /// Adaptive calibration for each lever with load and conitions from user.
        /// </summary>
        public void CalibrateLevers(object sender, DoWorkEventArgs e)
        {
            // CalibrationState is the outer state. CalibrationSubstate only matters inside
            // CheckRange and reuses the same enum: CheckMinSpeed means the speed search, and
            // CheckRange means the end-stop sweep.
            CalibrationStates CalibrationState = CalibrationStates.Init;
            CalibrationStates CalibrationSubstate = CalibrationStates.CheckMinSpeed;
            // One args object is reused for every CalibrationReady event this method raises, both
            // in Off and after the loop.
            TQDigitalEventArgs TQEventsArgs = new TQDigitalEventArgs();

            // The case labels below use 2 for the stab trim wheels, 3 for the spoiler lever, 4 for
            // throttle lever 2 and 5 for throttle lever 1, so channels are handled in that order;
            // Stop raises the value by one each time.
            int motorToCalibrate = 2;
            // Drive value under test in the minimum-speed search. It restarts at 1 for the
            // throttle levers and at 10 for the stab trim, and Off sets it back to 0.
            uint controlGeneratedSpeed = 000; // Some armound 50% is where
            // slowest telemetry velocity is recorded...
            int oldPosn = 0;
            // Baseline reading that movement is measured against during the speed search and the
            // velocity measurements.
            int oldPosnCheck = 0;
            // Last reading that counted as movement during the end-stop sweep; it is compared with
            // the live reading after each wait window.
            int lookToCalibrateIdx = 0;
            // Counts consecutive sweep checks without movement; a stall is declared once it passes
            // 5.
            int goneForwardIdx = 0;
            // Serves as the default minimum speed written in Init. For lever 1 it is also the
            // stepped drive value of the downward sweep, set to 6 after the max is found and
            // raised to 35. Off does not reset it.
            uint dcMotorCalibratedSpeed = 10; // Abs min calibrated speed for channel 5 and 6
            // Set through the ref argument of Govenor when the lever reaches 2048; the spoiler
            // case sets it directly.
            bool targetPositionReached = false;
            DC_motorController.MotorDirection commandedDirection = DC_motorController.MotorDirection.Stop;
            bool readyToCheckMinSpeed = false;
            bool readyToCheckMinVelocity = false;
            bool readyToCheckMaxVelocity = false;

            // Blocks further speed steps on lever 1 once the step ladder has passed 34; only Off
            // clears it.
            bool velocityStepsDone = false;

            // Direction of the end-stop sweep. A sweep in Backward ends by recording the max, and
            // a sweep in Foreward ends by recording the min.
            DC_motorController.MotorDirection stopState = DC_motorController.MotorDirection.Stop;

            // Remembers the last direction the stab trim was driven toward 2048, so its speed
            // search keeps pushing that way.
            DC_motorController.MotorDirection direction = DC_motorController.MotorDirection.Foreward;
            // Counts the end stops recorded for the current lever. The first (max) leaves it at 1,
            // the second (min) makes it exceed 1 and moves to Stop. Off sets it back to 0.
            int timeout = 0;

            // create timer for calibration, will not work without this timer
            Stopwatch timer = new Stopwatch();
            // Times the stepped speeds of lever 1's downward sweep. It is restarted once when the
            // max is recorded and then runs without restarting.
            Stopwatch brushTimer = new Stopwatch();
            // Only started in Off, so it reads 0 during Init and the manual dialog, and the 120 s
            // timeout covers each channel from its own Off.
            Stopwatch calibrationTimer = new Stopwatch();

            File_io.WriteToLogFile("Starting calibration thread");

            // When no calibration is needed the loop is skipped, but everything after it still
            // runs: the speed equalising, the config write, the event and the motor release.
            if (Globals.throttleMustBeCalibrated)
            {
                // Stop raises motorToCalibrate after channel 5, so the loop ends at 6. A
                // cancellation or a timeout can also end it early.
                while (motorToCalibrate < 6)
                {
                    // Until the device reports itself initialised the state machine does not
                    // advance, but cancellation, the sleep and the timeout check still run each
                    // tick.
                    if (Globals._seldenoInitialised)
                    {
                        switch (CalibrationState)
                        {

                            // Init runs once per call; it seeds the limits and defaults, holds for
                            // three seconds and hands over to the manual step.
                            case CalibrationStates.Init:

                                // moved from init of declaration of variable to a dynamic location
                                Globals.positionMinValue[5] = 0x000;
                                Globals.positionMaxValue[5] = 0xFFF;
                                Globals.positionMinValue[4] = 0x000;
                                Globals.positionMaxValue[4] = 0xFFF;
                                Globals.positionMinValue[3] = 0x000;
                                Globals.positionMaxValue[3] = 0xFFF;
                                // 0x190 and 0xE70 equal 400 and 3696, the same bounds the stab
                                // trim branch uses to decide between driving and braking.
                                Globals.positionMinValue[2] = 0x190;
                                Globals.positionMaxValue[2] = 0xE70;
                                Globals.positionMinValue[1] = 0x000;
                                Globals.positionMaxValue[1] = 0xFFF;
                                Globals.positionMinValue[0] = 0x000;
                                Globals.positionMaxValue[0] = 0xFFF;
                                Globals.positionMinValue[6] = 0x000;
                                Globals.positionMaxValue[6] = 0xFFF;

                                // Defaults stay in place for any channel whose speed search does
                                // not finish; the searches below first zero these entries and then
                                // overwrite them.
                                Globals.minMotorSpeeds[priratorMotorChannelEnum.ThrottleLever1] = dcMotorCalibratedSpeed;
                                Globals.minMotorSpeeds[priratorMotorChannelEnum.ThrottleLever2] = dcMotorCalibratedSpeed;
                                Globals.minMotorSpeeds[priratorMotorChannelEnum.StabTrimWheels] = 50;

                                // set reverse thrust levers to idle ..
                                PokeysSELDENODevice.SetOutput(32, true);
                                // The reverser flags are kept in step with outputs 32 and 33 each
                                // time those outputs are written.
                                reverserStage1Released = true;
                                PokeysSELDENODevice.SetOutput(33, true);
                                reverserStage2Released = true;

                                // assure calibration not ok yet..
                                Globals._seldenoCalibrated = false;
                                // Resetting to OK here means only errors from this run decide,
                                // after the loop, whether calibration is needed again.
                                Globals.calibrationErrorCode = Globals.CalibartionErrorCodesEnum.OK;

                                // The sleep blocks this worker for three seconds before the manual
                                // step.
                                Thread.Sleep(3000); // kicstart calibration..=> Observe change of direction due to new Resistor value written .......
                                CalibrationState = CalibrationStates.ManualCalibration;
                                // The spoiler dead band of 50 lasts for the whole run; after the
                                // loop it is set to Globals.trimSpeedValue.
                                SpoilerLever.SetDeadBand(50);

                                File_io.WriteToLogFile("Starting calibration...");


                                direction = DC_motorController.MotorDirection.Foreward;

                                // Called with true here and with false after the loop, so every
                                // exit path reverses it.
                                ThrottleQ_RaiseReleaseFlightDetend(true);
                            break;
                            // Off prepares the next channel. It clears all flags, counters and
                            // timers the per-channel code relies on, then enters CheckRange at the
                            // speed search.
                            case CalibrationStates.Off:
                                 TQEventsArgs.ValueNumber = DigitalValueEnum.CalibrationReady;
                                 TQEventsArgs.DigitalValue = Globals._seldenoCalibrated;
                                 // _seldenoCalibrated was set false in Init, so listeners receive
                                 // false at the start of each channel.
                                 OnDigitalValueChanged(TQEventsArgs);

                                CalibrationState = CalibrationStates.CheckRange;
                                CalibrationSubstate = CalibrationStates.CheckMinSpeed;
                                targetPositionReached = false;
                                readyToCheckMinSpeed = false;
                                readyToCheckMinVelocity = false;
                                readyToCheckMaxVelocity = false;
                                velocityStepsDone = false;
                                oldPosn = 0;
                                timeout = 0;
                                // Restarting here gives each channel its own 120 s budget.
                                calibrationTimer.Reset();
                                calibrationTimer.Start();
                                // Reset leaves the timer stopped at 0. The per-channel branches
                                // restart it once the lever reaches its target, before any
                                // elapsed-time test can pass.
                                timer.Reset();

                                goneForwardIdx = 0;
                                lookToCalibrateIdx = 0;

                                oldPosnCheck = 0;
                                controlGeneratedSpeed = 0;

                                // set reverse thrust levers to idle ..
                                PokeysSELDENODevice.SetOutput(32, true);
                                reverserStage1Released = true;
                                PokeysSELDENODevice.SetOutput(33, true);
                                reverserStage2Released = true;

                                // Left stopped until lever 1 records its max, which keeps the
                                // speed step ladder idle during the upward sweep.
                                brushTimer.Reset();

                                break;

                            case CalibrationStates.ManualCalibration:

                                // ShowDialog blocks this worker thread until the user closes the
                                // form; the form receives this instance.
                                using (ManualCalibrationForm calibrationForm = new ManualCalibrationForm("Please calibrate levers", 
                                    "Calibration for rev and flaps", this))
                                {
                                    calibrationForm.ShowDialog();

                                    CalibrationState = CalibrationStates.Off;
                                }

                                CalibrationState = CalibrationStates.Off;

                                break;

                            // A channel always passes through CheckMinSpeed first; every branch
                            // there ends by moving to the CheckRange substate.
                            case CalibrationStates.CheckRange:
                                switch (CalibrationSubstate)
                                {
                                    case CalibrationStates.CheckMinSpeed:
                                        switch (motorToCalibrate)
                                        {
                                            case 5:
                                                lock (Globals._processValuesReadWriteSyncLock)
                                                {
                                                    // The lock keeps this read consistent with the code
                                                    // that updates the resistor readings under the same
                                                    // lock.
                                                    oldPosn = Globals.throttleLever1ResistorPosition;
                                                }
                                                if (!targetPositionReached)
                                                {
                                                    int distanceToCenter = 0;

                                                    // The gap from 2048 picks the governor profile. For
                                                    // example, a reading of 900 gives a gap of 1148,
                                                    // which is 800 or more but under 1200, so SetMedium
                                                    // is used.
                                                    distanceToCenter = Math.Abs(2048 - oldPosn); // the most common position
                                                    //see if we can make a determination as to how fast the thrust levers can be moved..
                                                    if (distanceToCenter < 800)
                                                    {
                                                        Throttle1Lever.SetConservative();
                                                    }
                                                    else if (distanceToCenter < 1200)
                                                    {
                                                        Throttle1Lever.SetMedium();
                                                    }
                                                    else
                                                    {
                                                        Throttle1Lever.SetFull();
                                                    }
                                                    // Govenor returns a signed demand toward 2048. Its
                                                    // sign picks the direction: a positive value drives
                                                    // Backward, while zero or a negative value drives
                                                    // Foreward, each at the absolute value.
                                                    float speedDemand = (float)Throttle1Lever.Govenor(2048, oldPosn, ref targetPositionReached, ref commandedDirection, false);

                                                    if (speedDemand > 0)
                                                    {
                                                        Throttle1Lever.SetSpeed((uint)Math.Abs(speedDemand), DC_motorController.MotorDirection.Backward);
                                                    }
                                                    else
                                                    {
                                                        Throttle1Lever.SetSpeed((uint)Math.Abs(speedDemand), DC_motorController.MotorDirection.Foreward);
                                                    }
                                                    // On arrival the lever is braked and timer
                                                    // restarted. The break leaves this channel's case,
                                                    // so the speed search starts on a later tick.
                                                    if (targetPositionReached)
                                                    {
                                                        Throttle1Lever.Stop(DC_motorController.MotorStates.Brake);
                                                        timer.Restart();
                                                        break;
                                                    }
                                                }
                                                // Waits one second after braking so the lever
                                                // settles before its position is used as the search
                                                // baseline.
                                                if (targetPositionReached && !readyToCheckMinSpeed && !readyToCheckMaxVelocity && !readyToCheckMinVelocity && timer.ElapsedMilliseconds > 1000)
                                                {
                                                    oldPosnCheck = oldPosn;
                                                    controlGeneratedSpeed = 1;
                                                    // Stays 0 if the search never sees movement, for
                                                    // example when the channel times out.
                                                    Globals.minMotorSpeeds[priratorMotorChannelEnum.ThrottleLever1] = 0;
                                                    readyToCheckMinSpeed = true;
                                                    timer.Restart();
                                                }
                                                // The speed search raises the backward drive by one
                                                // every 1.5 s until the lever has moved more than 10
                                                // counts. For example, if it first moves at 8, the
                                                // value is found after about 8 × 1.5 = 12 s.
                                                if (readyToCheckMinSpeed)
                                                {
                                                    Throttle1Lever.SetSpeed(controlGeneratedSpeed, DC_motorController.MotorDirection.Backward);

                                                    if (timer.ElapsedMilliseconds < 1500)
                                                    {
                                                        break; // give some time to move??
                                                    }
                                                    else if (Math.Abs(oldPosnCheck - oldPosn) > 10) // the wait needs to be intelligent and check velocity..
                                                    {
                                                        Globals.minMotorSpeeds[priratorMotorChannelEnum.ThrottleLever1] = controlGeneratedSpeed;
                                                        Console.WriteLine("Throttle lever 1 min speed: " + Globals.minMotorSpeeds[priratorMotorChannelEnum.ThrottleLever1].ToString());
                                                        File_io.WriteToLogFile("Throttle lever 1 min speed: " + Globals.minMotorSpeeds[priratorMotorChannelEnum.ThrottleLever1].ToString());
                                                        readyToCheckMinSpeed = false;
                                                        readyToCheckMinVelocity = true;
                                                        oldPosnCheck = oldPosn;
                                                        timer.Restart();
                                                    }
                                                    else
                                                    {
                                                        // The search ends only when movement is seen or when
                                                        // the 120 s channel timeout fires.
                                                        controlGeneratedSpeed++;
                                                        timer.Restart();
                                                    }

                                                }
                                                // The lever runs at the found speed for just over
                                                // one second, and the distance moved is scaled by
                                                // 0.014652015 and logged as deg/sec. For example,
                                                // 100 counts gives about 1.465.
                                                if (readyToCheckMinVelocity && timer.ElapsedMilliseconds > 1000)
                                                {
                                                    Globals.minMotorVelocitys[priratorMotorChannelEnum.ThrottleLever1] = Math.Abs(oldPosnCheck - oldPosn) * 0.014652015f;
                                                    Console.WriteLine("Throttle lever 1 min velocity: " + Globals.minMotorVelocitys[priratorMotorChannelEnum.ThrottleLever1].ToString());
                                                    File_io.WriteToLogFile("Throttle lever 1 min velocity: " + Globals.minMotorVelocitys[priratorMotorChannelEnum.ThrottleLever1].ToString() + " deg/sec");
                                                    //target position at  a determined (60%) rate..
                                                    oldPosnCheck = oldPosn;
                                                    stopState = DC_motorController.MotorDirection.Backward;
                                                    // The drive is raised to 60 Backward and left
                                                    // running. That move carries on into the sweep,
                                                    // whose stopState is also Backward.
                                                    Throttle1Lever.SetSpeed(60, stopState);
                                                    timer.Restart();
                                                    //just use last value
                                                    readyToCheckMinSpeed = false;
                                                    readyToCheckMinVelocity = false;
                                                    readyToCheckMaxVelocity = true;
                                                }
                                                // Measured the same way as the minimum velocity,
                                                // over just over one second at drive 60, from the
                                                // baseline taken when 60 was set.
                                                if (readyToCheckMaxVelocity && timer.ElapsedMilliseconds > 1000)
                                                {
                                                    Globals.maxMotorVelocitys[priratorMotorChannelEnum.ThrottleLever1] = Math.Abs(oldPosnCheck - oldPosn) * 0.014652015f;
                                                    Console.WriteLine("Throttle lever 1 velocity at 60%: " + Globals.maxMotorVelocitys[priratorMotorChannelEnum.ThrottleLever1].ToString());
                                                    File_io.WriteToLogFile("Throttle lever 1 velocity at 60%: " + Globals.maxMotorVelocitys[priratorMotorChannelEnum.ThrottleLever1].ToString() + " deg/sec");

                                                    // Hands over to the end-stop sweep while the lever
                                                    // is still driving Backward, so the max is found
                                                    // first.
                                                    CalibrationSubstate = CalibrationStates.CheckRange;
                                                    targetPositionReached = false;
                                                    readyToCheckMinSpeed = false;
                                                    readyToCheckMinVelocity = false;
                                                    readyToCheckMaxVelocity = false;
                                                    timer.Restart();
                                                }
                                                break;
                                            // Lever 2 follows the same sequence as lever 1: park
                                            // at 2048, search the minimum speed, then measure at
                                            // that speed and at 60.
                                            case 4:
                                                lock (Globals._processValuesReadWriteSyncLock)
                                                {
                                                    oldPosn = Globals.throttleLever2ResistorPosition;
                                                }
                                                if (!targetPositionReached)
                                                {
                                                    int distanceToCenter = 0;

                                                    distanceToCenter = Math.Abs(2048 - oldPosn); // the most common position
                                                                                                 //see if we can make a determination as to how fast the thrust levers can be moved..
                                                    if (distanceToCenter < 800)
                                                    {
                                                        Throttle2Lever.SetConservative();
                                                    }
                                                    else if (distanceToCenter < 1200)
                                                    {
                                                        Throttle2Lever.SetMedium();
                                                    }
                                                    else
                                                    {
                                                        Throttle2Lever.SetFull();
                                                    }
                                                    float speedDemand = (float)Throttle2Lever.Govenor(2048, oldPosn, ref targetPositionReached, ref commandedDirection, false);

                                                    if (speedDemand > 0)
                                                    {
                                                        Throttle2Lever.SetSpeed((uint)Math.Abs(speedDemand), DC_motorController.MotorDirection.Backward);
                                                    }
                                                    else
                                                    {
                                                        Throttle2Lever.SetSpeed((uint)Math.Abs(speedDemand), DC_motorController.MotorDirection.Foreward);
                                                    }
                                                    if (targetPositionReached)
                                                    {
                                                        Throttle2Lever.Stop(DC_motorController.MotorStates.Brake);
                                                        timer.Restart();
                                                        break;
                                                    }
                                                }
                                                if (targetPositionReached && !readyToCheckMinSpeed && !readyToCheckMaxVelocity && !readyToCheckMinVelocity && timer.ElapsedMilliseconds > 1000)
                                                {
                                                    oldPosnCheck = oldPosn;
                                                    controlGeneratedSpeed = 1;
                                                    Globals.minMotorSpeeds[priratorMotorChannelEnum.ThrottleLever2] = 0;
                                                    readyToCheckMinSpeed = true;
                                                    timer.Restart();
                                                }
                                                if (readyToCheckMinSpeed)
                                                {
                                                    Throttle2Lever.SetSpeed(controlGeneratedSpeed, DC_motorController.MotorDirection.Backward);

                                                    if (timer.ElapsedMilliseconds < 1500)
                                                    {
                                                        break; // give some time to move??
                                                    }
                                                    else if (Math.Abs(oldPosnCheck - oldPosn) > 10) // the wait needs to be intelligent and check velocity..
                                                    {
                                                        Globals.minMotorSpeeds[priratorMotorChannelEnum.ThrottleLever2] = controlGeneratedSpeed;
                                                        Console.WriteLine("Throttle lever 2 min speed: " + Globals.minMotorSpeeds[priratorMotorChannelEnum.ThrottleLever2].ToString());
                                                        File_io.WriteToLogFile("Throttle lever 2 min speed: " + Globals.minMotorSpeeds[priratorMotorChannelEnum.ThrottleLever2].ToString());
                                                        readyToCheckMinSpeed = false;
                                                        readyToCheckMinVelocity = true;
                                                        readyToCheckMaxVelocity = false;
                                                        oldPosnCheck = oldPosn;
                                                        timer.Restart();
                                                    }
                                                    else
                                                    {
                                                        controlGeneratedSpeed++;
                                                        timer.Restart();
                                                    }

                                                }
                                                if (readyToCheckMinVelocity && timer.ElapsedMilliseconds > 1000)
                                                {
                                                    Globals.minMotorVelocitys[priratorMotorChannelEnum.ThrottleLever2] = Math.Abs(oldPosnCheck - oldPosn) * 0.014652015f;
                                                    Console.WriteLine("Throttle lever 2 min velocity: " + Globals.minMotorVelocitys[priratorMotorChannelEnum.ThrottleLever2].ToString());
                                                    File_io.WriteToLogFile("Throttle lever 2 min velocity: " + Globals.minMotorVelocitys[priratorMotorChannelEnum.ThrottleLever2].ToString() +  " deg/sec");
                                                    //target position at  a determined (60%) rate..
                                                    oldPosnCheck = oldPosn;
                                                    stopState = DC_motorController.MotorDirection.Backward;
                                                    Throttle2Lever.SetSpeed(60, stopState);
                                                    timer.Restart();
                                                    //just use last value
                                                    readyToCheckMinSpeed = false;
                                                    readyToCheckMinVelocity = false;
                                                    readyToCheckMaxVelocity = true;
                                                }
                                                if (readyToCheckMaxVelocity && timer.ElapsedMilliseconds > 1000)
                                                {
                                                    Globals.maxMotorVelocitys[priratorMotorChannelEnum.ThrottleLever2] = Math.Abs(oldPosnCheck - oldPosn) * 0.014652015f;
                                                    Console.WriteLine("Throttle lever 2 velocity at 60%: " + Globals.maxMotorVelocitys[priratorMotorChannelEnum.ThrottleLever2].ToString());
                                                    File_io.WriteToLogFile("Throttle lever 2 velocity at 60%: " + Globals.maxMotorVelocitys[priratorMotorChannelEnum.ThrottleLever2].ToString() + " deg/sec");

                                                    CalibrationSubstate = CalibrationStates.CheckRange;
                                                    targetPositionReached = false;
                                                    readyToCheckMinSpeed = false;
                                                    readyToCheckMinVelocity = false;
                                                    readyToCheckMaxVelocity = false;
                                                    timer.Restart();
                                                }
                                                break;
                                            // The spoiler has no speed search. The target flag is
                                            // forced true, so the lever is braked and moved to
                                            // CheckRange on the first tick, where case 3 goes
                                            // straight to Stop.
                                            case 3:
                                                lock (Globals._processValuesReadWriteSyncLock)
                                                {
                                                    oldPosn = Globals.spoilerLeverResistorPosition;
                                                }
                                                if (!targetPositionReached)
                                                {
                                                    targetPositionReached = true;
                                                }
                                                if (targetPositionReached)
                                                {
                                                    SpoilerLever.Stop(DC_motorController.MotorStates.Brake);
                                                    stopState = DC_motorController.MotorDirection.Backward;
                                                    CalibrationSubstate = CalibrationStates.CheckRange;
                                                    
                                                    targetPositionReached = false;
                                                    readyToCheckMinSpeed = false;
                                                    timer.Restart();
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                                break;
                                            // The stab trim is driven toward 2048 without profile
                                            // selection and is only given a minimum-speed search,
                                            // not an end-stop sweep.
                                            case 2:
                                                lock (Globals._processValuesReadWriteSyncLock)
                                                {
                                                    oldPosn = Globals.stabTrimResistorPosition;
                                                }
                                                if (!targetPositionReached)
                                                {
                                                   
                                                    // Unlike the throttle calls, this passes true as the
                                                    // last argument to Govenor; the sign of the demand
                                                    // again chooses the direction.
                                                    float speedDemand = (float)StabTrimWheels.Govenor(2048, oldPosn, ref targetPositionReached, ref commandedDirection, true);

                                                    if (speedDemand < 0)
                                                    {
                                                        // Below 400 a Foreward demand brakes instead of
                                                        // driving, and above 3696 a Backward demand brakes,
                                                        // keeping the trim inside that window.
                                                        if (oldPosn > 400)
                                                        {
                                                            StabTrimWheels.SetSpeed((uint)Math.Abs(speedDemand), DC_motorController.MotorDirection.Foreward);
                                                            direction = DC_motorController.MotorDirection.Foreward;
                                                        }
                                                        else
                                                        {
                                                            StabTrimWheels.Stop(DC_motorController.MotorStates.Brake);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (oldPosn < 3696)
                                                        {
                                                            StabTrimWheels.SetSpeed((uint)Math.Abs(speedDemand), DC_motorController.MotorDirection.Backward);
                                                            direction = DC_motorController.MotorDirection.Backward;
                                                        }
                                                        else
                                                        {
                                                            StabTrimWheels.Stop(DC_motorController.MotorStates.Brake);
                                                        }
                                                    }
                                                    if (targetPositionReached)
                                                    {
                                                        StabTrimWheels.Stop(DC_motorController.MotorStates.Brake);
                                                        timer.Restart();
                                                        break;
                                                    }
                                                }
                                                // The trim settles for two seconds after reaching
                                                // 2048 before the search baseline is taken.
                                                if (targetPositionReached && !readyToCheckMinSpeed && timer.ElapsedMilliseconds > 2000)
                                                {
                                                    oldPosnCheck = oldPosn;
                                                    // The trim search starts at 10 and rises in steps of
                                                    // 10, each held for one second.
                                                    controlGeneratedSpeed = 10;
                                                    Globals.minMotorSpeeds[priratorMotorChannelEnum.StabTrimWheels] = 0;
                                                    readyToCheckMinSpeed = true;
                                                    timer.Restart();
                                                }
                                                if (readyToCheckMinSpeed)
                                                {
                                                    // Outside the 400–3696 window the trim is braked,
                                                    // but the step timer keeps running, so the speed
                                                    // keeps rising while it stays braked.
                                                    if (oldPosn > 400 && oldPosn < 3696)
                                                    {
                                                        StabTrimWheels.SetSpeed(controlGeneratedSpeed, direction);
                                                    }
                                                    else
                                                    {
                                                        StabTrimWheels.Stop(DC_motorController.MotorStates.Brake);
                                                    }
                                                    if (timer.ElapsedMilliseconds < 1000)
                                                    {
                                                        break; // give some time to move??
                                                    }
                                                    else if (Math.Abs(oldPosnCheck - oldPosn) > 10) // the wait needs to be intelligent and check velocity..
                                                    {
                                                        // Found values of 80 or more are stored as 70. For
                                                        // example, movement first seen at 90 stores 70,
                                                        // while 60 is stored as 60.
                                                        if(controlGeneratedSpeed >= 80)
                                                        {
                                                            controlGeneratedSpeed = 70;
                                                        }
                                                        Globals.minMotorSpeeds[priratorMotorChannelEnum.StabTrimWheels] = controlGeneratedSpeed;
                                                        Console.WriteLine("StabTrim min speed: " + Globals.minMotorSpeeds[priratorMotorChannelEnum.StabTrimWheels].ToString());
                                                        File_io.WriteToLogFile("StabTrim min speed: " + Globals.minMotorSpeeds[priratorMotorChannelEnum.StabTrimWheels].ToString());
                                                        CalibrationSubstate = CalibrationStates.CheckRange;
                                                        targetPositionReached = false;
                                                        readyToCheckMinSpeed = false;
                                                        // Reset stops the timer; CheckRange case 2 then
                                                        // moves to Stop on the next tick without using it.
                                                        timer.Reset();
                                                    }
                                                    else
                                                    {
                                                        controlGeneratedSpeed += 10;
                                                        timer.Restart();
                                                    }

                                                }
                                                break;
                                        }

                                        break;

                                    // The sweep drives the lever in stopState until it stops
                                    // moving, records that reading as an end value and reverses.
                                    // Max comes first, then min.
                                    case CalibrationStates.CheckRange:
                                        switch (motorToCalibrate)
                                        {
                                            case 5:
                                                // Moving Backward (toward the max), the drive drops
                                                // from 60 to 30 once the reading passes 3200, so the
                                                // lever reaches the stop more slowly.
                                                if (stopState == DC_motorController.MotorDirection.Backward)
                                                {
                                                    if (Globals.throttleLever1ResistorPosition > 3200)
                                                    {
                                                        Throttle1Lever.SetSpeed(30, stopState);
                                                    }
                                                    else
                                                    {
                                                        Throttle1Lever.SetSpeed(60, stopState);
                                                    }
                                                }
                                                else
                                                {
                                                    // Moving Foreward, lever 1 is driven at the stepped
                                                    // value. Each step records the measured velocity for
                                                    // that speed through CalibratedMotorVelocitys before
                                                    // the next step.
                                                    Throttle1Lever.SetSpeed(dcMotorCalibratedSpeed, stopState);
                                                    // brushTimer is not restarted between steps, so
                                                    // speed s is recorded once it passes 500 × (s − 5)
                                                    // ms. Speed 6 is recorded at 0.5 s, 7 at 1.0 s, and
                                                    // 34 at 14.5 s.
                                                    if (brushTimer.ElapsedMilliseconds > 500 * (dcMotorCalibratedSpeed - 5) && !velocityStepsDone) // again should be from telemetry..
                                                    {
                                                        Throttle1Lever.CalibratedMotorVelocitys(true, dcMotorCalibratedSpeed, Throttle1Lever.MeasuredMotorVelocity);
                                                        Console.WriteLine("Throttle 1 velocity: " + Throttle1Lever.CalibratedMotorVelocitys(false, dcMotorCalibratedSpeed, Throttle1Lever.MeasuredMotorVelocity).ToString() + " at " + dcMotorCalibratedSpeed.ToString());
                                                        File_io.WriteToLogFile("Throttle 1 velocity: " + Throttle1Lever.CalibratedMotorVelocitys(false, dcMotorCalibratedSpeed, Throttle1Lever.MeasuredMotorVelocity).ToString() + " at " + dcMotorCalibratedSpeed.ToString());

                                                        // The steps stop once the speed passes 34. The brush
                                                        // timer is then reset and velocityStepsDone blocks
                                                        // further steps, so the lever keeps driving forward
                                                        // at 35 until it stalls. The flag is cleared only in
                                                        // Off.
                                                        if (++dcMotorCalibratedSpeed > (10 + 24)) // should be set from telemetry in the device...
                                                        {
                                                            brushTimer.Reset();
                                                            velocityStepsDone = true;
                                                        }
                                                        // Each step restarts timer about every 500 ms, so
                                                        // the 1500 ms wait below does not elapse and stall
                                                        // detection only starts after the ladder is done.
                                                        timer.Restart();
                                                    }
                                                }
                                                // Each movement check waits 1.5 s from the last
                                                // restart of timer.
                                                if (timer.ElapsedMilliseconds < 500 + 1000)
                                                {
                                                    break; // give some time to move??
                                                }
                                                else if (Math.Abs(lookToCalibrateIdx - Globals.throttleLever1ResistorPosition) > 10) // the wait needs to be intelligent and check velocity..
                                                {
                                                    lookToCalibrateIdx = Globals.throttleLever1ResistorPosition;
                                                    goneForwardIdx = 0;
                                                    timer.Restart();
                                                    break;
                                                }
                                                // The post-increment means checks with counts 0 to 5
                                                // fail and the seventh consecutive check without
                                                // movement declares the stop.
                                                if (goneForwardIdx++ > 5) // this should be a fraction of the calibrated range..
                                                {
                                                    goneForwardIdx = 0;
                                                    // Zeroing the stored position makes the first check
                                                    // of the next direction count as movement unless the
                                                    // reading is 10 or less.
                                                    lookToCalibrateIdx = 0;
                                                    if (stopState == DC_motorController.MotorDirection.Foreward)
                                                    {
                                                        // After driving Foreward the reading is expected
                                                        // below 1000. Above it, the error code is set, but
                                                        // the reading is still stored as the min and the
                                                        // sequence goes on.
                                                        if (Globals.throttleLever1ResistorPosition > 1000)
                                                        {
                                                            Globals.calibrationErrorCode = Globals.CalibartionErrorCodesEnum.Lever1NotMovingFromMax;
                                                            File_io.WriteToLogFile("Calibration Error: " + Globals.calibrationErrorCode.ToString());
                                                        }
                                                        Globals.positionMinValue[priratorResistorChannelEnum.ThrottleLever1] = (uint)Globals.throttleLever1ResistorPosition;
                                                        Console.WriteLine("Throttle 1 min: " + Globals.positionMinValue[priratorResistorChannelEnum.ThrottleLever1].ToString());
                                                        File_io.WriteToLogFile("Throttle 1 min: " + Globals.positionMinValue[priratorResistorChannelEnum.ThrottleLever1].ToString());
                                                        stopState = DC_motorController.MotorDirection.Backward;
                                                        // The min is the second end recorded, so timeout
                                                        // becomes 2 here and the lever moves to Stop.
                                                        if (++timeout > 1)
                                                        {
                                                            CalibrationState = CalibrationStates.Stop;
                                                        }
                                                        // Throttle1UpdateTimer is enabled at a 500 ms
                                                        // interval once the min of lever 1 has been
                                                        // recorded.
                                                        Throttle1UpdateTimer.Interval = 500.0;
                                                        Throttle1UpdateTimer.Enabled = true;
                                                    }
                                                    else
                                                    {
                                                        // After driving Backward the reading is expected at
                                                        // 1000 or above; below it, the error is logged but
                                                        // the max is still stored.
                                                        if (Globals.throttleLever1ResistorPosition < 1000)
                                                        {
                                                            Globals.calibrationErrorCode = Globals.CalibartionErrorCodesEnum.Lever1NotMovingFromMin;
                                                            File_io.WriteToLogFile("Calibration Error: " + Globals.calibrationErrorCode.ToString());
                                                        }
                                                        Globals.positionMaxValue[priratorResistorChannelEnum.ThrottleLever1] = (uint)Globals.throttleLever1ResistorPosition;
                                                        Console.WriteLine("Throttle 1 max: " + Globals.positionMaxValue[priratorResistorChannelEnum.ThrottleLever1].ToString());
                                                        File_io.WriteToLogFile("Throttle 1 max: " + Globals.positionMaxValue[priratorResistorChannelEnum.ThrottleLever1].ToString());
                                                        stopState = DC_motorController.MotorDirection.Foreward;
                                                        brushTimer.Restart();
                                                        // Starts the Foreward step ladder at 6, timed from
                                                        // the brushTimer restart just above.
                                                        dcMotorCalibratedSpeed = 6;
                                                        if (++timeout > 1)
                                                        {
                                                            CalibrationState = CalibrationStates.Stop;
                                                        }
                                                        break;
                                                    }
                                                }

                                                break;

                                            // Lever 2 sweeps like lever 1 but without a step
                                            // ladder. Moving Foreward it drives at 20 below 800
                                            // and at 60 otherwise, and moving Backward at 30 above
                                            // 3200 and 60 otherwise.
                                            case 4:
                                                if (stopState == DC_motorController.MotorDirection.Backward)
                                                {
                                                    if (Globals.throttleLever2ResistorPosition > 3200)
                                                    {
                                                        Throttle2Lever.SetSpeed(30, stopState);
                                                    }
                                                    else
                                                    {
                                                        Throttle2Lever.SetSpeed(60, stopState);
                                                    }
                                                }
                                                else
                                                {
                                                    if (Globals.throttleLever2ResistorPosition < 800)
                                                    {
                                                        Throttle2Lever.SetSpeed(20, stopState);
                                                    }
                                                    else
                                                    {
                                                        Throttle2Lever.SetSpeed(60, stopState);
                                                    }
                                                }
                                                // With no ladder restarting timer, stall checks for
                                                // lever 2 start 1.5 s after each movement.
                                                if (timer.ElapsedMilliseconds < 1500) // this should be a fraction of the calibrated range..
                                                {
                                                    break; // give some time to move??
                                                }
                                                else if (Math.Abs(lookToCalibrateIdx - Globals.throttleLever2ResistorPosition) > 10) // the wait needs to be intelligent and check velocity..
                                                {
                                                    lookToCalibrateIdx = Globals.throttleLever2ResistorPosition;
                                                    goneForwardIdx = 0;
                                                    timer.Restart();
                                                    break;
                                                }
                                                if (goneForwardIdx++ > 5) // this should be a fraction of the calibrated range..
                                                {
                                                    goneForwardIdx = 0;
                                                    lookToCalibrateIdx = 0;
                                                    if (stopState == DC_motorController.MotorDirection.Foreward)
                                                    {
                                                        if (Globals.throttleLever2ResistorPosition > 1000)
                                                        {
                                                            Globals.calibrationErrorCode = Globals.CalibartionErrorCodesEnum.Lever2NotMovingFromMax;
                                                            File_io.WriteToLogFile("Calibration Error: " + Globals.calibrationErrorCode.ToString());
                                                        }
                                                        Globals.positionMinValue[priratorResistorChannelEnum.ThrottleLever2] = (uint)Globals.throttleLever2ResistorPosition;
                                                        Console.WriteLine("Throttle 2 min: " + Globals.positionMinValue[priratorResistorChannelEnum.ThrottleLever2].ToString());
                                                        File_io.WriteToLogFile("Throttle 2 min: " + Globals.positionMinValue[priratorResistorChannelEnum.ThrottleLever2].ToString());
                                                        stopState = DC_motorController.MotorDirection.Backward;
                                                        if (++timeout > 1)
                                                        {
                                                            CalibrationState = CalibrationStates.Stop;
                                                        }
                                                        Throttle2UpdateTimer.Interval = 500.0;
                                                        Throttle2UpdateTimer.Enabled = true;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        if (Globals.throttleLever2ResistorPosition < 1000)
                                                        {
                                                            Globals.calibrationErrorCode = Globals.CalibartionErrorCodesEnum.Lever2NotMovingFromMin;
                                                            File_io.WriteToLogFile("Calibration Error: " + Globals.calibrationErrorCode.ToString());
                                                        }
                                                        Globals.positionMaxValue[priratorResistorChannelEnum.ThrottleLever2] = (uint)Globals.throttleLever2ResistorPosition;
                                                        Console.WriteLine("Throttle 2 max: " + Globals.positionMaxValue[priratorResistorChannelEnum.ThrottleLever2].ToString());
                                                        File_io.WriteToLogFile("Throttle 2 max: " + Globals.positionMaxValue[priratorResistorChannelEnum.ThrottleLever2].ToString());
                                                        stopState = DC_motorController.MotorDirection.Foreward;
                                                        if (++timeout > 1)
                                                        {
                                                            CalibrationState = CalibrationStates.Stop;
                                                        }
                                                        break;
                                                    }
                                                }

                                                break;

                                            // The spoiler and the stab trim have no sweep, so they
                                            // go straight to Stop.
                                            case 3:
                                                CalibrationState = CalibrationStates.Stop;
                                                break;
                                            case 2:
                                                CalibrationState = CalibrationStates.Stop;
                                                break;

                                        }
                                        break;
                                }
                                break;
                            case CalibrationStates.Stop:

                                // Raises the channel before braking. After channel 5 it becomes 6
                                // and the loop ends at the end of this tick.
                                motorToCalibrate++;

                                Throttle1Lever.Stop(DC_motorController.MotorStates.Brake);
                                Throttle2Lever.Stop(DC_motorController.MotorStates.Brake);
                                // The throttle levers are braked, while the spoiler and the trim
                                // wheels are left coasting.
                                SpoilerLever.Stop(DC_motorController.MotorStates.Coast);
                                StabTrimWheels.Stop(DC_motorController.MotorStates.Coast);

                                CalibrationState = CalibrationStates.Off;

                                // This speed entry is set to 100 each time a channel stops.
                                Globals.maxMotorSpeeds[3] = 100;

                                // releive reverser stow levers..
                                PokeysSELDENODevice.SetOutput(32, true);
                                reverserStage1Released = true;

                                PokeysSELDENODevice.SetOutput(33, false);
                                reverserStage2Released = false;
                                break;
                        }
                    }
                    // A cancel request from the BackgroundWorker sets e.Cancel. The timeout check
                    // still runs on this tick, and the loop then exits below.
                    if (SELDENOCalibrator.CancellationPending)
                    {
                        e.Cancel = true;
                        File_io.WriteToLogFile("CancellationPending: " + SELDENOCalibrator.CancellationPending.ToString());

                    }
                    // Every wait above is counted on this 40 ms tick, so elapsed-time tests
                    // resolve to about 40 ms or more.
                    Thread.Sleep(40);
                    // 120 s since the current channel's Off. All four motors are stopped before
                    // the box is shown.
                    if (calibrationTimer.ElapsedMilliseconds > 120000)
                    {
                        // MessageBox.Show blocks this worker thread until the user closes the box.
                        // The motors are stopped first, so no lever drives while it is open.
                        Throttle1Lever.Stop(DC_motorController.MotorStates.Brake);
                        Throttle2Lever.Stop(DC_motorController.MotorStates.Brake);
                        SpoilerLever.Stop(DC_motorController.MotorStates.Coast);
                        StabTrimWheels.Stop(DC_motorController.MotorStates.Coast);
                        MessageBox.Show("Calibration timeout due to errors in state: " + CalibrationState.ToString() +
                            " \nsubstate: " + CalibrationSubstate.ToString() + " Lever: " + motorToCalibrate.ToString(), "Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        File_io.WriteToLogFile("Calibration timeout due to errors in state: " + CalibrationState.ToString() +
                            " substate: " + CalibrationSubstate.ToString() + " Lever: " + motorToCalibrate.ToString() + " readyToCheckMinSpeed "
                            + readyToCheckMinSpeed.ToString() + " readyToCheckMinVelocity" + readyToCheckMinVelocity.ToString() +
                            " readyToCheckMaxVelocity" + readyToCheckMaxVelocity.ToString());
               
                        // Setting Cancel both ends the loop below and, through the error code,
                        // keeps throttleMustBeCalibrated true after the loop.
                        e.Cancel = true;
                        Globals.calibrationErrorCode = Globals.CalibartionErrorCodesEnum.CalibrationTimeout;
                        File_io.WriteToLogFile("Calibration Error: " + Globals.calibrationErrorCode.ToString());
                    }
                    // Cancel can come from the worker or from the timeout; either one leaves the
                    // loop with the current channel unfinished.
                    if (e.Cancel)
                    {
                        break;
                    }
                }
            }
            else
            {
                File_io.WriteToLogFile("No calibration done due to not needed..");
            }

            // Both throttle levers get the larger of the two minimum speeds. For example, 14 and
            // 17 both become 17. This also runs when calibration was skipped.
            if (Globals.minMotorSpeeds[priratorMotorChannelEnum.ThrottleLever1] < Globals.minMotorSpeeds[priratorMotorChannelEnum.ThrottleLever2])
            {
                Globals.minMotorSpeeds[priratorMotorChannelEnum.ThrottleLever1] = Globals.minMotorSpeeds[priratorMotorChannelEnum.ThrottleLever2];
            }
            else
            {
                Globals.minMotorSpeeds[priratorMotorChannelEnum.ThrottleLever2] = Globals.minMotorSpeeds[priratorMotorChannelEnum.ThrottleLever1];
            }
            // The calibrated flag is set even after an error or timeout. Only the error code and
            // a cancellation decide whether throttleMustBeCalibrated is cleared, so the next start
            // calibrates again unless the code is zero and the run was not cancelled.
            Globals._seldenoCalibrated = true;
            // Init resets the error code to OK. Any lever error, the timeout or a cancellation
            // forces calibration again on the next start.
            if (Globals.calibrationErrorCode == Globals.CalibartionErrorCodesEnum.OK && !e.Cancel)
            {
                // Both branches write the XML config and raise CalibrationReady with the now-true
                // _seldenoCalibrated; they differ only in throttleMustBeCalibrated.
                Globals.throttleMustBeCalibrated = false;
                File_io.WriteToLogFile("Calibration done => " + Globals.throttleMustBeCalibrated.ToString());
                Globals.XmlConfigFile.WriteToXML();
                TQEventsArgs.ValueNumber = DigitalValueEnum.CalibrationReady;
                TQEventsArgs.DigitalValue = Globals._seldenoCalibrated;
                OnDigitalValueChanged(TQEventsArgs);
            }
            else
            {
                Globals.throttleMustBeCalibrated = true;
                File_io.WriteToLogFile("Calibration done => " + Globals.throttleMustBeCalibrated.ToString());
                Globals.XmlConfigFile.WriteToXML();
                TQEventsArgs.ValueNumber = DigitalValueEnum.CalibrationReady;
                TQEventsArgs.DigitalValue = Globals._seldenoCalibrated;
                OnDigitalValueChanged(TQEventsArgs);
            }
            // Every motor is left coasting after calibration, whatever state the loop ended in.
            Throttle1Lever.Stop(DC_motorController.MotorStates.Coast);
            Throttle2Lever.Stop(DC_motorController.MotorStates.Coast);
            StabTrimWheels.Stop(DC_motorController.MotorStates.Coast);
            SpoilerLever.Stop(DC_motorController.MotorStates.Coast);
            // Both throttle dead bands go to 0, and the spoiler dead band set to 50 in Init is
            // replaced by Globals.trimSpeedValue.
            Throttle1Lever.SetDeadBand(0);
            Throttle2Lever.SetDeadBand(0);
            // Clears the trim yoke switch and resets the engagement flip-flop before normal
            // operation continues.
            Globals.stabTrimYokeSwitch = 0;
            ThrottleQ_ATEngagementFlipFlop = FlipFlopEnum.Reset;
            SpoilerLever.SetDeadBand(Globals.trimSpeedValue);
            // Reverses the true call made in Init.
            ThrottleQ_RaiseReleaseFlightDetend(false);

            // releive reverser stow levers..
            PokeysSELDENODevice.SetOutput(32, true);
            reverserStage1Released = true;

            // Outputs 32 and 33 end in the same state as after each channel's Stop: stage 1
            // released and stage 2 not released.
            PokeysSELDENODevice.SetOutput(33, false);
            reverserStage2Released = false;
            // The final log records the error code, which is OK only if no lever error or timeout
            // occurred.
            File_io.WriteToLogFile("Calibration done => " + Globals.calibrationErrorCode.ToString());
        }
    }
}
