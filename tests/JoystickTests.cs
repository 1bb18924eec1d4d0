/*
 * Checks that JoystickInterface captures only a controller listed in the controllers file and
 * turns changes in its pressed buttons into pressed and released events. DevicesFile points an
 * environment variable at controllers.txt for one test and puts the old value back on Dispose, and
 * Write swaps in a whole new file each time.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using Xunit;

namespace JalsaTor.Tests
{
    public class JoystickTests
    {
        [Fact]
        public void HeldButtonRaisesPressedAndItsReleaseReleased()
        {
            using (new WorkDir())
            using (DevicesFile devices = new DevicesFile())
            {
                Guid yoke = Guid.NewGuid();
                devices.Write("Yoke;" + yoke + ";");
                JoystickInterface joystick = new JoystickInterface();
                BlockingCollection<string> events = new BlockingCollection<string>();
                joystick.JoystickButtonPressed += (sender, e) => events.Add("pressed " + e.ButtonOffset);
                joystick.JoystickButtonReleased += (sender, e) => events.Add("released " + e.ButtonOffset);
                // An unlisted GUID is refused and the listed one accepted.
                Assert.False(joystick.StartCapture(Guid.NewGuid()));
                Assert.True(joystick.StartCapture(yoke));
                try
                {
                    // Adding 5 to the button list presses it; the next write, with the list empty,
                    // releases it.
                    devices.Write("Yoke;" + yoke + ";5");
                    Assert.Equal("pressed 5", Next(events));
                    devices.Write("Yoke;" + yoke + ";");
                    Assert.Equal("released 5", Next(events));
                }
                finally
                {
                    joystick.StopCapture();
                }
                // No events may follow the two expected ones.
                Assert.Empty(events);
            }
        }

        static string Next(BlockingCollection<string> events)
        {
            string next;
            // On a 5 s timeout the placeholder text makes the caller's Assert.Equal fail with a
            // readable message.
            return events.TryTake(out next, 5000) ? next : "nothing in 5 s";
        }
    }

    /// <summary>
    /// The controllers file of the DirectInput stand-in, in the working directory, for the time of
    /// one test.
    /// </summary>
    sealed class DevicesFile : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the value from before
        /// the test sets it.
        /// </summary>
        readonly string old = Environment.GetEnvironmentVariable("DIRECTINPUT_DEVICES_FILE");
        /// <summary>
        /// Resolved against the current directory when the object is created, so it must be created
        /// inside the test's working directory.
        /// </summary>
        readonly string path = Path.GetFullPath("controllers.txt");

        public DevicesFile()
        {
            Environment.SetEnvironmentVariable("DIRECTINPUT_DEVICES_FILE", path);
        }

        /// <summary>Replaces the file whole, so a poll never reads it half written.</summary>
        public void Write(params string[] lines)
        {
            File.WriteAllLines(path + ".new", lines);
            // File.Replace needs an existing target and Move needs an absent one, hence the check.
            if (File.Exists(path))
                File.Replace(path + ".new", path, null);
            else
                File.Move(path + ".new", path);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("DIRECTINPUT_DEVICES_FILE", old);
        }
    }
}
