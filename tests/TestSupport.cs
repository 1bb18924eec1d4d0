/*
 * Shared test helpers: WorkDir moves the process into a fresh temporary directory for one test,
 * and its static members read private fields and call private methods by reflection, type into and
 * click dialog controls, read the log under its lock, and poll with message pumping. Parallel test
 * runs are turned off for the assembly, since tests share static Globals, the process's current
 * directory and the program's files.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JalsaTor.Tests
{
    /// <summary>Runs a test in a fresh working directory holding 737_Trim.wav, as the program runs in its own.</summary>
    public class WorkDir : IDisposable
    {
        /// <summary>
        /// The working directory before the test, set back by Dispose.
        /// </summary>
        readonly string old = Environment.CurrentDirectory;
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "jalsator-" + Guid.NewGuid().ToString("N"));

        public WorkDir()
        {
            Directory.CreateDirectory(Path);
            Environment.CurrentDirectory = Path;
            File.Copy(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "737_Trim.wav"), "737_Trim.wav");    // else a form stops on a message box
        }

        public static string Log()
        {
            // Takes the lock the program exposes in Globals for file access, so the read waits for
            // a writer holding it; with no log yet it returns an empty string.
            lock (Globals._fileReadWriteSyncLock)
            {
                return File.Exists(Globals.seldeNoLogFilePath) ? File.ReadAllText(Globals.seldeNoLogFilePath) : "";
            }
        }

        public static bool Within(int ms, Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            bool met;
            // The condition is tested at least once, even with ms of 0, and its last result is
            // returned.
            while (!(met = condition()) && watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return met;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = old;
        }

        public static T Field<T>(object owner, string name)
        {
            // A Type as owner means a static field of that type; otherwise the owner's runtime
            // type is searched, with base classes' private fields excluded.
            Type type = owner as Type ?? owner.GetType();
            FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            return (T)field.GetValue(owner is Type ? null : owner);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            Type type = owner as Type ?? owner.GetType();
            MethodInfo method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            return method.Invoke(owner is Type ? null : owner, args);
        }

        public static void Type(Form dialog, string textBox, string text)
        {
            Field<TextBox>(dialog, textBox).Text = text;
        }

        public static void Click(Form dialog, string button)
        {
            Field<Button>(dialog, button).PerformClick();
        }

        // The joystick's presses reach a dialog through BeginInvoke, so the messages are pumped.
        public static void WaitFor(Form dialog, string label, string text)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Polls for up to 5 s, then asserts so a mismatch reports the label's actual text.
            while (Field<Label>(dialog, label).Text != text && watch.ElapsedMilliseconds < 5000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.Equal(text, Field<Label>(dialog, label).Text);
        }
    }
}
