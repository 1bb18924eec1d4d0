using System;
using System.Collections.Generic;
using System.Threading;
using SharpDX.DirectInput;

namespace JalsaTor
{
    /// <summary>
    /// Reads the buttons of one joystick through DirectInput. The constructor lists the attached
    /// game controllers; StartCapture polls the chosen one on a background thread and raises
    /// JoystickButtonPressed and JoystickButtonReleased, on that thread, with the button's number
    /// (its index in JoystickState.Buttons) as ButtonOffset.
    /// </summary>
    public class JoystickInterface
    {
        public class JoystickButtonEventArgs : EventArgs
        {
            public int ButtonOffset { get; set; }
        }

        public static List<DeviceInstance> JoystickDescriptorList = new List<DeviceInstance>();

        public event EventHandler<JoystickButtonEventArgs> JoystickButtonPressed;
        public event EventHandler<JoystickButtonEventArgs> JoystickButtonReleased;

        private const int pollInterval = 20; // ms

        private readonly DirectInput directInput = new DirectInput();
        private Joystick joystick;
        private Thread captureThread;
        private volatile bool captureRunning;

        public JoystickInterface()
        {
            JoystickDescriptorList = new List<DeviceInstance>(directInput.GetDevices(DeviceClass.GameControl, DeviceEnumerationFlags.AttachedOnly));
        }

        /// <summary>
        /// Returns false when the joystick is not attached. One joystick is captured at a time, so
        /// a capture already running is stopped first.
        /// </summary>
        public bool StartCapture(Guid joystickGuid)
        {
            StopCapture();
            bool attached = false;
            foreach (DeviceInstance device in directInput.GetDevices(DeviceClass.GameControl, DeviceEnumerationFlags.AttachedOnly))
            {
                if (device.InstanceGuid == joystickGuid)
                {
                    attached = true;
                }
            }
            if (!attached)
            {
                return false;
            }

            joystick = new Joystick(directInput, joystickGuid);
            joystick.Acquire();
            captureRunning = true;
            captureThread = new Thread(Capture);
            captureThread.IsBackground = true;
            captureThread.Start();
            return true;
        }

        /// <summary>
        /// Waits for the capture thread to end, so no event is raised after this returns.
        /// </summary>
        public void StopCapture()
        {
            captureRunning = false;
            if (captureThread != null)
            {
                captureThread.Join();
                captureThread = null;
            }
            if (joystick != null)
            {
                joystick.Unacquire();
                joystick = null;
            }
        }

        // A button held down when the capture starts is reported as pressed on the first poll.
        private void Capture()
        {
            bool[] buttonsBefore = new bool[128];
            while (captureRunning)
            {
                joystick.Poll();
                bool[] buttons = joystick.GetCurrentState().Buttons;
                for (int i = 0; i < buttons.Length; i++)
                {
                    if (buttons[i] && !buttonsBefore[i])
                    {
                        JoystickButtonPressed?.Invoke(this, new JoystickButtonEventArgs { ButtonOffset = i });
                    }
                    else if (!buttons[i] && buttonsBefore[i])
                    {
                        JoystickButtonReleased?.Invoke(this, new JoystickButtonEventArgs { ButtonOffset = i });
                    }
                }
                buttonsBefore = buttons;
                Thread.Sleep(pollInterval);
            }
        }
    }
}
