// Stand-in for SharpDX.DirectInput, the joysticks: only the members JoystickInterface calls. The
// attached game controllers are read from a small text file named by the environment variable
// DIRECTINPUT_DEVICES_FILE; none are attached when it is unset or the file is missing. One line per
// controller, three fields separated by ';':
//     name;instance GUID;buttons held down now
// e.g. "Yoke;6f1d2b61-d5a0-11cf-bfc7-444553540000;3 5". The buttons are numbers 0 to 127 (the
// index into JoystickState.Buttons) separated by spaces; the field may be empty. Blank lines and
// lines starting with '#' are skipped. The file is re-read at each Poll, so a test presses or
// releases a button by rewriting it (write it whole, e.g. to a new file moved over the old one).
using System;
using System.Collections.Generic;
using System.IO;

namespace SharpDX.DirectInput
{
    public enum DeviceClass
    {
        GameControl
    }

    public enum DeviceEnumerationFlags
    {
        AttachedOnly
    }

    public class DeviceInstance
    {
        public Guid InstanceGuid { get; internal set; }
        public string InstanceName { get; internal set; }
    }

    public class JoystickState
    {
        public bool[] Buttons { get; } = new bool[128];
    }

    public class DirectInput
    {
        public const string DevicesFileVariable = "DIRECTINPUT_DEVICES_FILE";

        // Only game controllers, attached now, are listed: the file holds nothing else.
        public IList<DeviceInstance> GetDevices(DeviceClass deviceClass, DeviceEnumerationFlags enumerationFlags)
        {
            List<DeviceInstance> devices = new List<DeviceInstance>();
            foreach (string[] fields in ReadDevicesFile())
            {
                devices.Add(new DeviceInstance { InstanceName = fields[0], InstanceGuid = new Guid(fields[1]) });
            }
            return devices;
        }

        // The fields of each controller line; an empty list when no controller is attached.
        internal static List<string[]> ReadDevicesFile()
        {
            List<string[]> lines = new List<string[]>();
            string path = Environment.GetEnvironmentVariable(DevicesFileVariable);
            if (String.IsNullOrEmpty(path) || !File.Exists(path)) return lines;
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                string[] fields = line.Split(';');
                lines.Add(new string[] { fields[0].Trim(), fields[1].Trim(), fields.Length > 2 ? fields[2] : "" });
            }
            return lines;
        }
    }

    public class Joystick
    {
        private readonly Guid instanceGuid;
        private bool acquired;
        private JoystickState state = new JoystickState();

        public Joystick(DirectInput directInput, Guid deviceGuid)
        {
            instanceGuid = deviceGuid;
        }

        public void Acquire()
        {
            acquired = true;
        }

        public void Unacquire()
        {
            acquired = false;
        }

        // Reads the buttons held down now; a controller no longer in the file has none held.
        public void Poll()
        {
            if (!acquired) return;
            JoystickState polled = new JoystickState();
            foreach (string[] fields in DirectInput.ReadDevicesFile())
            {
                if (new Guid(fields[1]) != instanceGuid) continue;
                foreach (string button in fields[2].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    polled.Buttons[Convert.ToInt32(button)] = true;
                }
            }
            state = polled;
        }

        public JoystickState GetCurrentState()
        {
            return state;
        }
    }
}
