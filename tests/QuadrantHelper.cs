using System;
using PoKeysDevice_DLL;

namespace JalsaTor.Tests
{
    /// <summary>
    /// The quadrant opened behind the serial-number check. SELDENO_ReadValues.Open() accepts a board only when its
    /// serial is registered, and none is, so it never opens the stand-in board; and the poll loop (PollSELDENOValues)
    /// keeps its state in a local variable, so it stays in Init. Open() below does what Open() does once a serial is
    /// accepted, and Poll() does one pass of the loop's Run state, each through the program's own methods.
    /// Use:
    ///     PoKeysDevice board = OpenQuadrant.Open(tq);    // tq: the SELDENO_ReadValues in use, e.g. the main form's TQInterface
    ///     board.AnalogInputs[...] = ...;                   // the hand on the levers
    ///     OpenQuadrant.Poll(tq);                           // every 40 ms, as the loop does; false once the board is lost
    ///     OpenQuadrant.Close(tq);
    /// </summary>
    static class OpenQuadrant
    {
        /// <summary>
        /// serialType is the type Open() finds for a registered serial: 0 V3, 1 V4, 2 Pro. The board's identity is
        /// the stand-in's (set board.Serial first to play another serial); address is the one discovery would find.
        /// </summary>
        public static PoKeysDevice Open(SELDENO_ReadValues tq, int serialType = 0, string address = "127.0.0.1")
        {
            PoKeysDevice board = SELDENO_ReadValues.PokeysSELDENODevice;
            int id = 0, versionMajor = 0, versionMinor = 0;

            Globals.serialIsProVariant = serialType == 2;
            Globals.serialWithWiperMotor = serialType != 0;
            SELDENO_ReadValues.StabTrimWheels = new DC_motorController(serialType == 0 ? DC_motorController.MotorTypes.stabTrimWheelsMotor : DC_motorController.MotorTypes.stabTrimWheelsWiperMotor);
            Globals.XmlConfigFile.ReadFromXML();
            bool connected = Globals.tcpIpConnectionSettings == Globals.TCP_IP_ConnectionSettings.UDP
                ? board.ConnectToNetworkDevice(address)
                : board.ConnectToDevice(board.Serial, 2);
            if (!connected)
                throw new InvalidOperationException("the stand-in board did not connect");

            board.GetDeviceIDEx(ref id, ref versionMajor, ref versionMinor);
            Globals.specialSerial = id;
            Globals.pokeysFirmwareNumber = board.GetDeviceFirmwareVersionString();
            Globals.pokeysSerialNumber = Convert.ToString(id);
            Globals.pokeysEthernetAddress = address;
            Globals.pokeysVersionNumber = versionMajor + "." + versionMinor;
            if (!(bool)WorkDir.Call(tq, "ConfigurePokeysPins"))
                throw new InvalidOperationException("pin set-up failed");
            SELDENO_ReadValues._SELDENOPokeysIsConnected = true;
            // The pin set-up leaves the direction pins low (forward), as the motor controllers expect at program
            // start; in a test process they may remember another direction from an earlier test.
            foreach (DC_motorController motor in new[] { SELDENO_ReadValues.Throttle1Lever, SELDENO_ReadValues.Throttle2Lever, SELDENO_ReadValues.SpoilerLever })
                motor.SetSpeed(0, DC_motorController.MotorDirection.Foreward);
            return board;
        }

        /// <summary>
        /// One pass of the Run state (without the TQ NG, AMST and periodic resync branches): the ping, which retries
        /// a lost board and after its counted failures gives up; then the reads that raise the value events. On a
        /// failed ping the Stop state's work is done and false returned.
        /// </summary>
        public static bool Poll(SELDENO_ReadValues tq)
        {
            bool pingFailed = !(bool)WorkDir.Call(tq, "ThrottlePing", (uint)0);
            Globals._seldenoInitialised = true;
            if (pingFailed)
            {
                Globals._seldenoInitialised = false;
                tq.Close();
                return false;
            }
            WorkDir.Call(tq, "throttleGetAnalogInputs");
            WorkDir.Call(tq, "throttleGetDigitalInputs");
            return true;
        }

        /// <summary>Closes the board as Close() does and lets go of its levers and switches.</summary>
        public static void Close(SELDENO_ReadValues tq)
        {
            Globals._seldenoInitialised = false;
            tq.Close();
            Array.Clear(SELDENO_ReadValues.PokeysSELDENODevice.AnalogInputs, 0, 7);
            Array.Clear(SELDENO_ReadValues.PokeysSELDENODevice.DigitalInputs, 0, 64);
        }
    }
}
