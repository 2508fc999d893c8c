/*
 * Runs xUnit tests against the AppBar form inside the test process. Each bar test clears
 * registrations, writes the values it needs and starts the bar through BarSession.Start, which
 * also resets the bar's statics. The test then drives the bar by calling its protected event
 * methods or WndProc through reflection and pumps the message loop while timers run. It checks
 * positions, visibility, launched programs and registry values. The tests share the registry, temp
 * files and static state, so each disposes the bar it made, most of them in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Framework.AppBar.Dialog;
using Framework.Library;
using Framework.Library.Enum;
using Framework.PluginInterface;
using Framework.UIComponent;
using Microsoft.Win32;
using Xunit;
using AppBarForm = Framework.AppBar.AppBar;

namespace Framework.Tests
{
    public class BarTests
    {
        /// <summary>
        /// A left press with one click at (5, 5) in control coordinates; the same args serve for
        /// down, up and click.
        /// </summary>
        private static readonly MouseEventArgs LeftAt = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);

        /// <summary>
        /// Raises down, up and click in the order a real left click delivers them, calling the
        /// protected handlers directly so no pointer input is needed.
        /// </summary>
        private static void Click(AppButton button)
        {
            BarSession.Raise(button, "OnMouseDown", LeftAt);
            BarSession.Raise(button, "OnMouseUp", LeftAt);
            BarSession.Raise(button, "OnMouseClick", LeftAt);
        }

        private static ImageButton HideButton(AppBarForm bar)
        {
            return (ImageButton)bar.Controls.Find("hideBtn", false)[0];
        }

        private static ToolStripMenuItem MenuItem(AppBarForm bar, string name)
        {
            return BarSession.Field<ToolStripMenuItem>(bar, name);
        }

        /// <summary>
        /// Matches by type name, so any form whose class name contains MessageBox counts.
        /// </summary>
        private static bool IsMessageBox(Form form)
        {
            return form.GetType().Name.Contains("MessageBox");
        }

        /// <summary>
        /// Delivers the message straight to the bar's protected WndProc with zero wParam and
        /// lParam, bypassing the message queue. It then pumps for 200 ms so that whatever the
        /// message starts can run before the caller asserts.
        /// </summary>
        private static void SendMessage(AppBarForm bar, Win32Lib.WindowsMessages message)
        {
            Message m = Message.Create(bar.Handle, (int)message, IntPtr.Zero, IntPtr.Zero);
            typeof(AppBarForm).GetMethod("WndProc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                              .Invoke(bar, new object[] { m });
            BarSession.Pump(200);
        }

        [Fact]
        public void BarOpensAtTheDockedEdgeWithLogoHideButtonAndAButtonPerEAP()
        {
            TestRegistry.ClearRegistrations();
            TestRegistry.RegisterEAP("eSettings", 7, "Alririo eSettings Management", "/opt/eSettings", TestRegistry.PluginAssembly, "", Color.Red);
            TestRegistry.RegisterEAP("ePower", 3, "Alririo ePower Management", "/opt/ePower", "", "", Color.Blue);
            // Registered as eSettings (7) and then ePower (3), the buttons are expected in the
            // order 3, 7, so button order does not follow registration order.
            AppBarForm bar = BarSession.Start("0", (int)ABEdge.ABE_BOTTOM);
            try
            {
                Assert.True(bar.Visible);
                Assert.Equal(Constant.AppBarHeight, bar.Height);
                Assert.Equal(BarSession.ScreenHeight - Constant.AppBarHeight, bar.Top); // slid into view at the bottom
                Assert.Equal(new[] { 3, 7 }, bar.AppBtnCollection.Select(b => b.AppID));
                Assert.NotNull(((PictureBox)bar.Controls.Find("eLogo", false)[0]).Image);
                Assert.True(HideButton(bar).Visible);
                Assert.Equal(new Size(30, 30), HideButton(bar).Size);
                Assert.Null(bar.showTab); // a consumer machine has no tab
            }
            finally
            {
                bar.Dispose();
            }
        }

        [Fact]
        public void BarWidthFitsOneButtonOrSeveral()
        {
            TestRegistry.ClearRegistrations();
            TestRegistry.RegisterEAP("ePower", 3, "Alririo ePower Management", "/opt/ePower", "", "", Color.Blue);
            AppBarForm bar = BarSession.Start("0", (int)ABEdge.ABE_TOP);
            // One eAP gives a width of 160 * 2 + 48 = 368.
            Assert.Equal(160 * 2 + 48, bar.Width);
            bar.Dispose();

            // Registrations are not cleared here, so the second bar has ePower plus these two,
            // three buttons in all.
            TestRegistry.RegisterEAP("eAudio", 4, "Alririo eAudio Management", "/opt/eAudio", "", "", Color.Green);
            TestRegistry.RegisterEAP("eLock", 5, "Alririo eLock Management", "/opt/eLock", "", "", Color.Gray);
            bar = BarSession.Start("0", (int)ABEdge.ABE_TOP);
            // Three buttons give 320 + 144 + 60 = 524, so each added button widens the bar by 78
            // here.
            Assert.Equal(160 * 2 + 3 * 48 + 2 * 30, bar.Width);
            // The bar is centered horizontally: on a 1920-wide screen Left is (1920 - 524) / 2 =
            // 698.
            Assert.Equal((BarSession.ScreenWidth - bar.Width) / 2, bar.Left);
            bar.Dispose();
        }

        [Fact]
        public void ClickingAnEAPButtonStartsItsProgramAndSlidesTheBarAwayUnlessHideBarIsZero()
        {
            // Recorder's script appends its arguments to this file, so the file appearing proves
            // that the eAP's program was started.
            string record = Path.Combine(TestRegistry.TempFolder(), "launched");
            TestRegistry.ClearRegistrations();
            TestRegistry.RegisterEAP("eSettings", 7, "Alririo eSettings Management", BarSession.Recorder(record), "", "", Color.Red);
            AppBarForm bar = BarSession.Start("0", (int)ABEdge.ABE_TOP);
            Click(bar.AppBtnCollection[0]);
            // The launch does not finish at once, so the test pumps for up to 5 s waiting for the
            // record. With the bar docked at the top it then rests at -AppBarHeight, hidden.
            Assert.True(BarSession.PumpUntil(() => File.Exists(record), 5000));
            Assert.False(bar.Visible);
            Assert.Equal(-Constant.AppBarHeight, bar.Top);
            bar.Dispose();

            // Deleted so the next PumpUntil waits for the second launch and not for the first
            // launch's file.
            File.Delete(record);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(TestRegistry.FrameworkKey + @"\Plugins\eSettings"))
            {
                // HideBar "0" under the eAP's Plugins key keeps the bar in place after the launch:
                // visible, at Top 0.
                key.SetValue("HideBar", "0");
            }
            bar = BarSession.Start("0", (int)ABEdge.ABE_TOP);
            Click(bar.AppBtnCollection[0]);
            Assert.True(BarSession.PumpUntil(() => File.Exists(record), 5000));
            Assert.True(bar.Visible);
            Assert.Equal(0, bar.Top);
            bar.Dispose();
        }

        [Fact]
        public void AReadyMenuPluginShowsItsMenuBesideTheHoveredButtonUntilThePointerLeavesBoth()
        {
            TestRegistry.ClearRegistrations();
            TestRegistry.RegisterEAP("eSettings", 7, "Alririo eSettings Management", "/opt/eSettings", TestRegistry.PluginAssembly, "", Color.Red);
            AppBarForm bar = BarSession.Start("0", (int)ABEdge.ABE_TOP);
            try
            {
                AppButton button = bar.AppBtnCollection[0];
                // The plug-in reaches the button's Tag some time after the bar shows, so the test
                // waits for it instead of reading Tag at once.
                Assert.True(BarSession.PumpUntil(() => button.Tag is ISlideMenu, 5000));
                ISlideMenu menu = (ISlideMenu)button.Tag;

                Cursor.Position = bar.PointToScreen(new Point(button.Left + 10, button.Top + 10));
                BarSession.Raise(button, "OnMouseHover", EventArgs.Empty);
                BarSession.Pump(300);
                Assert.True(menu.Menu.Visible);
                // The menu is centered under the button at the bar's bottom edge. For example,
                // with bar.Left 700, button.Left 100, a 48-wide button and the 160-wide menu, x =
                // 700 + 100 + 24 - 80 = 744.
                Assert.Equal(new Point(bar.Left + button.Left + button.Width / 2 - menu.Menu.Width / 2, bar.Bottom), menu.Menu.Location);

                BarSession.Pump(3500); // the pointer stays on the button
                Assert.True(menu.Menu.Visible);

                // Moving the pointer to the screen's left middle, away from both bar and menu, has
                // to hide the menu within 5 s.
                Cursor.Position = new Point(5, BarSession.ScreenHeight / 2);
                Assert.True(BarSession.PumpUntil(() => !menu.Menu.Visible, 5000));
            }
            finally
            {
                bar.Dispose();
            }
        }

        [Fact]
        public void HideButtonSlidesTheBarAway()
        {
            TestRegistry.ClearRegistrations();
            AppBarForm bar = BarSession.Start("0", (int)ABEdge.ABE_TOP);
            Assert.Equal(0, bar.Top);
            // PerformClick runs the Click handler directly. The 200 ms of pumping lets the bar
            // reach its hidden place, one bar height above the screen.
            HideButton(bar).PerformClick();
            BarSession.Pump(200);
            Assert.False(bar.Visible);
            Assert.Equal(-Constant.AppBarHeight, bar.Top);
            bar.Dispose();
        }

        [Fact]
        public void CommercialTabBringsTheBarMovesAndIsKeptWithTheDockEdgeOnExit()
        {
            TestRegistry.ClearRegistrations();
            TestRegistry.RegisterEAP("ePower", 3, "Alririo ePower Management", "/opt/ePower", "", "", Color.Blue);
            // MachineType 1 gives the bar a tab. It is kept in a local so finally can dispose it
            // after the bar is gone.
            AppBarForm bar = BarSession.Start("1", (int)ABEdge.ABE_BOTTOM);
            Framework.AppBar.ShowTab.ShowTab tab = bar.showTab;
            try
            {
                // Docked at the bottom and hidden, the bar rests at Top = ScreenHeight, just below
                // the screen, and the tab sits centered on the bottom edge. For example, on a
                // 1920x1080 screen a 100x20 tab sits at (910, 1060).
                HideButton(bar).PerformClick();
                BarSession.Pump(300);
                Assert.True(tab.Visible);
                Assert.Equal(new Point(BarSession.ScreenWidth / 2 - tab.Width / 2, BarSession.ScreenHeight - tab.Height), tab.Location);
                Assert.Equal(BarSession.ScreenHeight, bar.Top);

                // Entering the tab brings the bar partly up, and leaving the tab sends the bar
                // back below the screen.
                BarSession.Raise(tab, "OnMouseEnter", EventArgs.Empty);
                BarSession.Pump(300);
                Assert.True(bar.Top < BarSession.ScreenHeight);
                BarSession.Raise(tab, "OnMouseLeave", EventArgs.Empty);
                BarSession.Pump(300);
                Assert.Equal(BarSession.ScreenHeight, bar.Top);

                // Dragged by its top edge, which the peeking bar does not cover
                Cursor.Position = new Point(tab.Left + 10, tab.Top + 1);
                BarSession.Raise(tab, "OnMouseDown", LeftAt);
                Cursor.Position = new Point(tab.Left + 10 + 200, tab.Top + 1);
                // Taken from the tab's Left before the move handler runs, since the tab is
                // expected to end 200 pixels to the right of where it started.
                int dragged = tab.Left + 200;
                // The args carry the same (5, 5) as the press, so the 200-pixel move can reach the
                // tab only through Cursor.Position.
                BarSession.Raise(tab, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 5, 5, 0));
                BarSession.Raise(tab, "OnMouseUp", LeftAt);
                Cursor.Position = new Point(5, BarSession.ScreenHeight / 2);
                BarSession.Pump(200);
                Assert.Equal(dragged, tab.Left);
                Assert.Equal(dragged + tab.Width / 2, bar.Left + bar.Width / 2); // the bar follows its tab

                // Exit disposes the bar and writes the tab's X position and the dock edge to HKCU;
                // running the type initializer again reads them back as a new process would.
                MenuItem(bar, "exitToolStripMenuItem").PerformClick();
                BarSession.Pump(200);
                Assert.True(bar.IsDisposed);
                Assert.Equal(dragged, ETFRegistryConfig.HKCU.eTabPosX);
                Assert.Equal(ABEdge.ABE_BOTTOM, ETFRegistryConfig.HKCU.Dock);
                typeof(AppBarForm).TypeInitializer.Invoke(null, null); // the next start
                Assert.Equal(ABEdge.ABE_BOTTOM, AppBarForm.DockEgde);
            }
            finally
            {
                // The flag is set before the tab is disposed. The tab and the bar are both
                // disposed even when an assertion fails.
                tab.disposeeTabOnly = true;
                tab.Dispose();
                bar.Dispose();
            }
        }

        [Fact]
        public void RightClickOpensTheContextMenuAndOnlineSupportStartsTheDefaultBrowser()
        {
            string record = Path.Combine(TestRegistry.TempFolder(), "browsed");
            TestRegistry.ClearRegistrations();
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(TestRegistry.FrameworkKey))
            {
                // SupportURL is the address that Online Support opens.
                key.SetValue("SupportURL", "http://localhost/support");
            }
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(@"http\shell\open\command"))
            {
                // The default value of HKCR http\shell\open\command is the command the default
                // browser is started with. Pointing it at the recorder with "%1" makes the launch
                // write the URL into the record file.
                key.SetValue("", "\"" + BarSession.Recorder(record) + "\" \"%1\"");
            }
            AppBarForm bar = BarSession.Start("0", (int)ABEdge.ABE_TOP);
            try
            {
                // A right-button release at (60, 20) over the bar opens its context menu.
                BarSession.Raise(bar, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 60, 20, 0));
                BarSession.Pump(300);
                ContextMenuStrip menu = BarSession.Field<ContextMenuStrip>(bar, "contextMenuStrip");
                Assert.True(menu.Visible);
                // The separator's text is empty, hence the "" between Help and Exit.
                Assert.Equal(new[] { "Online Support", "About", "Help", "", "Exit" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
                menu.Close();

                MenuItem(bar, "onlineSupportToolStripMenuItem").PerformClick();
                Assert.True(BarSession.PumpUntil(() => File.Exists(record), 5000));
                Assert.Equal("http://localhost/support", File.ReadAllText(record).Trim());

                // With the http handler removed no browser can be started, and Online Support
                // shows a message box instead. The box's text is collected and the box is closed
                // from inside the modal loop.
                Registry.ClassesRoot.DeleteSubKeyTree("http");
                string box = null;
                BarSession.WhileModal(() => MenuItem(bar, "onlineSupportToolStripMenuItem").PerformClick(), form =>
                {
                    if (!IsMessageBox(form)) return false;
                    box = string.Join(" ", form.Controls.Cast<Control>().Select(c => c.Text)) + form.Text;
                    form.Close();
                    return true;
                });
                Assert.NotNull(box);
            }
            finally
            {
                bar.Dispose();
            }
        }

        [Fact]
        public void AboutListsTheFrameworkAndEachEAPWithItsPluginVersion()
        {
            TestRegistry.ClearRegistrations();
            TestRegistry.RegisterEAP("eSettings", 7, "Alririo eSettings Management", "/opt/eSettings", TestRegistry.PluginAssembly, "", Color.Red);
            // eSettings gives the plug-in assembly in one argument and ePower in the other. eAudio
            // gives neither and gets no row, which leaves three rows: the framework, then the two
            // eAPs with their plug-in's version.
            TestRegistry.RegisterEAP("ePower", 3, "Alririo ePower Management", "/opt/ePower", "", TestRegistry.PluginAssembly, Color.Blue);
            TestRegistry.RegisterEAP("eAudio", 5, "Alririo eAudio Management", "/opt/eAudio", "", "", Color.Green);
            AppBarForm bar = BarSession.Start("0", (int)ABEdge.ABE_TOP);
            try
            {
                List<string> rows = null;
                BarSession.WhileModal(() => MenuItem(bar, "aboutToolStripMenuItem").PerformClick(), form =>
                {
                    if (!(form is AboutDialog)) return false;
                    System.Windows.Forms.ListView list = form.Controls.OfType<System.Windows.Forms.ListView>().Single();
                    rows = list.Items.Cast<System.Windows.Forms.ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text).ToList();
                    ((Button)form.Controls.Find("rightButton", true)[0]).PerformClick();
                    return true;
                });
                BarSession.Pump(300);
                Assert.Equal(3, rows.Count);
                // Only the prefix is checked, since the framework's own version follows it.
                Assert.StartsWith("Alririo Empowering Technology Framework ", rows[0]);
                Assert.Equal("Alririo ePower Management 3.0.3009", rows[1]);
                Assert.Equal("Alririo eSettings Management 3.0.3009", rows[2]);
                // OK disposed the dialog: the bar takes input again, and About opens anew
                Assert.True(bar.Enabled);
                Assert.False(AboutDialog.isAboutDialogRunning);
                bool again = false;
                BarSession.WhileModal(() => MenuItem(bar, "aboutToolStripMenuItem").PerformClick(), form =>
                {
                    if (!(form is AboutDialog)) return false;
                    again = true;
                    form.Close();
                    return true;
                });
                Assert.True(again);
            }
            finally
            {
                bar.Dispose();
            }
        }

        [Fact]
        public void HelpStartsTheFileOfTheCultureElseEnglishElseSaysItIsMissing()
        {
            TestRegistry.ClearRegistrations();
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(TestRegistry.FrameworkKey))
            {
                // LanguageOverride fr-FR makes Help look for the French file first and fall back
                // to the English one.
                key.SetValue("LanguageOverride", "fr-FR");
            }
            string english = Path.Combine(System.Windows.Forms.Application.StartupPath, "ETFramework_en.chm");
            string french = Path.Combine(System.Windows.Forms.Application.StartupPath, "ETFramework_fr.chm");
            AppBarForm bar = BarSession.Start("0", (int)ABEdge.ABE_TOP);
            ToolStripMenuItem help = MenuItem(bar, "helpToolStripMenuItem");
            try
            {
                bool missing = false;
                // Neither file exists in the startup folder at first, so Help reports the missing
                // file in a message box.
                BarSession.WhileModal(() => help.PerformClick(), form =>
                {
                    if (!IsMessageBox(form)) return false;
                    missing = true;
                    form.Close();
                    return true;
                });
                Assert.True(missing);

                // With only the English file present, Help falls back to it; the StartInfo of
                // helpFileProcess names the file that was opened.
                File.WriteAllText(english, "");
                help.PerformClick();
                Assert.EndsWith("ETFramework_en.chm", Framework.Presenter.Presenter.helpFileProcess.StartInfo.FileName);

                // Once the French file exists too, it is chosen over the English one.
                File.WriteAllText(french, "");
                help.PerformClick();
                Assert.EndsWith("ETFramework_fr.chm", Framework.Presenter.Presenter.helpFileProcess.StartInfo.FileName);
            }
            finally
            {
                // The files and the override are removed even on failure, so other tests find no
                // help files and the default culture.
                File.Delete(english);
                File.Delete(french);
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(TestRegistry.FrameworkKey))
                {
                    key.DeleteValue("LanguageOverride", false);
                }
                bar.Dispose();
            }
        }

        [Fact]
        public void LauncherAndAppButtonMessagesSlideTheBarOutAndIn()
        {
            TestRegistry.ClearRegistrations();
            TestRegistry.RegisterEAP("eSettings", 7, "Alririo eSettings Management", "/opt/eSettings", "", "", Color.Red);
            AppBarForm bar = BarSession.Start("0", (int)ABEdge.ABE_TOP);
            try
            {
                // Each of the two messages toggles the bar: the first hides it above the screen,
                // and the second brings it back to Top 0.
                foreach (Win32Lib.WindowsMessages message in new[] { Win32Lib.WindowsMessages.WM_EASYPORTAL_HIDE_APPBAR_CALLED_BY_LAUNCHER,
                                                                     Win32Lib.WindowsMessages.WM_EASYPORTAL_HIDE_APPBAR_CLICKED_BY_APPBUTTONS })
                {
                    SendMessage(bar, message);
                    Assert.False(bar.Visible);
                    Assert.Equal(-Constant.AppBarHeight, bar.Top);
                    SendMessage(bar, message);
                    Assert.True(bar.Visible);
                    Assert.Equal(0, bar.Top);
                }

                // The app buttons' message is heeded only while clicking an eAP hides the bar
                bar.HideBarByClickingeAPs = false;
                // The bar is visible after the loop, so if this message were heeded the bar would
                // hide.
                SendMessage(bar, Win32Lib.WindowsMessages.WM_EASYPORTAL_HIDE_APPBAR_CLICKED_BY_APPBUTTONS);
                Assert.True(bar.Visible);
            }
            finally
            {
                bar.Dispose();
            }
        }

        [Fact]
        public void InformationDialogShowsTheButtonsOfItsSetAndReturnsTheResultOfThePressedOne()
        {
            // Each case holds the button set, the button to press, the result ShowDialog has to
            // return, and the visible button texts in extended, left, right order.
            object[][] cases =
            {
                new object[] { ButtonEnum.YesNoCancel, "extendedButton", DialogResult.Yes, "Yes No Cancel" },
                new object[] { ButtonEnum.YesNoCancel, "leftButton", DialogResult.No, "Yes No Cancel" },
                new object[] { ButtonEnum.YesNoCancel, "rightButton", DialogResult.Cancel, "Yes No Cancel" },
                new object[] { ButtonEnum.RetryCancel, "leftButton", DialogResult.Retry, "Retry Cancel" },
                new object[] { ButtonEnum.OKCancel, "leftButton", DialogResult.OK, "OK Cancel" },
                new object[] { ButtonEnum.OKCancel, "rightButton", DialogResult.Cancel, "OK Cancel" },
                new object[] { ButtonEnum.OK, "rightButton", DialogResult.OK, "OK" },
            };
            foreach (object[] c in cases)
            {
                InformationDialog dialog = new InformationDialog("Title", "Message", ImageEnum.WARNING, (ButtonEnum)c[0]);
                string shown = null;
                bool icon = false;
                DialogResult result = DialogResult.None;
                BarSession.WhileModal(() => result = dialog.ShowDialog(), form =>
                {
                    if (form != dialog) return false;
                    // Texts are read from the three named buttons in that fixed order, skipping
                    // hidden ones. YesNoCancel shows Yes, No and Cancel on extended, left and
                    // right, while OK shows only the right button.
                    shown = string.Join(" ", new[] { "extendedButton", "leftButton", "rightButton" }
                        .Select(n => (Button)form.Controls.Find(n, true)[0]).Where(b => b.Visible).Select(b => b.Text));
                    // Every set is shown with the WARNING image, so the single PictureBox has to
                    // hold an image.
                    icon = form.Controls.OfType<PictureBox>().Single().Image != null;
                    ((Button)form.Controls.Find((string)c[1], true)[0]).PerformClick();
                    return true;
                });
                Assert.Equal((string)c[3], shown);
                Assert.True(icon);
                // ShowDialog returns once the click closes the dialog, so result is set by the
                // time WhileModal returns.
                Assert.Equal((DialogResult)c[2], result);
            }
        }

        [Fact]
        public void AboutDialogPadsTheThirdVersionPartToFourDigits()
        {
            using (AboutDialog about = new AboutDialog())
            {
                about.AddItem("string", "1.2.3.4");
                about.AddItem("version", new Version(1, 2, 3, 45));
                about.AddItem("long", "1.2.34567");
                about.AddItem("short", "7.1");
                System.Windows.Forms.ListView list = about.Controls.OfType<System.Windows.Forms.ListView>().Single();
                // Skip(1) passes over the row the dialog already holds before the added items.
                Assert.Equal(new[] { "1.2.0003", "1.2.0045", "1.2.34567", "7.1" },
                             list.Items.Cast<System.Windows.Forms.ListViewItem>().Skip(1).Select(i => i.SubItems[1].Text));
            }
        }
    }
}
