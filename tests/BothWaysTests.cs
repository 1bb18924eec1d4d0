using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using PoKeysDevice_DLL;
using Xunit;
using AV = JalsaTor.SELDENO_ReadValues.AnalogValueEnum;
using AddOn = JalsaTor.Globals.AddOnTypeEnum;
using Suite = JalsaTor.Globals.AvionicsTypeEnum;

using static JalsaTor.Tests.WorkDir;

namespace JalsaTor.Tests
{
    /// <summary>
    /// The quadrant (the stand-in board opened behind the serial check, OpenQuadrant) and the simulator (an offsets
    /// file, the datagram to the flight deck, the ProSim737 queue), both ways: through the poll loop's pass and the
    /// simulator link's fast tick.
    /// </summary>
    public class BothWaysTests
    {
        static BothWaysTests()
        {
            RuntimeHelpers.RunClassConstructor(typeof(SELDENO_ReadValues).TypeHandle);
        }

        // The hand on the quadrant, a step at a time: raw inputs (the throttles, speed brake and trim wheel read
        // 4095 minus them) and switches (7 and 9 the stab trim main elec and autopilot switches).
        static readonly (string step, Action<PoKeysDevice> hand)[] Hand =
        {
            ("throttles", Analog(4095 - 1000, AV.ThrottleLever1Value, AV.ThrottleLever2Value)),
            ("idle", Analog(4095, AV.ThrottleLever1Value, AV.ThrottleLever2Value)),
            ("reversers", Analog(2000, AV.ReverserLever1Value, AV.ReverserLever2Value)),
            ("stowed", Analog(0, AV.ReverserLever1Value, AV.ReverserLever2Value)),
            ("armed", Analog(4095 - 500, AV.SpoilerLeverValue)),
            ("up", Analog(4095 - 3500, AV.SpoilerLeverValue)),
            ("down", Analog(4095, AV.SpoilerLeverValue)),
            ("flaps", Analog(1000, AV.FlapsLeverValue)),
            ("trim", Analog(1000, AV.StabtrimWheelValue)),
            ("brake", Switch(true, 0)),
            ("toga", Switch(true, 1)),
            ("a/t off", Switch(true, 3)),
            ("cut-off", Switch(true, 5, 6)),
            ("normal", Switch(true, 7, 9)),
            ("cutout", Switch(false, 7, 9)),
            ("horn", Switch(true, 8)),
        };

        static Action<PoKeysDevice> Analog(int raw, params AV[] channels) => board => Array.ForEach(channels, channel => board.AnalogInputs[(int)channel] = raw);
        static Action<PoKeysDevice> Switch(bool on, params int[] inputs) => board => Array.ForEach(inputs, input => board.DigitalInputs[input] = on);

        [Fact]
        public void LeversAndSwitchesReachEachSimulatorAsWritten()
        {
            // Suite, add-on, flight deck link, lever type Offset (user offsets 0x66C0, 0x66C2); what the simulator
            // got at each step (offsets and datagram fields that changed, ProSim737 lines sent).
            const string Levers = "throttles: 88C=4000 924=4000 | idle: 88C=0 924=0 | reversers: 88C=-3000 924=-3000 | stowed: 88C=0 924=0 | ";
            const string Brakes = "armed: BCC=1 | up: BCC=0 BD0=14000 | down: BD0=0 | ", Brakes8 = "armed: BD0=4800 | up: BD0=14000 | down: BD0=0 | ";
            const string Switches = "brake: BC8=32767 | toga: 80C=1 7DC=1 7E4=1 | a/t off: 80C=0 7DC=0 7E4=0 810=0 | cut-off: 890=0 928=0";
            var cases = new (Suite suite, AddOn addOn, bool deck, bool offsets, string got)[]
            {
                (Suite.None, AddOn.None, false, false, Levers + Brakes + "flaps: BDC=4095 | trim: BB0=7084 | " + Switches),
                (Suite.None, AddOn.JetstreamProSim737, false, false, Levers + Brakes + "flaps: BDC=4095 | trim: BB0=10413 | " + Switches),
                (Suite.None, AddOn.IFly, false, false, Levers + Brakes + "flaps: 9400=608 | trim: BB0=12613 | brake: BC8=32767 | toga: 9400=234 | a/t off: 9400=233 | cut-off: 9400=514 | normal: 9400=598 | cutout: 9400=599"),
                (Suite.None, AddOn.PMDG737, false, false, Levers + Brakes8 + "trim: BB0=10010 | brake: BC8=32767"),
                (Suite.None, AddOn.X_737, false, false, Levers + Brakes + "flaps: BDC=4095 | trim: BB0=10413 | brake: BC8=32767 | toga: 80C=1 | a/t off: 80C=0 810=0 | cut-off: 890=0 928=0"),
                (Suite.None, AddOn.IXEG737, false, false, Levers + Brakes + "flaps: BDC=4095 | trim: BB0=11153 | brake: BC8=32767 | toga: 80C=1 | a/t off: 810=0 | cut-off: 890=0 928=0"),
                (Suite.ProSim737, AddOn.None, false, false, "throttles: A_THROTTLE_RIGHT=62 A_THROTTLE_LEFT=62 | idle: A_THROTTLE_RIGHT=0 A_THROTTLE_LEFT=0 | reversers: A_THROTTLE_REVERSE_RIGHT=125 A_THROTTLE_REVERSE_LEFT=125 | stowed: A_THROTTLE_REVERSE_RIGHT=0 A_THROTTLE_REVERSE_LEFT=0 | armed: A_SPEEDBRAKE=1 | up: A_SPEEDBRAKE=201 | down: A_SPEEDBRAKE=0 | flaps: S_THROTTLE_FLAP=2 | trim: BB0=6466 | brake: S_MIP_PARKING_BRAKE=On | toga: S_THROTTLE_TOGA=Pushed | a/t off: S_THROTTLE_AT_DISENGAGE_2=Pushed A_THROTTLE_LEFT=0 A_THROTTLE_RIGHT=0 | cut-off: S_THROTTLE_FUEL_CUTOFF1=Cutoff S_THROTTLE_FUEL_CUTOFF2=Cutoff | normal: S_THROTTLE_STAB_TRIM_ELEC=Normal S_YOKE_AP_DISCONNECT_CAPT=Normal S_THROTTLE_STAB_TRIM_AP=Normal | cutout: S_THROTTLE_STAB_TRIM_ELEC=Cutout S_YOKE_AP_DISCONNECT_CAPT=Normal S_THROTTLE_STAB_TRIM_AP=Cutout | horn: S_THROTTLE_GEAR_WARNING_CUTOUT=Pushed"),
                (Suite.SimAvionics, AddOn.None, false, false, "throttles: 52FA=4000 52FC=4000 | idle: 52FA=0 52FC=0 | reversers: 52DA=-6400 52DC=-6400 | stowed: 52DA=0 52DC=0 | " + Brakes8 + "flaps: BDC=4095 | trim: BB0=12171 | brake: BC8=32767 | toga: 53FE=567 | a/t off: 53FE=563 | cut-off: 53FE=844 | horn: 53FE=1090"),
                (Suite.ProjectMagenta, AddOn.None, false, false, Levers + Brakes8 + "flaps: BDC=4095 | trim: BB0=16383 | brake: BC8=32767 | toga: 50A=1 | a/t off: 50A=4 | cut-off: 890=0 928=0 561A=3"),
                (Suite.None, AddOn.None, true, false, "throttles: ThrottleLever1Position=4000 ThrottleLever2Position=4000 | idle: ThrottleLever1Position=0 ThrottleLever2Position=0 | reversers: ReverserLever1Position=2000 ReverserLever2Position=2000 | stowed: ReverserLever1Position=0 ReverserLever2Position=0 | armed: SpoilerLeverPosition=4800 | up: SpoilerLeverPosition=14000 | down: SpoilerLeverPosition=0 | flaps: FlapsLeverCommand=4095 | trim: StabilizerTrimIndicatorPosition=9534 | brake: ParkingBrakeCommand=True | toga: TOGA_Command=True | a/t off: AutothrottleDisconnectCommand=True | cut-off: FuelCutoffLever1Command=True FuelCutoffLever2Command=True | cutout: StabTrimMainElecCmd=True StabTrimAutopilotCmd=True | horn: HornCutoutCommand=True"),
                (Suite.None, AddOn.None, false, true, "throttles: 66C0=4000 66C2=4000 | idle: 66C0=0 66C2=0 | reversers: 66C0=-6400 66C2=-6400 | stowed: 66C0=0 66C2=0 | " + Brakes + "flaps: BDC=4095 | trim: BB0=7084 | " + Switches),
            };
            using (Cockpit c = new Cockpit())
            {
                foreach (var test in cases)
                {
                    c.Rest();
                    Globals.AvionicsType = test.suite;
                    Globals.AddOnType = test.addOn;
                    Globals.cyrirexUDP_InterfaceActive = test.deck;
                    Globals.ThrottleLever1Type = Globals.ThrottleLever2Type = test.offsets ? Globals.ControlTypeEnum.Offset : Globals.ControlTypeEnum.Auto;
                    Globals.throttleLever1Offset = 0x66C0; Globals.throttleLever2Offset = 0x66C2;
                    Globals.onGroundStatus = true;
                    c.Write(0x0810, 1, 4); c.Write(0x0890, 16383, 2); c.Write(0x0928, 16383, 2);    // A/T armed, engines running
                    c.Got();
                    List<string> got = Hand.Select(step => { step.hand(c.Board); c.Poll(); return step.step + ": " + c.Got(); }).ToList();
                    Assert.Equal(test.suite + " " + test.addOn + " " + test.got, test.suite + " " + test.addOn + " " + string.Join(" | ", got.Where(sent => !sent.EndsWith(": "))));
                }

                // The parking brake set, then the speed brake moved: the brake offset and its lamp stay as the switch set them.
                c.Rest();
                c.Tick();       // the lamp off: it is written on a change
                Globals.AvionicsType = Suite.None; Globals.AddOnType = AddOn.None; Globals.ThrottleLever1Type = Globals.ThrottleLever2Type = Globals.ControlTypeEnum.Auto;
                Globals.cyrirexUDP_InterfaceActive = Globals.aircraftEngergizingStateInfluencesPB_Light = false;
                foreach (string name in new[] { "brake", "armed", "up", "down" })
                {
                    Hand.First(step => step.step == name).hand(c.Board); c.Poll(); c.Tick();
                    Assert.True(c.Read(0x0BC8, 2) == 32767 && c.Board.Outputs[36], name);
                }
            }
        }

        [Fact]
        public void SimulatorDrivesLeversTrimWheelAndLamps()
        {
            using (Cockpit c = new Cockpit())
            {
                MotorLever throttle1 = new MotorLever(c.Board, 5, 22, 24, 4), throttle2 = new MotorLever(c.Board, 4, 23, 29, 4), wheel = new MotorLever(c.Board, 2, 27, 28, 10);
                Globals.manualThrottleDisconnectsAutothrottleOption = Globals.manualTrimDisconnectsAutopilotOption = true;

                // Lamps (parking brake, fire 1 and 2, decals; the brake lamp is written on a change): brake set and
                // released, set, engines on fire, battery on; then the lamp tied to the battery, battery off, fires out.
                Globals.aircraftEngergizingStateInfluencesPB_Light = false;
                c.Write(0x0BC8, 32767, 2); c.Tick();
                c.Write(0x0BC8, 0, 2); c.Tick();
                Assert.False(c.Board.Outputs[36]);
                c.Write(0x0BC8, 32767, 2); c.Write(0x3366, 3, 4); c.Write(0x3102, 1, 1);
                c.Tick();
                Assert.Equal(new[] { true, true, true, true }, new[] { 36, 10, 11, 37 }.Select(pin => c.Board.Outputs[pin]));
                Globals.aircraftEngergizingStateInfluencesPB_Light = true;
                c.Write(0x3366, 0, 4); c.Write(0x3102, 0, 1);
                c.Tick();
                Assert.Equal(new[] { false, false, false, false }, new[] { 36, 10, 11, 37 }.Select(pin => c.Board.Outputs[pin]));
                c.Write(0x0BC8, 0, 2);

                // A/T engaged in the air (armed, speed hold): the motors take the levers to 3000 and 2000.
                c.Write(0x0810, 1, 4); c.Write(0x07DC, 1, 4); c.Write(0x088C, 12000, 2); c.Write(0x0924, 8000, 2);
                Assert.True(c.Fly(30, () => Math.Abs(throttle1.Reading - 3000) < 60 && Math.Abs(throttle2.Reading - 2000) < 60, throttle1, throttle2));

                // A hand holds lever 1 as the A/T moves it on: in the air that suspends the A/T, the motors let go.
                throttle1.Held = true;
                c.Write(0x088C, 14000, 2);
                Assert.True(c.Fly(15, () => SELDENO_ReadValues.SuspendAutoThrottle, throttle1, throttle2));
                Assert.Equal(new uint[] { 0, 0 }, new[] { c.Board.PWMDuty[5], c.Board.PWMDuty[4] });
                throttle1.Held = false;

                // A/P engaged: the wheel stays while trim is inhibited, then follows the simulator's trim to 2800; held
                // as the trim moves on, it disconnects the A/P (0x07BC written 0). The stab trim autopilot switch is
                // put to normal (input 9 on): in cutout the poll disconnects the A/P each pass.
                c.Board.DigitalInputs[9] = true;
                c.Write(0x07BC, 1, 4); c.Write(0x0BC2, 3237, 2);
                Globals.autopilotTrimInhibit = true;
                c.Fly(0.5, () => false, wheel);
                Assert.Equal(2048, wheel.Reading);
                Globals.autopilotTrimInhibit = false;
                Assert.True(c.Fly(15, () => Math.Abs(SELDENO_ReadValues.StabTrimWheels.CorrectedPos(wheel.Reading) - 2800) < 60, wheel));
                wheel.Held = true;
                c.Write(0x0BC2, -2369, 2);
                Assert.True(c.Fly(20, () => c.Read(0x07BC, 4) == 0, throttle1, throttle2, wheel));
                wheel.Held = false;

                // 7 s after the hand the suspension ends and lever 1 goes on to 3500.
                Assert.True(c.Fly(20, () => !SELDENO_ReadValues.SuspendAutoThrottle && Math.Abs(throttle1.Reading - 3500) < 60, throttle1, throttle2, wheel));

                // On the ground a hand on lever 2 disconnects the A/T; the levers' positions go to the simulator.
                c.Write(0x0366, 1, 2);
                throttle2.Held = true;
                c.Write(0x0924, 12000, 2);
                Assert.True(c.Fly(15, () => c.Read(0x0810, 4) == 0, throttle1, throttle2, wheel));
                Assert.InRange(c.Read(0x088C, 2), 4 * 3400, 4 * 3600);
                Assert.InRange(c.Read(0x0924, 2), 4 * 1900, 4 * 2100);
            }
        }

        [Fact]
        public void SupervisionLocksDetentAndReversersAndMovesTheSpeedBrake()
        {
            using (Cockpit c = new Cockpit(serialType: 2))     // Pro: reverser switches and locks
            {
                // Flight detent lock on output 30, reverser locks on 32 (stage 1) and 33 (stage 2); speed brake motor
                // on PWM 3, direction pin 25 high to deploy.
                c.Write(0x31E4, 300 << 16, 4);                  // 300 m up
                c.Tick();
                Assert.False(c.Board.Outputs[30] || c.Board.Outputs[32]);
                c.Board.AnalogInputs[(int)AV.SpoilerLeverValue] = 4095 - 500;   // armed
                c.Poll();
                c.Write(0x31E4, 10 << 16, 4);                   // below 50 ft
                c.Tick();
                Assert.True(c.Board.Outputs[32]);
                Assert.False(c.Board.Outputs[30]);

                c.Write(0x0366, 1, 2);                          // touchdown
                c.Tick();
                Stopwatch landed = Stopwatch.StartNew();
                Assert.True(c.Board.Outputs[30]);
                Assert.Equal(400000u, c.Board.PWMDuty[3]);
                Assert.True(c.Board.Outputs[25]);

                c.Board.DigitalInputs[34] = true;               // left reverser switch: stage 2 after 1.5 s
                Stopwatch reverser = Stopwatch.StartNew();
                Assert.True(c.Fly(10, () => c.Board.Outputs[33]));
                Assert.True(reverser.ElapsedMilliseconds >= 1400);
                c.Board.DigitalInputs[34] = false;
                c.Fly(0, () => false);
                Assert.False(c.Board.Outputs[33]);

                // The speed brake up, thrust on: it is retracted, not before 5 s after touchdown.
                c.Board.AnalogInputs[(int)AV.SpoilerLeverValue] = 4095 - 3500;
                c.Board.AnalogInputs[(int)AV.ThrottleLever1Value] = 4095 - 1000;
                Assert.True(c.Fly(20, () => c.Board.PWMDuty[3] == 400000 && !c.Board.Outputs[25]));
                Assert.True(landed.ElapsedMilliseconds >= 5000);
            }
        }

        [Fact]
        public void JoystickTrimButtonsRunTheWheelAsTheYokeSwitchDoes()
        {
            Guid yoke = Guid.NewGuid();
            DevicesFile devices = null;
            // Trim by Button (up 3, down 4) in the settings file, so the main window starts capturing the yoke.
            using (Cockpit c = new Cockpit(beforeForm: () =>
            {
                devices = new DevicesFile();
                devices.Write("Yoke;" + yoke + ";");
                Globals.TrimType = Globals.ControlTypeEnum.Button;
                Globals.joystickGuid = yoke;
                Globals.trimUpButton = 3; Globals.trimDownButton = 4;
                Globals.trimOffset = 0x9093; Globals.trimUpValue = 2; Globals.trimDownValue = 1;
                Globals.XmlConfigFile.WriteToXML();
            }))
            using (devices)
            {
                try
                {
                    Globals.aircraftEngergizingStateInfluencesTrim = false;
                    c.Board.DigitalInputs[7] = true;            // stab trim main elec normal
                    c.Poll();
                    // up, down, off: the buttons held, then the yoke switch's byte in Auto mode
                    var sources = new (Globals.ControlTypeEnum mode, Action<int> trim)[]
                    {
                        (Globals.ControlTypeEnum.Button, held => devices.Write("Yoke;" + yoke + ";" + (held == 2 ? "3" : held == 1 ? "4" : ""))),
                        (Globals.ControlTypeEnum.Auto, held => c.Write(0x9093, held, 1)),
                    };
                    foreach (var source in sources)
                    {
                        Globals.TrimType = source.mode;
                        // the trim motor (PWM 2, direction pin 27 high backward) at 80 after its slow start, and the lamps
                        source.trim(2);
                        Assert.True(c.Fly(10, () => c.Board.PWMDuty[2] == 80 * 5000 && c.Board.Outputs[27] && Globals.noseUpTrimLED), source.mode + " up");
                        source.trim(1);
                        Assert.True(c.Fly(10, () => c.Board.PWMDuty[2] == 80 * 5000 && !c.Board.Outputs[27] && Globals.noseDownTrimLED), source.mode + " down");
                        source.trim(0);
                        Assert.True(c.Fly(10, () => c.Board.PWMDuty[2] == 0 && !Globals.noseUpTrimLED && !Globals.noseDownTrimLED), source.mode + " off");
                    }
                }
                finally
                {
                    WorkDir.Field<JoystickInterface>(c.Form, "JoystickInput").StopCapture();
                }
            }
        }
    }

    /// <summary>
    /// A motor moving its lever: from speed 10 (PWM duty / 5000) the raw input moves speed / slowness a pass, down
    /// (the reading, 4095 minus it, up) with the direction pin high (backward). A held lever does not move.
    /// </summary>
    sealed class MotorLever
    {
        readonly PoKeysDevice board;
        readonly int motor, directionPin, enablePin, slowness;
        public bool Held;

        public MotorLever(PoKeysDevice board, int motor, int directionPin, int enablePin, int slowness)
        {
            this.board = board; this.motor = motor; this.directionPin = directionPin; this.enablePin = enablePin; this.slowness = slowness;
        }

        public int Reading => 4095 - board.AnalogInputs[motor];

        public void Move()
        {
            int speed = (int)(board.PWMDuty[motor] / 5000);
            if (!Held && board.Outputs[enablePin] && speed >= 10)
                board.AnalogInputs[motor] = Math.Max(0, Math.Min(4095, board.AnalogInputs[motor] + (board.Outputs[directionPin] ? -1 : 1) * speed / slowness));
        }
    }

    /// <summary>
    /// The main window (not shown) in a fresh working directory, the board open (V3 or Pro), calibrated; an
    /// offsets file as the simulator (FSX), linked through Globals.Fsuipc; Globals and the value statics of the
    /// quadrant and simulator code kept and put back.
    /// </summary>
    sealed class Cockpit : IDisposable
    {
        public readonly JalsaTor Form;
        public readonly SELDENO_ReadValues Tq;
        public readonly PoKeysDevice Board;
        readonly FsInterface fs;
        readonly string offsets, oldOffsets = Environment.GetEnvironmentVariable(FsuipcSdk.Fsuipc.OffsetsFileVariable);
        readonly WorkDir dir = new WorkDir();
        readonly GlobalsKept globals = new GlobalsKept();
        readonly Dictionary<FieldInfo, object> statics = new Dictionary<FieldInfo, object>();
        readonly Dictionary<string, string> seen = new Dictionary<string, string>();
        readonly FieldInfo deck = typeof(SELDENO_ReadValues).GetField("udpDatagramToFlightdeck", BindingFlags.Static | BindingFlags.NonPublic);

        public Cockpit(int serialType = 0, Action beforeForm = null)
        {
            foreach (Type type in new[] { typeof(SELDENO_ReadValues), typeof(FsInterface) })
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (field.FieldType.IsValueType && !field.IsLiteral && !field.IsInitOnly)
                        statics[field] = field.GetValue(null);
            offsets = Path.Combine(dir.Path, "offsets.bin");
            File.WriteAllBytes(offsets, new byte[65536]);
            Environment.SetEnvironmentVariable(FsuipcSdk.Fsuipc.OffsetsFileVariable, offsets);
            beforeForm?.Invoke();
            Form = new JalsaTor(new string[0]);
            IntPtr handle = Form.Handle;    // Invoke needs the window; it is not shown, so nothing else starts
            Tq = WorkDir.Field<SELDENO_ReadValues>(Form, "TQInterface");
            fs = WorkDir.Field<FsInterface>(Form, "FSInterface");
            Board = OpenQuadrant.Open(Tq, serialType);
            int result = 0;
            Globals.Fsuipc.FSUIPC_Initialization();
            Globals.Fsuipc.FSUIPC_Open(0, ref result);
            Globals._fsType = Globals.FsEnumType.FSX;
            Globals._seldenoCalibrated = true;
            // What other tests' simulators and hands left: nothing yet.
            foreach (string name in new[] { "reverser1Active", "reverser2Active", "autoThrottleSuspended" })
                typeof(SELDENO_ReadValues).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
            Globals.autoThrottleActive = Globals.autoThrottleActiveTMP = Globals.autopilotEngagementStatus = Globals.onGroundStatus = false;
            Globals.aircraftIsBelow50Feet = Globals.simIsPaused = Globals.externalControlActive = false;
            Globals.cyrirexUDP_InterfaceActive = Globals.tqNG_UDP_InterfaceActive = false;
            Rest();
        }

        /// <summary>
        /// Levers idle, stowed and down, wheel mid (moved there: Globals get its position only on a move), switches
        /// off, read unlinked (nothing sent); then linked to a simulator with offsets 0, empty datagram and queue.
        /// </summary>
        public void Rest()
        {
            Globals._simConnected = false;
            new[] { 0, 0, 1947, 4095, 4095, 4095, 0 }.CopyTo(Board.AnalogInputs, 0);
            Array.Clear(Board.DigitalInputs, 0, 64);
            Poll();
            Board.AnalogInputs[(int)AV.StabtrimWheelValue] = 2047;
            Poll();
            Globals._simConnected = true;
            while (Globals.proSimWriteQueue.TryDequeue(out string line)) { }
            deck.SetValue(null, Activator.CreateInstance(deck.FieldType));
            File.WriteAllBytes(offsets, new byte[65536]);
            seen.Clear();
        }

        // Passes of the poll loop, enough for the readings' filters to settle.
        public void Poll(int passes = 15)
        {
            for (int i = 0; i < passes; i++)
                Assert.True(OpenQuadrant.Poll(Tq));
        }

        // One fast tick of the simulator link: the simulator's values to the quadrant.
        public void Tick()
        {
            WorkDir.Call(fs, "uipc_fast_Tick");
        }

        // The levers move, a poll pass and a tick run, until the condition holds or the seconds pass.
        public bool Fly(double seconds, Func<bool> until, params MotorLever[] levers)
        {
            Stopwatch flying = Stopwatch.StartNew();
            do
            {
                foreach (MotorLever lever in levers)
                    lever.Move();
                Poll(1);
                Tick();
                Application.DoEvents();
                Thread.Sleep(10);
                if (until())
                    return true;
            }
            while (flying.Elapsed.TotalSeconds < seconds);
            return false;
        }

        public int Read(int offset, int size)
        {
            byte[] sim = File.ReadAllBytes(offsets);
            return size == 1 ? sim[offset] : size == 2 ? BitConverter.ToInt16(sim, offset) : BitConverter.ToInt32(sim, offset);
        }

        public void Write(int offset, int value, int size)
        {
            using (FileStream sim = new FileStream(offsets, FileMode.Open, FileAccess.Write, FileShare.ReadWrite))
            {
                sim.Seek(offset, SeekOrigin.Begin);
                sim.Write(BitConverter.GetBytes(value), 0, size);
            }
        }

        // The offsets the quadrant writes, with their sizes.
        static readonly (int offset, int size)[] Watched =
        {
            (0x088C, 2), (0x0924, 2), (0x52FA, 2), (0x52FC, 2), (0x52DA, 2), (0x52DC, 2), (0x66C0, 2), (0x66C2, 2),
            (0x0BC4, 4), (0x0BC8, 4), (0x0BCC, 4), (0x0BD0, 4), (0x0BDC, 4), (0x0BB0, 2), (0x080C, 4), (0x07DC, 4), (0x07E4, 4), (0x0810, 4),
            (0x0890, 2), (0x0928, 2), (0x561A, 1), (0x53FE, 4), (0x050A, 2), (0x9400, 2),
        };

        // What the simulator got since the last call: watched offsets and datagram fields (after its header)
        // that changed, and the ProSim737 lines sent, the last value of each name.
        public string Got()
        {
            List<KeyValuePair<string, string>> now = Watched.Select(w => new KeyValuePair<string, string>(w.offset.ToString("X"), Read(w.offset, w.size).ToString())).ToList();
            object datagram = deck.GetValue(null);
            foreach (FieldInfo field in deck.FieldType.GetFields().Skip(6))
                now.Add(new KeyValuePair<string, string>(field.Name, Convert.ToString(field.GetValue(datagram))));
            List<string> got = new List<string>();
            foreach (var value in now)
            {
                if (seen.TryGetValue(value.Key, out string old) && old != value.Value)
                    got.Add(value.Key + "=" + value.Value);
                seen[value.Key] = value.Value;
            }
            List<string[]> lines = new List<string[]>();
            while (Globals.proSimWriteQueue.TryDequeue(out string line))
                lines.Add(line.Split('=').Select(part => part.Trim()).ToArray());
            foreach (string name in lines.Select(line => line[0]).Distinct())
                got.Add(name + "=" + lines.Last(line => line[0] == name)[1]);
            return string.Join(" ", got);
        }

        public void Dispose()
        {
            try
            {
                OpenQuadrant.Close(Tq);
                Globals.Fsuipc.FSUIPC_Close();
                while (Globals.proSimWriteQueue.TryDequeue(out string line)) { }
                Form.Dispose();
            }
            finally
            {
                foreach (var field in statics)
                    field.Key.SetValue(null, field.Value);
                Environment.SetEnvironmentVariable(FsuipcSdk.Fsuipc.OffsetsFileVariable, oldOffsets);
                globals.Dispose();
                dir.Dispose();
            }
        }
    }
}
