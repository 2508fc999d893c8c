using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Framework.AppBar;
using Microsoft.Win32;

namespace Framework.Tests
{
    /// <summary>
    /// Starts the bar as the program's Main does, in this process, and lets its messages run.
    /// </summary>
    static class BarSession
    {
        public static readonly int ScreenHeight = SystemInformation.PrimaryMonitorSize.Height;
        public static readonly int ScreenWidth = SystemInformation.PrimaryMonitorSize.Width;
        private const BindingFlags Instance = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        /// <summary>
        /// A fresh start: HKLM MachineType ("1": commercial), HKCU Dock, and the bar's statics
        /// as a new process has them, then CreateBar and Show.
        /// </summary>
        public static AppBar.AppBar Start(string machineType, int dock)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(TestRegistry.FrameworkKey))
            {
                key.SetValue("MachineType", machineType);
            }
            Registry.CurrentUser.DeleteSubKeyTree(TestRegistry.FrameworkKey, false);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(TestRegistry.FrameworkKey))
            {
                key.SetValue("Dock", dock);
            }
            typeof(AppBar.AppBar).TypeInitializer.Invoke(null, null);
            Cursor.Position = new System.Drawing.Point(5, ScreenHeight / 2);

            AppBar.AppBar bar = Framework.Presenter.Program.CreateBar();
            bar.Show();
            Pump(800);
            return bar;
        }

        public static void Pump(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Waits, pumping, until the condition holds</summary>
        public static bool PumpUntil(Func<bool> condition, int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return condition();
        }

        /// <summary>Raises a control's protected event method, as the windowing system would</summary>
        public static void Raise(Control control, string method, EventArgs args)
        {
            control.GetType().GetMethod(method, Instance, null, new Type[] { args.GetType() }, null).Invoke(control, new object[] { args });
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Instance).GetValue(owner);
        }

        /// <summary>
        /// Runs the action, which shows a modal window, and meanwhile, inside its loop, hands
        /// every other open form to the inspector until it returns true.
        /// </summary>
        public static void WhileModal(Action action, Func<Form, bool> inspector)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Visible && inspector(form))
                    {
                        timer.Stop();
                        return;
                    }
                }
            };
            timer.Start();
            action();
            timer.Stop();
        }

        /// <summary>A program that appends its arguments to the file when it runs</summary>
        public static string Recorder(string record)
        {
            string program = Path.Combine(TestRegistry.TempFolder(), "program.sh");
            File.WriteAllText(program, "#!/bin/sh\necho \"$@\" >> '" + record + "'\n");
            Process.Start("chmod", "+x '" + program + "'").WaitForExit();
            return program;
        }
    }
}
