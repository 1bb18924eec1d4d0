// Stand-in for the PoKeys .NET DLL (namespace PoKeysDevice_DLL): the I/O board of the throttle
// quadrant. No board is on this machine, so Ethernet discovery finds none. Connecting by address
// or by serial connects a simulated board held in memory. The board keeps what the program sets
// (pin functions, outputs, PWM period and duties, fail-safe settings, RC filter value) in public
// fields, and reports its analog and digital inputs from public arrays that a test sets as a hand
// moves a lever. Only the members the program calls are here, written from its call sites.
using System;

namespace PoKeysDevice_DLL
{
    /// <summary>
    /// Imported with "using static" only; none of its members is used, so it has none.
    /// </summary>
    public static class PoKeysDeviceData
    {
    }

    /// <summary>
    /// Fail-safe settings as the program fills them: the timeout, the peripherals to shut down,
    /// and the states of the IO pins, PoExtBus and PWM outputs on a fail-safe stop.
    /// </summary>
    public struct sPoKeysFailsafeSettings
    {
        public byte bFailSafeEnabled;
        public byte bFailSafePeripherals;
        public byte[] bFailSafeIO;
        public byte[] bFailSafePoExtBus;
        public byte[] bFailSafePWM;
    }

    public class PoKeysDevice
    {
        // Identity of the simulated board. Its serial is in no whitelist, so the program's own
        // Open() never picks it (and discovery finds no board anyway).
        public int Serial = 10000;
        public int VersionMajor = 4;
        public int VersionMinor = 2;
        public string FirmwareVersion = "4.2.12";
        public uint PWMFrequency = 25000000;    // PWM clock in Hz

        // Inputs, set by a test: seven analog inputs (0 to 4095) and the digital inputs by pin.
        public int[] AnalogInputs = new int[7];
        public bool[] DigitalInputs = new bool[64];

        // What the program has set on the board.
        public byte[] PinFunctions = new byte[64];
        public bool[] Outputs = new bool[64];
        public bool[] PWMEnabled = new bool[6];
        public uint PWMPeriod;
        public uint[] PWMDuty = new uint[6];
        public sPoKeysFailsafeSettings FailsafeSettings;
        public int AnalogRCFilterValue;

        // Boards found by the last Ethernet discovery: none on this machine.
        public int[] EthDeviceUserID = new int[0];
        public uint[] EthDeviceSerial = new uint[0];
        public string[] EthDeviceHostIP = new string[0];
        private string[] ethDeviceAddresses = new string[0];

        private bool connected;

        public void StartEthernetDiscovery(int timeout, bool useBroadcast)
        {
            EthDeviceUserID = new int[0];
            EthDeviceSerial = new uint[0];
            EthDeviceHostIP = new string[0];
            ethDeviceAddresses = new string[0];
        }

        public void StopEthernetDiscovery()
        {
        }

        public int GetNumberOfDetectedNetworkDevices()
        {
            return ethDeviceAddresses.Length;
        }

        public string[] GetNetworkDevicesAddressses()
        {
            return ethDeviceAddresses;
        }

        public bool ConnectToNetworkDevice(string address)
        {
            connected = true;
            return true;
        }

        public bool ConnectToDevice(int serial, int checkEthernet)
        {
            connected = true;
            return true;
        }

        public bool Connected()
        {
            return connected;
        }

        public void DisconnectDevice()
        {
            connected = false;
        }

        public void GetDeviceIDEx(ref int serial, ref int versionMajor, ref int versionMinor)
        {
            serial = Serial;
            versionMajor = VersionMajor;
            versionMinor = VersionMinor;
        }

        public string GetDeviceFirmwareVersionString()
        {
            return FirmwareVersion;
        }

        public void SetFailsafeSettings(ref sPoKeysFailsafeSettings settings)
        {
            FailsafeSettings = settings;
        }

        public uint GetPWMFrequency()
        {
            return PWMFrequency;
        }

        public bool SetPWMOutputs(ref bool[] enabled, ref uint period, ref uint[] duty)
        {
            if (!connected) return false;
            Array.Copy(enabled, PWMEnabled, PWMEnabled.Length);
            PWMPeriod = period;
            Array.Copy(duty, PWMDuty, PWMDuty.Length);
            return true;
        }

        public bool SetPWMOutputsFast(ref uint[] duty)
        {
            if (!connected) return false;
            Array.Copy(duty, PWMDuty, PWMDuty.Length);
            return true;
        }

        public bool SetPinData(byte pin, byte function)
        {
            if (!connected) return false;
            PinFunctions[pin] = function;
            return true;
        }

        public bool SetOutput(byte pin, bool value)
        {
            if (!connected) return false;
            Outputs[pin] = value;
            return true;
        }

        public bool SetAnalogRCFilterValue(int value)
        {
            if (!connected) return false;
            AnalogRCFilterValue = value;
            return true;
        }

        public bool GetAllAnalogInputs(ref int[] values)
        {
            if (!connected) return false;
            Array.Copy(AnalogInputs, values, AnalogInputs.Length);
            return true;
        }

        // Inputs 0 to 31.
        public bool BlockGetInput1(ref bool[] values)
        {
            if (!connected) return false;
            Array.Copy(DigitalInputs, 0, values, 0, 32);
            return true;
        }

        // Inputs 32 to 63, from index 0 of the array given.
        public bool BlockGetInput2(ref bool[] values)
        {
            if (!connected) return false;
            Array.Copy(DigitalInputs, 32, values, 0, 32);
            return true;
        }
    }
}
