/*
 * Drives one DC motor through PWM, direction and enable outputs of a shared I/O device, taking its
 * pins, speed limits and controller gains from the motor type given to the constructor. Govenor
 * turns a target and a current position into a signed power, a direction and a reached flag.
 * SetSpeed and Run turn power and direction into outputs. Every power write goes through
 * MotorPowerPercentage, which clamps to the per-motor limits in the shared Globals arrays and
 * pushes the PWM table under the shared device lock only when the duty value changes. Direction
 * changes brake first and block for a settle time. Stop brakes, coasts or ramps down on a pool
 * thread, and DetectUserInput compares commanded power with measured velocity over timed windows
 * to flag a lever moved by hand, raising a debug event on every call.
 */
using JalsaTor;
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace JalsaTor
{
    public class DC_motorController
    {
        #region Private Properties
        /// <summary>
        /// Pin numbers and the motor index for this instance. The index, pokeysMotorNo, selects
        /// this motor's slot in every Globals array, so two instances with the same index share
        /// limits and PWM slots.
        /// </summary>
        DC_motorController.PokeysSetupProperties pokeysSetup = new DC_motorController.PokeysSetupProperties();

        /// <summary>
        /// Last direction applied by SetDirection. It starts at the enum default Foreward, so a
        /// first call with Foreward counts as no change and writes no direction pins.
        /// </summary>
        MotorDirection motorDirectionOld;

        /// <summary>
        /// State of the Run state machine. It starts at Brake, the enum default, and SetDirection
        /// returning true forces it back to Brake.
        /// </summary>
        private MotorStates motorRunState;
        /// <summary>
        /// Last step size given to MotorAccelerate or MotorDecelerate; both properties read and
        /// write this one field.
        /// </summary>
        private uint motorAcceleration;

        int rawLeverPosition;

        /// <summary>
        /// Averaging filters used through AddSample, Average, ClearSamples and InitializeSamples.
        /// The first number is the window length, so velocity and angle average over 5 samples and
        /// lever position over 10.
        /// </summary>
        Filter CorrectedLeverPositions = new Filter(10, Filter.FilterTypesEnum.Standard, MotorTypes.throttle1Motor);
        Filter CalculatedMotorVelocitys = new Filter(10, Filter.FilterTypesEnum.Standard, MotorTypes.throttle1Motor);
        Filter MeasuredMotorVelocitys = new Filter(5, Filter.FilterTypesEnum.Standard, MotorTypes.throttle1Motor);
        Filter CalculatedMotorSpeeds = new Filter(10, Filter.FilterTypesEnum.Standard, MotorTypes.throttle1Motor);
        Filter MeasuredLeverAngles = new Filter(5, Filter.FilterTypesEnum.Standard, MotorTypes.throttle1Motor);

        /// <summary>
        /// Velocity per speed step, written and read only through CalibratedMotorVelocitys. Indexes
        /// 0 to 99 can be stored, but reads only return entries below 35.
        /// </summary>
        float[] calibratedMotorVelocitys = new float[100];
        /// <summary>
        /// Govenor has a ref parameter with this same name, which hides this field inside Govenor,
        /// so Govenor writes only the caller's variable.
        /// </summary>
        public MotorDirection motorCondition;
        private MotorTypes MotorType;

        /// <summary>
        /// Set equal to the motor's maximum speed in the constructor; MotorAccelerate and
        /// MotorDecelerate ignore step sizes at or above it.
        /// </summary>
        private int motorMaxAcceleration;

        /// <summary>
        /// motorPositionOld is the last position seen by the velocity setter. motorPowerTrue is
        /// what MotorPowerPercentage returns, and it can differ from the value last written to it.
        /// </summary>
        private float motorPositionOld, motorPowerTrue;

        /// <summary>
        /// Integral sum of Govenor, clamped to plus or minus maxILimit and reset to zero whenever
        /// the error falls inside the dead band.
        /// </summary>
        double sumOfDeviation;

        /// <summary>
        /// Last duty value sent to the device; a PWM write happens only when the new duty differs
        /// from it.
        /// </summary>
        private uint motorSpeedOld;
        /// <summary>
        /// Counts cycles of movement while the controller commands Stop. It is reported in the
        /// debug event but does not decide the result of DetectUserInput.
        /// </summary>
        int uncommandedSpeedCounter;
        /// <summary>
        /// Counts cycles where the motor is driven but the measured velocity does not follow;
        /// DetectUserInput returns true once it passes the per-motor limit.
        /// </summary>
        int motorErrorCounter;

        /// <summary>
        /// Proportional gain of Govenor; Ki is already a per-cycle integral gain, so Govenor adds
        /// error times Ki each call without a time factor.
        /// </summary>
        double Kp;
        /// <summary>
        /// Tn feeds Ki for the stabilizer trim motors as Kp / Tn; both are derived from the tKrit
        /// value the constructor writes.
        /// </summary>
        float Tn, Tv;
        double Ki, Kd;
        /// <summary>
        /// Bound on the integral sum in Govenor, in the same power units as the output.
        /// </summary>
        float maxILimit;

        /// <summary>
        /// True while the motor is left to coast. A PWM write or Braking clears it, and Coasting
        /// acts only when it is false.
        /// </summary>
        bool coasting;
        volatile bool rampDownInProgress;

        /// <summary>
        /// Preset gains for SetFull, SetMedium and SetConservative. Every Ki and Kd preset is zero,
        /// so any preset removes the integral term Govenor would otherwise add.
        /// </summary>
        double aggKp = 0.5, aggKi = 0.0 * sampleRate, aggKd = 0.0 * sampleRate;
        double medKp = 0.06, medKi = 0.0 * sampleRate, medKd = 0.0 * sampleRate;
        double consKp = 0.045, consKi = 0.0 * sampleRate, consKd = 0.0;

        /// <summary>
        /// Error band in position counts inside which Govenor outputs zero and clears the integral;
        /// zero means any nonzero error drives the motor.
        /// </summary>
        int deadBand;
        System.Timers.Timer MotorStartTimer = new System.Timers.Timer();

        /// <summary>
        /// The activated watch times how long Govenor has been commanding motion and the
        /// deactivated watch how long it has been commanding Stop; DetectUserInput compares both
        /// with per-motor limits.
        /// </summary>
        Stopwatch MotorActivatedStopwatch = new Stopwatch();
        Stopwatch MotorDeactivatedStopwatch = new Stopwatch();
        /// <summary>
        /// Restarted on every write to MeasuredMotorVelocity so that each write can divide the
        /// position change by the time since the previous write.
        /// </summary>
        Stopwatch CycleTimeStopwatch = new Stopwatch();

        /// <summary>
        /// Ramp set point stepped by one per call in SetSpeed's ramped mode. The
        /// MotorPowerPercentage setter declares a local of the same name that hides this field.
        /// </summary>
        float realSpeed;

        private static float govenorCycleTime = 40;   // 40 ms for 25Hz
        /// <summary>
        /// Computed once at type load from the initial 40 ms; SetPIDParameters uses it to scale
        /// gains.
        /// </summary>
        private static double sampleRate = govenorCycleTime / 1000;   // 0.04 for 25Hz

        #endregion

        #region TQDebugEvent private Members
        /// <summary>
        /// Raised at the end of each DetectUserInput call, on the caller's thread.
        /// </summary>
        public event EventHandler<TQDebugEventArgs> DebugValueChanged;

        /// <summary>
        /// Snapshot of detector values. DetectUserInput fills the instance, both strings, both
        /// counters, the user flag and the time; the other members keep their defaults.
        /// </summary>
        public class TQDebugEventArgs : EventArgs
        {
            public MotorTypes instanceNumber { get; set; }
            public string debugString1 { get; set; }
            public string debugString2 { get; set; }
            public int motorRunningCounter { get; set; }
            public int motorStopCounter { get; set; }
            public int uncommandedSpeedCounter { get; set; }
            public int wrongDirectionCounter { get; set; }
            public int loopCounter { get; set; }
            public int motorErrorCounter { get; set; }
            public int aux1intValue { get; set; }
            public int aux2intValue { get; set; }
            public int aux3intValue { get; set; }
            public bool uncommandedStopDetected { get; set; }
            public bool uncommandedSpeedDetected { get; set; }
            public bool leverMovedByUser { get; set; }
            public DateTime TimeStamp { get; set; }

        }
        #endregion

        #region Enums and nested classes

        /// <summary>
        /// Output pin numbers for one motor. The INB pin is used only by the wiper motor type,
        /// which drives two direction inputs instead of one direction pin.
        /// </summary>
        public class PokeysSetupProperties
        {
            public int pokeysMotorNo;
            public byte pokeysPWMPin, pokeysDirectionPin, pokeysDirectionINB_Pin, pokeysEnablePin;
        }

        public enum GovenorState : byte
        {
            GovenorInit,
            GovenorControls,
            GovenorFinalPosition,
            GovenorUserInput
        }

        /// <summary>
        /// Brake, Coast and RampDown select the action in Stop; Run uses Brake, RampUp, RunFull and
        /// RampDown as its states.
        /// </summary>
        public enum MotorStates : byte
        {
            Brake,
            Coast,
            RampUp,
            RampDown,
            RunFull
        }
        public enum MotorDirection : byte
        {
            Foreward,
            Backward,
            Stop
        }
         public enum MotorTypes : byte
        {
            throttle1Motor,
            throttle2Motor,
            stabTrimWheelsMotor,
            stabTrimWheelsWiperMotor,
            spoilerLeverMotor,
            stabTrimAnnunMotor,
            parkingBrakeMotor,
            reverser1Lever,
            reverser2Lever,
            flapsLever
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Fills pins, limits and gains for the given motor type and writes the speed, gain and
        /// range limits into the shared Globals arrays at this motor's index. The power setter,
        /// CorrectedPos and Govenor read them back from there.
        /// </summary>
        public DC_motorController(MotorTypes motor)
        {
            File_io.WriteToLogFile("Start PRIRATOR TQ motorController: " + motor.ToString());

            MotorType = motor;

            // Each filter is cleared and then refilled with zeros, so the first averages read as 0
            // instead of an empty average.
            CalculatedMotorSpeeds.ClearSamples();
            CalculatedMotorSpeeds.InitializeSamples(0);

            MeasuredMotorVelocitys.ClearSamples();
            MeasuredMotorVelocitys.InitializeSamples(0);

            MeasuredLeverAngles.ClearSamples();
            MeasuredLeverAngles.InitializeSamples(0);

            CorrectedLeverPositions.ClearSamples();
            CorrectedLeverPositions.InitializeSamples(0);

            MotorActivatedStopwatch.Reset();
            MotorDeactivatedStopwatch.Reset();

            // Motor types without a case here keep zero pins, zero gains, a zero dead band and a
            // zero integral limit.
            switch (MotorType)
            {
                case MotorTypes.throttle1Motor:
                    pokeysSetup.pokeysMotorNo = SELDENO_ReadValues.priratorMotorChannelEnum.ThrottleLever1;
                    pokeysSetup.pokeysPWMPin = 5;
                    pokeysSetup.pokeysDirectionPin = 22;
                    pokeysSetup.pokeysEnablePin = 24;

                    // The maximum speed doubles as the acceleration limit: a throttle with maximum
                    // 50 accepts MotorAccelerate steps of 1 to 49.
                    Globals.maxMotorSpeeds[pokeysSetup.pokeysMotorNo] = 50;
                    motorMaxAcceleration = (int)Globals.maxMotorSpeeds[pokeysSetup.pokeysMotorNo];

                    Globals.minMotorSpeeds[pokeysSetup.pokeysMotorNo] = 8;

                    // kpKrit and tKrit are written to the shared arrays, but the throttle takes Kp
                    // and Ki from the conservative preset, giving Kp 0.045 and Ki 0.
                    Globals.kpKrit[pokeysSetup.pokeysMotorNo] = 0.010f;
                    Globals.tKrit[pokeysSetup.pokeysMotorNo] = 1.010f;

                    Kp = consKp;
                    Tn = (0.85f * Globals.tKrit[pokeysSetup.pokeysMotorNo]);
                    Tv = (0.125f * Globals.tKrit[pokeysSetup.pokeysMotorNo]);
                    Ki = consKi;
                    Kd = consKd;
                    maxILimit = 70;
                    deadBand = 0;
                    break;

                case MotorTypes.throttle2Motor:
                    pokeysSetup.pokeysMotorNo = SELDENO_ReadValues.priratorMotorChannelEnum.ThrottleLever2;
                    pokeysSetup.pokeysPWMPin = 4;
                    pokeysSetup.pokeysDirectionPin = 23;
                    pokeysSetup.pokeysEnablePin = 29;

                    Globals.maxMotorSpeeds[pokeysSetup.pokeysMotorNo] = 50;
                    motorMaxAcceleration = (int)Globals.maxMotorSpeeds[pokeysSetup.pokeysMotorNo];

                    Globals.minMotorSpeeds[pokeysSetup.pokeysMotorNo] = 8;

                    Globals.kpKrit[pokeysSetup.pokeysMotorNo] = 0.010f;
                    Globals.tKrit[pokeysSetup.pokeysMotorNo] = 1.010f;

                    Kp = consKp;
                    Tn = (0.85f * Globals.tKrit[pokeysSetup.pokeysMotorNo]);
                    Tv = (0.12f * Globals.tKrit[pokeysSetup.pokeysMotorNo]);
                    Ki = consKi;
                    Kd = consKd;
                    maxILimit = 70;
                    deadBand = 0;
                    break;

                // For the stabilizer trim wheels, Kp is 0.5 and Tn is 0.85 × 2.5 = 2.125, so Ki =
                // 0.5 / 2.125 ≈ 0.235 per cycle.
                case MotorTypes.stabTrimWheelsMotor:
                    pokeysSetup.pokeysMotorNo = SELDENO_ReadValues.priratorMotorChannelEnum.StabTrimWheels;
                    pokeysSetup.pokeysPWMPin = 2;
                    pokeysSetup.pokeysDirectionPin = 27;
                    pokeysSetup.pokeysEnablePin = 28;
                    
                    Globals.maxMotorSpeeds[pokeysSetup.pokeysMotorNo] = 100;
                    motorMaxAcceleration = (int)Globals.maxMotorSpeeds[pokeysSetup.pokeysMotorNo];

                    Globals.minMotorSpeeds[pokeysSetup.pokeysMotorNo] = 50;

                    Globals.kpKrit[pokeysSetup.pokeysMotorNo] = 0.50f;
                    Globals.tKrit[pokeysSetup.pokeysMotorNo] = 2.5f;

                    Kp = Globals.kpKrit[pokeysSetup.pokeysMotorNo];
                    Tn = (0.85f * Globals.tKrit[pokeysSetup.pokeysMotorNo]);
                    Tv = (0.12f * Globals.tKrit[pokeysSetup.pokeysMotorNo]);
                    Ki = Kp / Tn;
                    Kd = 0;
                    maxILimit = 500;
                    deadBand = 50;

                    // The range from 400 to 3695 is what CorrectedPos maps onto 0 to 4095 for this
                    // motor index.
                    Globals.positionMinValue[pokeysSetup.pokeysMotorNo] = 400;
                    Globals.positionMaxValue[pokeysSetup.pokeysMotorNo] = 3695;
                    break;

                // Uses the same PWM, direction and enable pins as the stabilizer trim wheel case,
                // and adds a second direction input.
                case MotorTypes.stabTrimWheelsWiperMotor:
                    pokeysSetup.pokeysMotorNo = 2;
                    pokeysSetup.pokeysPWMPin = 2;
                    pokeysSetup.pokeysDirectionPin = 27;
                    pokeysSetup.pokeysDirectionINB_Pin = 31;
                    pokeysSetup.pokeysEnablePin = 28;

                    Globals.maxMotorSpeeds[pokeysSetup.pokeysMotorNo] = 100;
                    motorMaxAcceleration = (int)Globals.maxMotorSpeeds[pokeysSetup.pokeysMotorNo];

                    Globals.minMotorSpeeds[pokeysSetup.pokeysMotorNo] = 40;

                    Globals.kpKrit[pokeysSetup.pokeysMotorNo] = 0.50f;
                    Globals.tKrit[pokeysSetup.pokeysMotorNo] = 2.5f;

                    Kp = Globals.kpKrit[pokeysSetup.pokeysMotorNo];
                    Tn = (0.85f * Globals.tKrit[pokeysSetup.pokeysMotorNo]);
                    Tv = (0.12f * Globals.tKrit[pokeysSetup.pokeysMotorNo]);
                    Ki = Kp / Tn;
                    Kd = 0;
                    maxILimit = 500;
                    deadBand = 50;

                    Globals.positionMinValue[pokeysSetup.pokeysMotorNo] = 400;
                    Globals.positionMaxValue[pokeysSetup.pokeysMotorNo] = 3695;
                    break;

                // Spoiler lever: minimum 19, dead band 20 and integral limit 30; Kp comes from the
                // conservative preset, not from kpKrit.
                case MotorTypes.spoilerLeverMotor:
                    pokeysSetup.pokeysMotorNo = 3;
                    pokeysSetup.pokeysPWMPin = 3;
                    pokeysSetup.pokeysDirectionPin = 25;
                    pokeysSetup.pokeysEnablePin = 26;

                    Globals.maxMotorSpeeds[pokeysSetup.pokeysMotorNo] = 100;
                    motorMaxAcceleration = (int)Globals.maxMotorSpeeds[pokeysSetup.pokeysMotorNo];

                    Globals.minMotorSpeeds[pokeysSetup.pokeysMotorNo] = 19;

                    Globals.kpKrit[pokeysSetup.pokeysMotorNo] = 0.090f;
                    Globals.tKrit[pokeysSetup.pokeysMotorNo] = 2.0f;

                    Kp = consKp;
                    Tn = (0.85f * Globals.tKrit[pokeysSetup.pokeysMotorNo]);
                    Tv = (0.12f * Globals.tKrit[pokeysSetup.pokeysMotorNo]);
                    Ki = consKi;
                    Kd = 0;
                    maxILimit = 30;
                    deadBand = 20;

                    break;
 
                // Lever types below only get a motor index and no pins or gains.
                case MotorTypes.reverser1Lever:
                    pokeysSetup.pokeysMotorNo = 1;
                    break;

                case MotorTypes.reverser2Lever:
                    pokeysSetup.pokeysMotorNo = 0;
                    break;

                case MotorTypes.flapsLever:
                    pokeysSetup.pokeysMotorNo = 6;
                    break;
            }

            // Starts out marked as coasting, so Coasting does nothing until a PWM write or Braking
            // clears the flag.
            coasting = true;
          }

        /// <summary>
        /// Coasts the motor when the object is finalized. Motor index 6 (the flaps lever) is
        /// excluded, while reverser indexes 0 and 1 pass the test.
        /// </summary>
        ~DC_motorController()
        {
            if (pokeysSetup.pokeysMotorNo < 6)
            {
                File_io.WriteToLogFile("Stop Motor: " + pokeysSetup.pokeysMotorNo.ToString());
                Stop(MotorStates.Coast);
            }
        }

        #endregion Constructor

        #region Operations

        public int RawLeverPosition
        {
            get { return rawLeverPosition; }
            set { rawLeverPosition = value; }
        }


        //Corrected average lever position
        public float CorrectedLeverPosition
        {
            // The getter returns the filter average; the setter maps the raw reading through
            // CorrectedPos before adding it as a sample.
            get { return CorrectedLeverPositions.Average; }
            set { CorrectedLeverPositions.AddSample(CorrectedPos((int)value)); }
        }

        /// <summary>
        /// With measure true it stores the absolute velocity at index atSpeed and returns the value
        /// passed in, so atSpeed must be below 100. With measure false it ignores the passed
        /// velocity.
        /// </summary>
        public float CalibratedMotorVelocitys(bool measure, uint atSpeed, float calibratedVelocity)
        {
            //measure, set or return calibrated motor speeds
            if (measure)
            {
                //SET
                calibratedMotorVelocitys[(int)atSpeed] = Math.Abs(calibratedVelocity);
            }
            else
            {
                //RETURN

                //velocity can only be >= 0
                if (atSpeed < 35)
                {
                    // Reads only return entries for speeds 0 to 34; any higher speed returns 0.
                    calibratedVelocity = calibratedMotorVelocitys[(int)atSpeed];
                }
                else
                {
                    calibratedVelocity = 0;
                }
            }
            return calibratedVelocity;
        }

        //Current power
        private float MotorPowerPercentage
        {
            get { return motorPowerTrue; }

            set
            {
                // Only the magnitude is used; the sign never reaches the outputs, and direction is
                // set separately through the direction pins.
                float realSpeed = Math.Abs(value);

                // Three bands with a throttle (max 50, min 8): writing 60 sends duty 250000 and
                // stores 50; writing 30 sends duty 150000 and stores 22; writing 5 sends 0 and
                // stores 0.
                if (realSpeed > Globals.maxMotorSpeeds[pokeysSetup.pokeysMotorNo])
                {
                    Globals.motorSpeeds[pokeysSetup.pokeysMotorNo] = Globals.maxMotorSpeeds[pokeysSetup.pokeysMotorNo] * 5000;
                    motorPowerTrue = Globals.maxMotorSpeeds[pokeysSetup.pokeysMotorNo];
                }
                else if (realSpeed > Globals.minMotorSpeeds[pokeysSetup.pokeysMotorNo])
                {
                    Globals.motorSpeeds[pokeysSetup.pokeysMotorNo] = (uint)(realSpeed * 5000);
                    // In the middle band the stored power is the written value minus the minimum,
                    // and the getter returns that stored value.
                    motorPowerTrue = realSpeed - Globals.minMotorSpeeds[pokeysSetup.pokeysMotorNo];
                }
                else
                {
                    Globals.motorSpeeds[pokeysSetup.pokeysMotorNo] = 0;
                    motorPowerTrue = 0;
                }
                // If the device is not connected, motorSpeedOld stays unchanged, so the next write
                // with the same duty retries the output.
                if (Globals.motorSpeeds[pokeysSetup.pokeysMotorNo] != motorSpeedOld)
                {
                    lock (Globals._pokeysReadWriteSyncLock)
                    {
                        if (SELDENO_ReadValues.PokeysSELDENODevice.Connected())
                        {
                            coasting = false;
                            motorSpeedOld = Globals.motorSpeeds[pokeysSetup.pokeysMotorNo];

                            SELDENO_ReadValues.PokeysSELDENODevice.SetOutput(pokeysSetup.pokeysEnablePin, true);
                            // Raising enable before pushing the whole PWM table clears any
                            // coasting state; the table holds every motor's duty, so other motors'
                            // slots are sent too.
                            SELDENO_ReadValues.PokeysSELDENODevice.SetPWMOutputsFast(ref Globals.motorSpeeds);
                        }
                    }
                }
            }
        }
        
        //Measured Position Velocity     
        public float MeasuredMotorVelocity
        {
            get { return MeasuredMotorVelocitys.Average; }

            set
            {
                // The value written is a position, not a velocity. The time since the last write
                // is taken in whole milliseconds; on the first write the watch has not run, so the
                // time is 0 and no sample is added.
                double measuredTimer = (double)(CycleTimeStopwatch.ElapsedMilliseconds / 1000f);
                double degPerSecond = 0.0;
                CycleTimeStopwatch.Restart();

                switch (MotorType)
                {
                    case MotorTypes.throttle1Motor:
                    case MotorTypes.throttle2Motor:
                        // Example for a throttle: 10 counts in 40 ms gives 10 × 0.0146520147 /
                        // 0.04 ≈ 3.66, which is added as a sample.
                        double d = (double)(value - motorPositionOld);
                        motorPositionOld = value;

                        if (measuredTimer > 0.0)
                        {
                            degPerSecond = d * 0.014652014710009098 / measuredTimer;

                            // Readings of 0.01 or less in size refill the filter with zeros, so
                            // the average drops to 0 at once instead of decaying over 5 samples.
                            if (Math.Abs(degPerSecond) > .01)
                            {
                                MeasuredMotorVelocitys.AddSample((float)degPerSecond);
                            }
                            else
                            {
                                MeasuredMotorVelocitys.ClearSamples();
                                MeasuredMotorVelocitys.InitializeSamples(0);
                            }
                        }
                        break;

                    // Same as the throttle case with a smaller scale factor; 10 counts in 40 ms
                    // gives about 0.92.
                    case MotorTypes.stabTrimWheelsMotor:


                        d = (double)(value - motorPositionOld);
                        motorPositionOld = value;

                        if (measuredTimer > 0.0)
                        {
                            degPerSecond = d * 0.0036630036775022745 / measuredTimer;

                            if (Math.Abs(degPerSecond) > .01)
                            {
                                MeasuredMotorVelocitys.AddSample((float)degPerSecond);
                            }
                            else
                            {
                                MeasuredMotorVelocitys.ClearSamples();
                                MeasuredMotorVelocitys.InitializeSamples(0);
                            }
                        }
                        break;

                    // Other motor types store nothing and leave motorPositionOld unchanged, though
                    // the cycle watch has already been restarted.
                    default:
                        break;
                }
            }
        }

        //Measured Lever position
        public float MeasuredLeverAngle
        {
            get { return MeasuredLeverAngles.Average; }

            set
            {
                // Scales the raw reading by a fixed factor and averages over 5 samples.
                MeasuredLeverAngles.AddSample(0.0146520152345711f * (float)value);
            }
        }

        //Motor acceleration up
        public uint MotorAccelerate
        {
            get { return motorAcceleration; }

            // Adds the step to the current power, capped at the motor's maximum; steps at or above
            // motorMaxAcceleration change nothing except the stored step.
            private set
            {
                motorAcceleration = value;

                if (value < motorMaxAcceleration)
                {
                    if ((MotorPowerPercentage + value) < Globals.maxMotorSpeeds[pokeysSetup.pokeysMotorNo])
                    {
                        MotorPowerPercentage += value;
                    }
                    else
                    {
                        MotorPowerPercentage = Globals.maxMotorSpeeds[pokeysSetup.pokeysMotorNo];
                    }
                }
            }
        }

        //Motor acceleration down
        public uint MotorDecelerate
        {
            get { return motorAcceleration; }

            // Subtracts the step from the current power with a floor of 0; steps at or above
            // motorMaxAcceleration leave power unchanged.
            private set
            {
                motorAcceleration = value;

                if (value < motorMaxAcceleration)
                {
                    if ((MotorPowerPercentage - value) > 0)
                    {
                        MotorPowerPercentage -= value;
                    }
                    else
                    {
                        MotorPowerPercentage = 0;
                    }
                }
            }
        }

        //Set PID paramater
        public void SetKi(double kiToSet)
        {
            // These setters store gains as given; unlike SetPIDParameters they do not scale by the
            // sample time or reject negative values.
            Ki = kiToSet;
        }
        public void SetKp(double kpToSet)
        {
            Kp = kpToSet;
        }
        public void SetKd(double kdToSet)
        {
            Kd = kdToSet;
        }

        /// <summary>
        /// Preset gains: the stabilizer trim wheels get a fixed Kp of 0.7, and the other types use
        /// the medium preset. Ki and Kd end at 0 in both branches.
        /// </summary>
        public void SetMedium()
        {
            if (MotorType == MotorTypes.stabTrimWheelsMotor)
            {
                Kp = 0.7;
                Ki = medKi;
                Kd = 0;
            }
            else
            {
                Kp = medKp;
                Ki = medKi;
                Kd = medKd;
            }
        }

        public void SetConservative()
        {
            // Same as SetMedium but with the conservative preset; the stabilizer trim wheels keep
            // Kp 0.7.
            if (MotorType == MotorTypes.stabTrimWheelsMotor)
            {
                Kp = 0.7;
                Ki = consKi;
                Kd = consKd;
            }
            else
            {
                Kp = consKp;
                Ki = consKi;
                Kd = consKd;
            }
        }
        public void SetFull()
        {
            // Highest-gain preset; the stabilizer trim wheels get Kp 2, others the aggressive Kp
            // of 0.5.
            if (MotorType == MotorTypes.stabTrimWheelsMotor)
            {
                Kp = 2;
                Ki = aggKi;
                Kd = aggKd;
            }
            else
            {
                Kp = aggKp;
                Ki = aggKi;
                Kd = aggKd;
            }
        }

        public void SetDeadBand(int deadBandToSet)
        {
            deadBand = deadBandToSet;
        }

        /// <summary>
        /// Cuts drive so the motor runs free. The wiper motor pulls both direction inputs low; the
        /// others drop the enable pin.
        /// </summary>
        public void Coasting()
        {
            if (!coasting)
            {
                lock (Globals._pokeysReadWriteSyncLock)
                {
                    if (SELDENO_ReadValues.PokeysSELDENODevice.Connected())
                    {
                        coasting = true;

                        // The flag is set before the pins are written, inside the connected check,
                        // so a disconnected device leaves coasting false and a later call tries
                        // again.
                        if (MotorType == MotorTypes.stabTrimWheelsWiperMotor)
                        {
                            SELDENO_ReadValues.PokeysSELDENODevice.SetOutput(pokeysSetup.pokeysDirectionPin, false);  // In1
                            SELDENO_ReadValues.PokeysSELDENODevice.SetOutput(pokeysSetup.pokeysDirectionINB_Pin, false);  // In2
                        }
                        else
                        {
                            SELDENO_ReadValues.PokeysSELDENODevice.SetOutput(pokeysSetup.pokeysEnablePin, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on every call, with no check of the current state. The wiper motor drives both
        /// direction inputs high; other types raise the enable pin.
        /// </summary>
        public void Braking()
        {
            lock (Globals._pokeysReadWriteSyncLock)
            {
                if (SELDENO_ReadValues.PokeysSELDENODevice.Connected())
                {
                    coasting = false;

                    if (MotorType == MotorTypes.stabTrimWheelsWiperMotor)
                    {
                        SELDENO_ReadValues.PokeysSELDENODevice.SetOutput(pokeysSetup.pokeysDirectionPin, true);  // In1
                        SELDENO_ReadValues.PokeysSELDENODevice.SetOutput(pokeysSetup.pokeysDirectionINB_Pin, true);  // In2
                    }
                    else
                    {
                        SELDENO_ReadValues.PokeysSELDENODevice.SetOutput(pokeysSetup.pokeysEnablePin, true);
                    }
                }
            }
        }

        /// <summary>
        /// Stop leaves RampUp and RunFull states unhandled, so passing them does nothing.
        /// </summary>
        public void Stop(MotorStates state)
        {
            switch (state)
            {
                case MotorStates.RampDown:
                    // Only one ramp runs at a time; the flag is volatile because the ramp runs on
                    // a pool thread. It is set before the start, so a second call does not start
                    // another ramp.
                    if (MotorPowerPercentage > 0 && !rampDownInProgress)
                    {
                        rampDownInProgress = true;
                        Task.Run(() => RampDownMotor(MotorPowerPercentage));
                    }
                    break;

                // Power is zeroed first, so the PWM duty is 0 before Braking changes the pins.
                // Zeroing from a nonzero duty also clears coasting, which lets Coasting below act.
                case MotorStates.Brake:
                    MotorPowerPercentage = 0;
                    Braking();
                    break;

                case MotorStates.Coast:
                    MotorPowerPercentage = 0;
                    Coasting();
                    break;
            }
        }

        /// <summary>
        /// Returns true only when the direction differs from the last one applied. Then it brakes,
        /// blocks the calling thread to let the motor settle, and sets the pins for the new
        /// direction.
        /// </summary>
        public bool SetDirection(MotorDirection motorDirection)
        {
            //change direction only when new dircetion detected

            if (motorDirectionOld != motorDirection)
            {
                motorDirectionOld = motorDirection;
                Stop(MotorStates.Brake);

                if ((MotorType == MotorTypes.stabTrimWheelsMotor) || (MotorType == MotorTypes.stabTrimWheelsWiperMotor))
                {
                    // The stabilizer trim types wait 350 ms and the others 100 ms, so any loop
                    // calling this stalls for that long on each reversal.
                    Thread.Sleep(350);
                }
                else Thread.Sleep(100);


                // A change to Stop brakes and waits but writes no direction pins, and still
                // returns true.
                switch (motorDirection)
                {
                    case MotorDirection.Foreward:
                        lock (Globals._pokeysReadWriteSyncLock)
                        {
                            if (SELDENO_ReadValues.PokeysSELDENODevice.Connected())
                            {
                                if (MotorType == MotorTypes.stabTrimWheelsWiperMotor)
                                {
                                    SELDENO_ReadValues.PokeysSELDENODevice.SetOutput(pokeysSetup.pokeysDirectionPin, true);  // In1
                                    SELDENO_ReadValues.PokeysSELDENODevice.SetOutput(pokeysSetup.pokeysDirectionINB_Pin, false);  // In2
                                }
                                else
                                {
                                    // Single-pin motors use low for Foreward and high for
                                    // Backward; the wiper motor uses the two-input pattern.
                                    SELDENO_ReadValues.PokeysSELDENODevice.SetOutput(pokeysSetup.pokeysDirectionPin, false);
                                }
                            }
                        }
                        break;

                    case MotorDirection.Backward:
                        lock (Globals._pokeysReadWriteSyncLock)
                        {
                            if (SELDENO_ReadValues.PokeysSELDENODevice.Connected())
                            {
                                if (MotorType == MotorTypes.stabTrimWheelsWiperMotor)
                                {
                                    SELDENO_ReadValues.PokeysSELDENODevice.SetOutput(pokeysSetup.pokeysDirectionPin, false);  // In1
                                    SELDENO_ReadValues.PokeysSELDENODevice.SetOutput(pokeysSetup.pokeysDirectionINB_Pin, true);  // In2
                                }
                                else
                                {
                                    SELDENO_ReadValues.PokeysSELDENODevice.SetOutput(pokeysSetup.pokeysDirectionPin, true);
                                }
                            }
                        }
                        break;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// With speedWithRamp each call moves the set point one unit toward targetSpeed, so going
        /// from 0 to 20 takes 20 calls. Without it the target is written at once.
        /// </summary>
        public void SetSpeed(float targetSpeed, MotorDirection motorDirection, bool speedWithRamp = false)
        {

            if (speedWithRamp)
            {
                SetDirection(motorDirection);
                if (realSpeed < targetSpeed)
                {
                    realSpeed = realSpeed + 1;
                }
                else
                {
                    // Targets at or below zero bring the set point down one unit per call until it
                    // reaches 0.
                    if (realSpeed > 0)
                    {
                        realSpeed = realSpeed - 1;
                    }
                    else
                    {
                        realSpeed = 0;
                    }
                }

                MotorPowerPercentage = realSpeed;
            }
            else
            {
                SetDirection(motorDirection);

                // For the wiper motor the direction inputs are written again on every call, even
                // when SetDirection made no change.
                if (MotorType == MotorTypes.stabTrimWheelsWiperMotor)
                {
                    lock (Globals._pokeysReadWriteSyncLock)
                    {
                        if (SELDENO_ReadValues.PokeysSELDENODevice.Connected())
                        {
                            switch (motorDirection)
                            {
                                case MotorDirection.Foreward:
                                    SELDENO_ReadValues.PokeysSELDENODevice.SetOutput(pokeysSetup.pokeysDirectionPin, true);  // In1
                                    SELDENO_ReadValues.PokeysSELDENODevice.SetOutput(pokeysSetup.pokeysDirectionINB_Pin, false);  // In2
                                    break;

                                case MotorDirection.Backward:
                                    SELDENO_ReadValues.PokeysSELDENODevice.SetOutput(pokeysSetup.pokeysDirectionPin, false);  // In1
                                    SELDENO_ReadValues.PokeysSELDENODevice.SetOutput(pokeysSetup.pokeysDirectionINB_Pin, true);  // In2
                                    break;
                            }
                        }
                    }
                }

                // The setter takes the magnitude and clamps it to the motor's limits.
                MotorPowerPercentage = (float)targetSpeed;

            }
        }
        /// <summary>
        /// One step of a ramp state machine, meant to be called each cycle with the remaining
        /// distance. Each call changes power by at most one unit.
        /// </summary>
        public void Run(uint distanceToGo, MotorDirection motorDirection)
        {
            if (SetDirection(motorDirection))
            {
                motorRunState = MotorStates.Brake;
            }

            // Distance thresholds: RampUp moves to RunFull only when power equals the maximum and
            // more than 500 counts remain, and RampUp or RunFull move to RampDown below 500. At
            // exactly 500 the state holds.
            switch (motorRunState)
            {
                case MotorStates.Brake:
                    if (distanceToGo > 0)
                    {
                        motorRunState = MotorStates.RampUp;
                    }
                    break;

                case MotorStates.RampUp:
                    MotorAccelerate = 1;
                    // Power reads back at the maximum only through the clamp branch of the setter,
                    // where the stored value equals the maximum.
                    if (MotorPowerPercentage == Globals.maxMotorSpeeds[pokeysSetup.pokeysMotorNo] && distanceToGo > 500)
                    {
                        motorRunState = MotorStates.RunFull;
                    }
                    else if (distanceToGo < 500)
                    {
                        motorRunState = MotorStates.RampDown;
                    }
                    break;

                case MotorStates.RunFull:
                    if (distanceToGo < 500)
                    {
                        motorRunState = MotorStates.RampDown;
                    }
                    break;

                // Deceleration stops at the minimum speed, so the motor creeps at that power until
                // the distance reaches 0 and the state returns to Brake.
                case MotorStates.RampDown:
                    if (MotorPowerPercentage > Globals.minMotorSpeeds[pokeysSetup.pokeysMotorNo])
                    {
                        MotorDecelerate = 1;
                    }
                    if (distanceToGo == 0)
                    {
                        motorRunState = MotorStates.Brake;
                    }
                    break;

                // Coast is never entered by Run itself.
                case MotorStates.Coast:
                    break;
            }
        }

        /// <summary>
        /// Proportional-integral control: error = target − current, with the integral accumulating
        /// error × Ki per call. The result is offset by the minimum speed and turned into a
        /// direction and a reached flag; a negative result means Foreward.
        /// </summary>
        public double Govenor(int target, int currentPosition, ref bool finalPositionReached, ref MotorDirection motorCondition, bool calibration = false)
        {
            double value = 0;

            double distanceToGo;
            bool speedIsZero = false;

            //Calibration only for stabiliser
            if (MotorType == MotorTypes.stabTrimWheelsMotor)
            {
                // For the stabilizer trim wheels, positions at or below 400 or at or above 3696
                // force zero output unless calibration is true, which lets calibration drive past
                // the normal range.
                if ((currentPosition <= 400) || (currentPosition >= 3696))
                {
                    if (!calibration)
                    {
                        sumOfDeviation = 0;
                        value = 0;
                        speedIsZero = true;
                    }
                    else
                    {
                        distanceToGo = target - currentPosition;

                        // Example for the stabilizer trim wheels (Kp 0.5, Ki ≈ 0.235, dead band
                        // 50): an error of 100 adds 23.5 to the integral, giving 50 + 23.5 = 73.5
                        // before the offset.
                        if (Math.Abs(distanceToGo) > deadBand)
                        {
                            sumOfDeviation = sumOfDeviation + (distanceToGo * Ki);
                            if (sumOfDeviation > maxILimit)
                            {
                                sumOfDeviation = maxILimit;
                            }

                            if (sumOfDeviation < -maxILimit)
                            {
                                sumOfDeviation = -maxILimit;
                            }

                            value = ((Kp * distanceToGo) + sumOfDeviation);
                            speedIsZero = false;
                        }
                        else
                        {
                            // Inside the dead band the integral is cleared, so motion after the
                            // next move starts with no stored integral.
                            sumOfDeviation = 0;
                            value = 0;
                            speedIsZero = true;
                        }
                    }
                }
                else
                {
                    distanceToGo = target - currentPosition;

                    if (Math.Abs(distanceToGo) > deadBand)
                    {
                        sumOfDeviation = sumOfDeviation + (distanceToGo * Ki);
                        if (sumOfDeviation > maxILimit)
                        {
                            sumOfDeviation = maxILimit;
                        }

                        if (sumOfDeviation < -maxILimit)
                        {
                            sumOfDeviation = -maxILimit;
                        }

                        value = ((Kp * distanceToGo) + sumOfDeviation);
                        speedIsZero = false;
                    }
                    else
                    {
                        sumOfDeviation = 0;
                        value = 0;
                        speedIsZero = true;
                    }
                }
            }
            else
            {
                // Example for a throttle (Kp 0.045, Ki 0, dead band 0): target 1000 and current
                // 800 give an error of 200 and an output of 9.
                distanceToGo = target - currentPosition;

                if (Math.Abs(distanceToGo) > deadBand)
                {
                    sumOfDeviation = sumOfDeviation + (distanceToGo * Ki);
                    if (sumOfDeviation > maxILimit)
                    {
                        sumOfDeviation = maxILimit;
                    }

                    if (sumOfDeviation < -maxILimit)
                    {
                        sumOfDeviation = -maxILimit;
                    }

                    value = ((Kp * distanceToGo) + sumOfDeviation);
                    speedIsZero = false;
                }
                else
                {
                    sumOfDeviation = 0;
                    value = 0;
                    speedIsZero = true;
                }
            }

            //add offset
            if (value >= 0)
            {
                // Zero counts as positive and gets the minimum added, so an output of 0 becomes
                // exactly the minimum and is classed as Stop below.
                value = value + Globals.minMotorSpeeds[pokeysSetup.pokeysMotorNo];
            }
            else
            {
                value = value - Globals.minMotorSpeeds[pokeysSetup.pokeysMotorNo];
            }

            // The magnitude is truncated to an integer before the test. For a throttle with
            // minimum 8, an error of 22 gives 8.99, which truncates to 8 and stops; 23 gives
            // 9.035, which truncates to 9 and drives.
            if ((uint)Math.Abs(value) <= Globals.minMotorSpeeds[pokeysSetup.pokeysMotorNo])
            {
                motorCondition = MotorDirection.Stop;
                if (MotorActivatedStopwatch.IsRunning)
                {
                    MotorActivatedStopwatch.Reset();
                }
                if (!MotorDeactivatedStopwatch.IsRunning)
                {
                    MotorDeactivatedStopwatch.Restart();
                }
            }
            else
            {
                // Negative outputs select Foreward and positive ones Backward, so the direction
                // follows the sign of target − current inverted.
                if (value < 0)
                {
                    motorCondition = MotorDirection.Foreward;
                }
                else
                {
                    motorCondition = MotorDirection.Backward;
                }

                // For motor types whose minimum the constructor sets (8 or more), every output
                // past the Stop test exceeds 7.5. Restart runs only when the watch is stopped, so
                // it keeps timing the whole active stretch.
                if (Math.Abs(value) > 7.5 && !MotorActivatedStopwatch.IsRunning)
                {
                    MotorActivatedStopwatch.Restart();
                }
                if (MotorDeactivatedStopwatch.IsRunning)
                {
                    MotorDeactivatedStopwatch.Reset();
                }
            }

            // Reached when the output is inside the minimum-speed band or the error is inside the
            // dead band.
            if (motorCondition == MotorDirection.Stop || speedIsZero == true)
            {
                finalPositionReached = true;
            }
            else
            {
                finalPositionReached = false;
            }

            return value;
        }
        /// <summary>
        /// Decides whether a person is moving the lever, by counting cycles where driving and
        /// measured motion disagree. It returns true once the counter passes the per-motor limit,
        /// and stops the motor when it does.
        /// </summary>
        public bool DetectUserInput(int target, int currentPosition, MotorDirection commandedDirectionOfGovenor, bool startMeasure)
        {
            bool motorUserControlled = false;
            int distanceToGo = Math.Abs(target - currentPosition);

            int uncommandedSpeedReached = 0;
            int motorErrorReached = 0;
            float uncommandedSpeedValue = 0;
            float motorErrorSpeedValue = 0;
            int motorErrorCountValue = 0;
            float motorActiveMinSpeed = 0;
            int motorErrorDistance = 0;
            // Only throttle and stabilizer trim wheel types get thresholds; for any other type all
            // limits stay 0.
            switch (MotorType)
            {
                case MotorTypes.throttle1Motor:
                case MotorTypes.throttle2Motor:
                    motorErrorCountValue = 6;
                    motorActiveMinSpeed = 7.5f;
                    uncommandedSpeedReached = 1500;
                    motorErrorReached = 1000;
                    uncommandedSpeedValue = 0.100f;
                    motorErrorSpeedValue = 10.0f;
                    motorErrorDistance = 65;
                    break;


                case MotorTypes.stabTrimWheelsMotor:
                    motorErrorCountValue = 10;
                    motorActiveMinSpeed = 20.0f;
                    uncommandedSpeedReached = 5000;
                    motorErrorReached = 5000;
                    uncommandedSpeedValue = 0.05f;
                    motorErrorSpeedValue = 0.1f;
                    motorErrorDistance = 0;
                    break;
            }

            // Counters only count while startMeasure is true; otherwise they and both watches are
            // reset below.
            if (startMeasure)
            {
                switch (commandedDirectionOfGovenor)
                {
                    case MotorDirection.Foreward:
                        uncommandedSpeedCounter = 0;

                        // Foreward is expected to bring a negative velocity. The counter rises
                        // when power is above the active minimum, velocity is not below
                        // −uncommandedSpeedValue, the motor has been driven longer than the time
                        // limit, and distance exceeds the error distance.
                        if (MotorPowerPercentage > motorActiveMinSpeed &&
                            MeasuredMotorVelocity > -uncommandedSpeedValue &&
                            MotorActivatedStopwatch.ElapsedMilliseconds > uncommandedSpeedReached)
                        {
                            if (distanceToGo > motorErrorDistance)
                            {
                                motorErrorCounter++;
                            }
                        }
                        else
                        {
                            // A cycle that does not meet the condition takes one off the counter,
                            // so short disagreements cancel out instead of adding up.
                            if (motorErrorCounter > 0)
                            {
                                motorErrorCounter--;
                            }
                        }
                        break;

                    case MotorDirection.Backward:

                        uncommandedSpeedCounter = 0;

                        // Mirror of the Foreward case: Backward is expected to bring a velocity of
                        // at least uncommandedSpeedValue.
                        if (MotorPowerPercentage > motorActiveMinSpeed &&
                            MeasuredMotorVelocity < uncommandedSpeedValue &&
                            MotorActivatedStopwatch.ElapsedMilliseconds > uncommandedSpeedReached)
                        {
                            if (distanceToGo > motorErrorDistance)
                            {
                                motorErrorCounter++;
                            }
                        }
                        else
                        {
                            if (motorErrorCounter > 0)
                            {
                                motorErrorCounter--;
                            }
                        }
                        break;

                    case MotorDirection.Stop:

                        motorErrorCounter = 0;

                        // While stopped, motion faster than motorErrorSpeedValue counts only after
                        // the motor has been off longer than motorErrorReached milliseconds.
                        if (Math.Abs(MeasuredMotorVelocity) > motorErrorSpeedValue &&
                            MotorDeactivatedStopwatch.ElapsedMilliseconds > motorErrorReached)
                        {
                            uncommandedSpeedCounter++;
                        }
                        else
                        {
                            if (uncommandedSpeedCounter > 0)
                            {
                                uncommandedSpeedCounter--;
                            }
                        }
                        break;
                }
                // Throttle example: seven matching Foreward cycles in a row (power 20, velocity
                // −0.05, watch past 1500 ms, distance 100) bring the counter to 7, which passes 6
                // and returns true.
                if (motorErrorCounter > motorErrorCountValue)
                {
                    if (MotorType == MotorTypes.stabTrimWheelsMotor)
                    {
                        File_io.WriteToLogFile("TrimWheel moved by user, commandedDirectionOfGovenor: " + commandedDirectionOfGovenor.ToString() +
                            "uncommandedSpeedC: " + uncommandedSpeedCounter.ToString() + "motorErrorC:" + motorErrorCounter.ToString() + "MotorPowerPercentage: " + MotorPowerPercentage.ToString() +
                            "MeasuredMotorVelocity: " + MeasuredMotorVelocity.ToString() + "MotorActivatedStopwatch: " + MotorActivatedStopwatch.ElapsedMilliseconds.ToString() + "MotorDeactivatedStopwatch: " + MotorDeactivatedStopwatch.ElapsedMilliseconds.ToString() + "distanceToGo" + distanceToGo.ToString());
                    }
                    // Counters and watches are cleared so that detection starts over from zero
                    // after the motor is stopped.
                    uncommandedSpeedCounter = 0;
                    motorErrorCounter = 0;

                    //First stop motor in a controlled manner
                    MotorPowerPercentage = 0;

                    if (MotorActivatedStopwatch.IsRunning)
                    {
                        MotorActivatedStopwatch.Reset();
                    }

                    if (MotorDeactivatedStopwatch.IsRunning)
                    {
                        MotorDeactivatedStopwatch.Reset();
                    }

                    motorUserControlled = true;
                }
            }
            else
            {
                // Resetting the watches here means a new measurement must run past the full time
                // limit again before any cycle counts.
                motorErrorCounter = 0;
                uncommandedSpeedCounter = 0;

                if (MotorActivatedStopwatch.IsRunning)
                {
                    MotorActivatedStopwatch.Reset();
                }

                if (MotorDeactivatedStopwatch.IsRunning)
                {
                    MotorDeactivatedStopwatch.Reset();
                }
            }

            // Reports the counts of this call to the debug window.
            string debugText = commandedDirectionOfGovenor.ToString() + " power: " + MotorPowerPercentage.ToString() + " velocity: " + MeasuredMotorVelocity.ToString() + " distanceToGo: " + distanceToGo.ToString();
            // Raised on every call, whether or not measuring, with the counters as they stand
            // after this call.
            OnDebugValueChanged(new TQDebugEventArgs
            {
                instanceNumber = MotorType,
                debugString1 = debugText,
                debugString2 = debugText,
                motorErrorCounter = motorErrorCounter,
                uncommandedSpeedCounter = uncommandedSpeedCounter,
                leverMovedByUser = motorUserControlled,
                TimeStamp = DateTime.Now
            });
            return motorUserControlled;
        }

        //uncorrected corrected output
        public int CorrectedPos(int rawResistorPos)
        {
            float fullScale = 0;
            // Maps the stored range onto 0 to 4095. The range is unsigned, so the maximum must not
            // be below the minimum; a zero range leaves fullScale at 0 and every output at 0.
            uint position = Globals.positionMaxValue[pokeysSetup.pokeysMotorNo] - Globals.positionMinValue[pokeysSetup.pokeysMotorNo];

            if (position > 0)
            {
                fullScale = 4095f / position;
            }

            uint offset = Globals.positionMinValue[pokeysSetup.pokeysMotorNo];

            // Example with 400 to 3695: the scale is 4095 / 3295 ≈ 1.243, so a raw 2000 becomes
            // 1600 × 1.243 ≈ 1988, and a raw 300 clamps to 0 before scaling.
            rawResistorPos = rawResistorPos - (int)(offset);

            if (rawResistorPos < 0)
            {
                rawResistorPos = 0;
            }
            rawResistorPos = (int)(rawResistorPos * fullScale);

            // Readings above the maximum scale past 4095 and are capped there.
            if (rawResistorPos > 4095)
            {
                rawResistorPos = 4095;
            }
            return rawResistorPos;
        }

        public void SetPIDParameters(double Kp, double Ki, double Kd)
        {
            // Any negative gain makes the whole call return with no change to the current gains.
            if (Kp < 0 || Ki < 0 || Kd < 0) return;

            double SampleTimeInS = sampleRate;
            this.Kp = Kp;
            // The integral gain is multiplied and the derivative gain divided by the sample time
            // (0.04 s); Govenor uses these gains.
            this.Ki = Ki * SampleTimeInS;
            // Example: Ki 2 and Kd 0.4 become 0.08 and 10 at the 0.04 s sample time.
            this.Kd = Kd / SampleTimeInS;
        }
        public void SetSampleTime(int NewSampleTime)
        {
            if (NewSampleTime > 0)
            {
                // Example: going from 40 to 20 ms gives ratio 0.5, which halves Ki and doubles Kd
                // so the per-second gains stay the same. Only this instance's gains are rescaled,
                // while govenorCycleTime is static and shared.
                double ratio = (double)NewSampleTime / govenorCycleTime;
                Ki *= ratio;
                Kd /= ratio;
                govenorCycleTime = NewSampleTime;
            }
        }

        /// <summary>
        /// Runs on a pool thread when started by Stop, stepping power down by 5 every 50 ms and
        /// then braking. The flag is set here too, so direct calls mark the ramp as running.
        /// </summary>
        public void RampDownMotor(float initialSpeed)
        {
            Console.WriteLine("Ramping down from: " + MotorPowerPercentage.ToString());

            rampDownInProgress = true;
            // The loop ends when the stored power reads 0. Throttle example starting from 22:
            // writes of 17, 12 and 7 store 9, 4 and 0, so the loop ends after three steps, about
            // 150 ms.
            while (MotorPowerPercentage > 0)
            {
                initialSpeed -= 5;
                MotorPowerPercentage = initialSpeed;
                Console.Write(" " + MotorPowerPercentage.ToString());
                System.Threading.Thread.Sleep(50);
            }
            // Braking after the ramp leaves the motor held instead of coasting, and clearing the
            // flag afterwards lets Stop start a new ramp.
            Braking();
            rampDownInProgress = false;
        }

        #endregion Operations

        #region Events

        /// <summary>
        /// Handlers run synchronously on the thread calling DetectUserInput, so a slow handler
        /// delays the control loop.
        /// </summary>
        protected virtual void OnDebugValueChanged(TQDebugEventArgs e)
        {
            DebugValueChanged?.Invoke(this, e);
        }

        #endregion Events
    }
}
