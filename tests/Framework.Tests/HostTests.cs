/*
 * Covers the host side of the framework against a temporary registry: AppHost builds its list of
 * eAPs and their images from the registrations that TestRegistry writes, then passes on the
 * updates its menu plug-ins raise. One test starts ETService under a real mono-service process and
 * reaches it from an EAPDomain in a second AppDomain. Another calls ETService's protected
 * ServiceBase handlers through reflection so that a session change reaches a service plug-in. The
 * rest drive the DialogTemplate and ImageButton controls through clicks and protected mouse
 * handlers. Registrations live in the shared HKLM key, so tests that depend on them clear it
 * first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using Framework.Host;
using Framework.PluginInterface;
using Framework.Service;
using Framework.Tests.Plugins;
using Framework.UIComponent;
using Microsoft.Win32;
using Xunit;

namespace Framework.Tests
{
    public class HostTests
    {
        [Fact]
        public void AppHostListsTheRegisteredEAPsAndPassesOnTheirMenuUpdates()
        {
            // Registrations stay in the temporary HKLM between tests, so leftovers from other
            // tests would change the count checked below.
            TestRegistry.ClearRegistrations();
            // eSettings gets the menu plug-in (fifth argument) and no service plug-in, while
            // ePower gets the reverse.
            TestRegistry.RegisterEAP("eSettings", 7, "Alririo eSettings Management", "/opt/eSettings/eSettings.exe", TestRegistry.PluginAssembly, "", Color.Red);
            TestRegistry.RegisterEAP("ePower", 3, "Alririo ePower Management", "/opt/ePower/ePower.exe", "", TestRegistry.PluginAssembly, Color.Blue);

            AppHost host = new AppHost();
            Assert.Equal(2, host.ApplicationsCollection.Count);
            // Index 0 is ePower (ID 3) and index 1 is eSettings (ID 7).
            Framework.Host.Application power = host.ApplicationsCollection[0];
            Framework.Host.Application settings = host.ApplicationsCollection[1];
            Assert.Equal(3, power.ID); // in the order of their IDs
            Assert.Equal("/opt/ePower/ePower.exe", power.FilePath);
            // HasMenu follows the MenuPlugin value, which is empty for ePower.
            Assert.False(power.HasMenu);
            Assert.Equal(TestRegistry.PluginAssembly, power.ServicePluginAssemblyFilePath);
            Assert.True(settings.HasMenu);
            Assert.Equal("Alririo eSettings Management", settings.AppName);
            // RegisterEAP writes 40x40 images except AppNameImage, which is 40x10, so these sizes
            // show that each image file was loaded.
            Assert.Equal(new Size(40, 40), settings.CommercialAppImage.Size);
            Assert.Equal(3, settings.ConsumerAppImages.Length);
            // The consumer images come from the Normal, Hover and Pressed files, all filled with
            // the registered red; pixel (5,5) lies inside them.
            Assert.Equal(Color.Red.ToArgb(), ((Bitmap)settings.ConsumerAppImages[1]).GetPixel(5, 5).ToArgb());
            Assert.Equal(new Size(40, 10), settings.AppNameImage.Size);

            List<ISlideMenu> updated = new List<ISlideMenu>();
            ManualResetEvent ready = new ManualResetEvent(false);
            // Each update records its sender and must carry ID 7 and the Ready update object.
            host.OnAppUpdate += delegate(object sender, UpdateEventArgs args)
            {
                updated.Add(sender as ISlideMenu);
                Assert.Equal(7, args.ID);
                Assert.Contains(UpdateObject.Ready, args.UpdateObjects);
                ready.Set();
            };
            // Updates can arrive after this call returns, so the test waits up to 5 s for the
            // first one.
            host.InitMenuPluginInstance();
            Assert.True(ready.WaitOne(5000));
            // The extra half second gives any second update time to arrive before Single is
            // checked.
            Thread.Sleep(500);
            // Only the eAP with a menu plug-in gets a menu
            Assert.Single(updated);
            Assert.True(updated[0].Ready);
            Assert.Equal(7, updated[0].ID);
        }

        /// <summary>
        /// True once the lock file holds exactly this process id; a missing or unreadable file
        /// counts as false, so the wait loop keeps polling.
        /// </summary>
        private static bool LockFileNames(int processId)
        {
            try
            {
                return System.IO.File.ReadAllText("/tmp/ETService.exe.lock").Trim() == processId.ToString();
            }
            catch (System.IO.IOException)
            {
                return false;
            }
        }

        [Fact]
        public void AnEAPReachesETServiceUnderMonoServiceByItself()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            // NewFrameworkKey deletes and recreates the HKLM framework key, which also removes
            // earlier registrations.
            using (RegistryKey key = TestRegistry.NewFrameworkKey(Registry.LocalMachine))
            {
                key.SetValue("BaseFolder", bin); // where the service starts the Notification Center
            }
            // As the README starts it, with mono-service's default lock file, which a service that
            // died leaves behind, and then mono-service starts nothing
            System.IO.File.Delete("/tmp/ETService.exe.lock");
            // With --no-daemon the started process is the one whose id the lock file must name,
            // and the one that is stopped at the end.
            ProcessStartInfo start = new ProcessStartInfo("mono-service", "--no-daemon ETService.exe");
            start.WorkingDirectory = bin;
            start.UseShellExecute = false;
            Process service = Process.Start(start);
            try
            {
                // until mono-service has written the service's process id into its lock file
                for (int wait = 0; wait < 50 && !LockFileNames(service.Id); wait++)
                {
                    // Polls every 200 ms up to 50 times, about 10 s; if the file never names the
                    // process, the test goes on anyway.
                    Thread.Sleep(200);
                }
                // Reusing the current SetupInformation lets the new domain load the test assembly
                // from the same base directory.
                AppDomain domain = AppDomain.CreateDomain("eAP", null, AppDomain.CurrentDomain.SetupInformation);
                // EAPDomain derives from MarshalByRefObject, so eap is a proxy and each call below
                // runs inside the new domain.
                EAPDomain eap = (EAPDomain)domain.CreateInstanceAndUnwrap(typeof(EAPDomain).Assembly.FullName, typeof(EAPDomain).FullName);
                // Only the settings write retries while the service opens its channel, so it has
                // to come first; the later calls make no retries.
                Assert.True(eap.WritesAndFindsAGlobalSetting());
                Assert.True(eap.ChecksThePasswordItCreates());
                // The result is null if no notification came back through the event within 30 s.
                Assert.Equal("Battery low", eap.HearsANotification());
            }
            finally
            {
                // SIGTERM lets mono-service stop the service through its normal path; the process
                // must then exit within 10 s.
                Process.Start("kill", "-TERM " + service.Id).WaitForExit();
                Assert.True(service.WaitForExit(10000));
            }
        }

        [Fact]
        public void ETServiceHandsASessionChangeToEachServicePlugin()
        {
            // Leaves ePower as the only registration, with its service plug-in taken from the test
            // plug-ins' assembly.
            TestRegistry.ClearRegistrations();
            TestRegistry.RegisterEAP("ePower", 3, "Alririo ePower Management", "/opt/ePower/ePower.exe", "", TestRegistry.PluginAssembly, Color.Blue);
            ETService service = new ETService();
            // OnStart, OnSessionChange and OnStop are protected on ServiceBase, so the service is
            // driven in process through reflection.
            MethodInfo onStart = typeof(ServiceBase).GetMethod("OnStart", BindingFlags.NonPublic | BindingFlags.Instance);
            MethodInfo onSessionChange = typeof(ServiceBase).GetMethod("OnSessionChange", BindingFlags.NonPublic | BindingFlags.Instance);
            MethodInfo onStop = typeof(ServiceBase).GetMethod("OnStop", BindingFlags.NonPublic | BindingFlags.Instance);
            // SessionChangeDescription has no public constructor; the non-public one takes the
            // reason and session id, here a lock of session 2.
            SessionChangeDescription change = (SessionChangeDescription)Activator.CreateInstance(typeof(SessionChangeDescription),
                BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { SessionChangeReason.SessionLock, 2 }, null);

            // OnStop sits in the finally block, so the started service is stopped even when an
            // assertion fails.
            onStart.Invoke(service, new object[] { new string[0] });
            try
            {
                // Received is static and shared, so it is cleared to make index 0 this session
                // change.
                TestServicePlugin.Received.Clear();
                onSessionChange.Invoke(service, new object[] { change });
                // The plug-in signals Handled when it has the change, which may be after
                // OnSessionChange returns.
                Assert.True(TestServicePlugin.Handled.WaitOne(5000));
                Assert.Equal(SessionChangeReason.SessionLock, TestServicePlugin.Received[0].Reason);
                Assert.Equal(2, TestServicePlugin.Received[0].SessionId);
            }
            finally
            {
                onStop.Invoke(service, null);
            }
        }

        [Fact]
        public void DialogTemplateButtonsRaiseTheirEventsAndClosingRaisesDialogClosed()
        {
            List<string> raised = new List<string>();
            DialogTemplate dialog = new DialogTemplate();
            dialog.OnLeftButtonClick += delegate { raised.Add("left"); };
            dialog.OnRightButtonClick += delegate { raised.Add("right"); };
            dialog.OnExtendedButtonClick += delegate { raised.Add("extended"); };
            dialog.OnDialogClosed += delegate(object sender, EventArgs e) { raised.Add(sender == dialog ? "closed" : "closed by another"); };
            dialog.Show();
            // The buttons are found by name, searching nested controls too, and clicked in an
            // order unlike the subscriptions, so the list ties each button to its own event.
            foreach (string name in new[] { "extendedButton", "leftButton", "rightButton" })
            {
                ((Button)dialog.Controls.Find(name, true)[0]).PerformClick();
            }
            dialog.Close();
            dialog.Dispose();
            // Close followed by Dispose raises OnDialogClosed once, with the dialog itself as the
            // sender.
            Assert.Equal(new[] { "extended", "left", "right", "closed" }, raised);

            // A dialog that was never shown still raises OnDialogClosed when disposed.
            DialogTemplate disposed = new DialogTemplate();
            bool closed = false;
            disposed.OnDialogClosed += delegate { closed = true; };
            disposed.Dispose();
            Assert.True(closed);
        }

        private static Bitmap Solid(Color colour)
        {
            // One colour fills the whole image, so any pixel tells which state image was drawn.
            Bitmap image = new Bitmap(30, 30);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.Clear(colour);
            }
            return image;
        }

        private static Color Shown(ImageButton button)
        {
            // Renders the button off screen and reads pixel (2,2), which lies inside the 30x30
            // image.
            using (Bitmap shot = new Bitmap(button.Width, button.Height))
            {
                button.DrawToBitmap(shot, new Rectangle(0, 0, button.Width, button.Height));
                return shot.GetPixel(2, 2);
            }
        }

        [Fact]
        public void ImageButtonShowsTheImageOfItsState()
        {
            using (Form form = new Form())
            {
                ImageButton button = new ImageButton();
                // The text is hidden, so auto-resizing leaves the button at its image's 30x30
                // size.
                button.AutoResizeWithText = true;
                button.TextVisible = false;
                button.NormalImage = Solid(Color.Red);
                button.HoverImage = Solid(Color.Green);
                button.PressedImage = Solid(Color.Blue);
                button.DisabledImage = Solid(Color.Gray);
                form.Controls.Add(button);
                form.Show();
                Assert.Equal(new Size(30, 30), button.Size);
                Type type = typeof(ImageButton);
                BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;

                Assert.Equal(Color.Red.ToArgb(), Shown(button).ToArgb());
                // The mouse handlers are protected and there is no real pointer, so they are
                // invoked through reflection.
                type.GetMethod("OnMouseEnter", flags).Invoke(button, new object[] { EventArgs.Empty });
                Assert.Equal(Color.Green.ToArgb(), Shown(button).ToArgb());
                // Left button, one click, at (2,2), with no wheel delta.
                type.GetMethod("OnMouseDown", flags).Invoke(button, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0) });
                Assert.Equal(Color.Blue.ToArgb(), Shown(button).ToArgb());
                // Leaving while pressed goes back to the normal image, not the hover or pressed
                // one.
                type.GetMethod("OnMouseLeave", flags).Invoke(button, new object[] { EventArgs.Empty });
                Assert.Equal(Color.Red.ToArgb(), Shown(button).ToArgb());
                // Once disabled, the button shows the disabled image regardless of the earlier
                // mouse states.
                button.Enabled = false;
                Assert.Equal(Color.Gray.ToArgb(), Shown(button).ToArgb());
            }
        }
    }
}
