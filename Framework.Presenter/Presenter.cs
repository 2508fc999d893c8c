/*
 * Connects an app bar view to an application host and handles the bar's user actions. The
 * constructor subscribes to view events and host updates, and AttachApps then fills the bar with
 * the host's applications. Host updates attach slide menus to the matching buttons, and
 * context-menu commands open online support, the About dialog or help, or exit. The help viewer
 * process is held in a static field shared by LaunchHelp and CloseHelpFile under one lock. Exit
 * saves the tab position and dock edge before disposing the view, because both are read from the
 * view.
 */
using System;
using System.IO;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Win32;
using Framework.AppBar;
using Framework.AppBar.Dialog;
using Framework.Host;
using Framework.Library;
using Framework.Library.Enum;
using Framework.Library.Struct;
using Framework.UIComponent;
using Framework.PluginInterface;

namespace Framework.Presenter
{
    /// <summary>
    /// Owns one view and one host for its lifetime, and reacts to their events.
    /// </summary>
    public class Presenter
    {
        private AppBar.AppBar appBarView = null;
        private AppHost appHost = null;
        private AboutDialog aboutDialog = null;
        /// <summary>
        /// Window handle of a running help viewer found by LaunchHelp; zero means none was found.
        /// </summary>
        private IntPtr helpProcHwnd = IntPtr.Zero;
        /// <summary>
        /// Static, so every Presenter shares one help process; it is written in LaunchHelp and read
        /// in CloseHelpFile, both under helpFileProcessLock.
        /// </summary>
        public static Process helpFileProcess = null;
        private static Object helpFileProcessLock = new Object();
        /// <summary>
        /// Set by AttachApps to the host's application count; the public setter stores any value
        /// without checks.
        /// </summary>
        private int appsCount = 0;

        public int AppsCount
        {
            get { return appsCount; }
            set { appsCount = value; }
        }

        /// <summary>
        /// A null bar is replaced by a new default bar. The host's menu plugins are not initialised
        /// here but later, once the bar's window handle exists.
        /// </summary>
        public Presenter(AppBar.AppBar appbar)
        {
            if (appbar == null)
            {
                appbar = new AppBar.AppBar();
            }

            this.appBarView = appbar;
            this.appHost = new AppHost();

            this.appBarView.OnPortalHandleCreated += new EventHandler(appBarView_OnHandleCreated);
            this.appBarView.OnMenuItemClicked += new AppBar.AppBar.ContextMenuItemClickHandler(appBarView_OnMenuItemClicked);
            this.appBarView.OnLaunchProcess += new AppBar.AppBar.LaunchProcessHandler(appBarView_OnLaunchProcess);
            this.appHost.OnAppUpdate += new UpdateHandler(appHost_OnAppUpdate);
        }

        /// <summary>
        /// Builds one button per host application and decides whether clicking an app hides the
        /// bar. The flag starts true, and the first listed plugin whose machine-wide key holds
        /// HideBar "0" turns it off. After that the check at the loop's end is skipped for the
        /// remaining apps. For example, with eLock first and HideBar "0", the flag goes false at i
        /// = 0 and no key is read at i = 1.
        /// </summary>
        public void AttachApps()
        {
            appBarView.HideBarByClickingeAPs = true;

            if (appBarView != null && appHost != null && appHost.ApplicationsCollection != null)
            {
                appsCount = appHost.ApplicationsCollection.Count;

                // With no applications only the bar's position is computed, and layout is never
                // suspended.
                if (appsCount == 0)
                {
                    appBarView.CalculatePosition();
                    return;
                }

                // Layout stays suspended while buttons are added, and the position is computed
                // before resuming, so the bar is laid out once and not after every button.
                appBarView.SuspendLayout();
                for (int i = 0; i < appsCount; ++i)
                {
                    Framework.Host.Application app = appHost.ApplicationsCollection[i];
                    if (app != null)
                    {
                        // The button gets the collection index i even when earlier entries were
                        // null and skipped, so button indexes match collection indexes.
                        appBarView.AddApps(i, app);
                    }

                    if (appBarView.HideBarByClickingeAPs)
                    {
                        try
                        {
                            RegistryKey regKey = null;
                            // A null entry makes this AppName read throw, and the empty catch
                            // below absorbs it; a registry failure is absorbed the same way and
                            // leaves the flag as it was.
                            switch (appHost.ApplicationsCollection[i].AppName)
                            {
                                
                                case "Alririo eSettings Management":
                                    regKey = Registry.LocalMachine.OpenSubKey(@"Software\Alririo\Empowering Technology 3.0\Framework\Plugins\eSettings");
                                    if (regKey != null)
                                    {
                                        if (regKey.GetValue("HideBar") != null && regKey.GetValue("HideBar").ToString() == "0")
                                            appBarView.HideBarByClickingeAPs = false;
                                        regKey.Close();
                                    }
                                    break;
                                case "Alririo eLock Management":
                                    regKey = Registry.LocalMachine.OpenSubKey(@"Software\Alririo\Empowering Technology 3.0\Framework\Plugins\eLock");
                                    if (regKey != null)
                                    {
                                        if (regKey.GetValue("HideBar") != null && regKey.GetValue("HideBar").ToString() == "0")
                                            appBarView.HideBarByClickingeAPs = false;
                                        regKey.Close();
                                    }
                                    break;
                                case "Alririo ePower Management":
                                    regKey = Registry.LocalMachine.OpenSubKey(@"Software\Alririo\Empowering Technology 3.0\Framework\Plugins\ePower");
                                    if (regKey != null)
                                    {
                                        if (regKey.GetValue("HideBar") != null && regKey.GetValue("HideBar").ToString() == "0")
                                            appBarView.HideBarByClickingeAPs = false;
                                        regKey.Close();
                                    }
                                    break;
                                case "Alririo eAudio Management":
                                    regKey = Registry.LocalMachine.OpenSubKey(@"Software\Alririo\Empowering Technology 3.0\Framework\Plugins\eAudio");
                                    if (regKey != null)
                                    {
                                        if (regKey.GetValue("HideBar") != null && regKey.GetValue("HideBar").ToString() == "0")
                                            appBarView.HideBarByClickingeAPs = false;
                                        regKey.Close();
                                    }
                                    break;
                                case "Alririo eDataSecurity Management":
                                    regKey = Registry.LocalMachine.OpenSubKey(@"Software\Alririo\Empowering Technology 3.0\Framework\Plugins\eDataSecurity");
                                    if (regKey != null)
                                    {
                                        if (regKey.GetValue("HideBar") != null && regKey.GetValue("HideBar").ToString() == "0")
                                            appBarView.HideBarByClickingeAPs = false;
                                        regKey.Close();
                                    }
                                    break;
                                case "Alririo eRecovery Management":
                                    regKey = Registry.LocalMachine.OpenSubKey(@"Software\Alririo\Empowering Technology 3.0\Framework\Plugins\eRecovery");
                                    if (regKey != null)
                                    {
                                        if (regKey.GetValue("HideBar") != null && regKey.GetValue("HideBar").ToString() == "0")
                                            appBarView.HideBarByClickingeAPs = false;
                                        regKey.Close();
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                        catch { }
                    }
                }
                appBarView.CalculatePosition();
                appBarView.ResumeLayout();
            }
        }

        /// <summary>
        /// BeginInvoke needs a created window handle, so the host's menu plugin setup is posted
        /// from this handler to run later on the bar's UI thread.
        /// </summary>
        private void appBarView_OnHandleCreated(object sender, EventArgs e)
        {
            appBarView.BeginInvoke(
                new MethodInvoker(
                    appHost.InitMenuPluginInstance));
        }

        /// <summary>
        /// Finds the button whose AppID equals the update's ID and handles only the Ready update;
        /// other update kinds are ignored. The loop stops at the first matching button.
        /// </summary>
        private void appHost_OnAppUpdate(object sender, UpdateEventArgs args)
        {
            if (appBarView != null && appBarView.AppBtnCollection != null)
            {
                foreach (AppButton appBtn in appBarView.AppBtnCollection)
                {
                    if (appBtn.AppID == args.ID)
                    {
                        foreach (UpdateObject update in args.UpdateObjects)
                        {
                            switch (update)
                            {
                                case UpdateObject.Ready:
                                    {
                                        // A sender that is not an ISlideMenu is ignored, and the
                                        // button's Tag is left unchanged.
                                        ISlideMenu smenu = sender as ISlideMenu;
                                        if (smenu != null)
                                        {
                                            // The button's Tag now holds the plugin's slide menu
                                            // for later hover painting.
                                            appBtn.Tag = smenu;
                                            //When plugin is updating, check if the app button is hovered, decide whether to paint slidemenu
                                            POINT cursorPos;
                                            Win32Lib.GetCursorPos(out cursorPos);
                                            // The screen cursor position is converted to the bar's
                                            // client coordinates so it can be compared with the
                                            // button's bounds.
                                            if (appBtn.Bounds.Contains(appBarView.PointToClient((Point)cursorPos)))
                                            {
                                                appBarView.OnPaintHoveredAppBtn(appBtn, new EventArgs());
                                            }
                                        }
                                        break;
                                    }
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// A request for a file that does not exist is dropped without notice.
        /// </summary>
        private void appBarView_OnLaunchProcess(object sender, ProcEventArgs args)
        {
            if (File.Exists(args.FileName))
            {
                LaunchProcess(args.FileName, args.Arguments);
            }
        }

        private void appBarView_OnMenuItemClicked(
            object sender, AppBar.AppBar.ContextMenuItemEnum item)
        {
            switch (item)
            {
                case AppBar.AppBar.ContextMenuItemEnum.OnlineSupport:
                    LaunchOnlineSupport();
                    break;
                case AppBar.AppBar.ContextMenuItemEnum.About:
                    OpenAbout();
                    break;
                case AppBar.AppBar.ContextMenuItemEnum.Help:
                    LaunchHelp();
                    break;
                case AppBar.AppBar.ContextMenuItemEnum.Exit:
                    Exit();
                    break;
            }
        }

        /// <summary>
        /// Starts a program with arguments and releases the Process object at once; disposing frees
        /// the handle but does not stop the started program. Start failures are swallowed, and an
        /// empty file name returns before anything is created.
        /// </summary>
        private void LaunchProcess(string fileName, string arguments)
        {
            if (fileName == String.Empty)
            {
                return;
            }

            Process process = new Process();
            process.StartInfo.FileName = fileName;
            process.StartInfo.Arguments = arguments;
            try
            {
                process.Start();
            }
            catch { }
            process.Dispose();
        }

        private void LaunchOnlineSupport()
        {
            try
            {
                // Started here, not by LaunchProcess, which drops the error that the fallback below waits for
                using (Process.Start(Helper.GetDefaultBrowser(), Framework.Library.ETFRegistryConfig.HKLM.SupportURL)) { }
            }
            catch (Exception e)
            {
                // The error is shown first, then the same support address is handed to
                // explorer.exe as the fallback.
                MessageBox.Show(e.Message);
                LaunchProcess("explorer.exe", Framework.Library.ETFRegistryConfig.HKLM.SupportURL);
            }
        }
                          
        /// <summary>
        /// Reuses one dialog until its close event clears the field. Each app adds its menu
        /// plugin's file version if it has a menu, otherwise its service plugin's version if that
        /// path is non-empty. Apps with neither are left out. ShowDialog is modal, so this blocks
        /// until the dialog closes.
        /// </summary>
        private void OpenAbout()
        {   
            if (aboutDialog == null)
            {
                aboutDialog = new AboutDialog();
                aboutDialog.OnDialogClosed += new EventHandler(OnDialogClosedHandler);
            }

            foreach (Framework.Host.Application app in appHost.ApplicationsCollection)
            {
                if (app.HasMenu)
                {
                    aboutDialog.AddItem(app.AppName ,GetFileVersionInfo(app.MenuPluginAssemblyFilePath));
                }
                else if (app.ServicePluginAssemblyFilePath != "")
                {
                    aboutDialog.AddItem(app.AppName, GetFileVersionInfo(app.ServicePluginAssemblyFilePath));
                }
            }

            aboutDialog.ShowDialog();
        }

        /// <summary>
        /// Returns the file's FileVersion resource, or an empty string when the file does not
        /// exist.
        /// </summary>
        private string GetFileVersionInfo(string filepath)
        {
            if (File.Exists(filepath))
            {
                return FileVersionInfo.GetVersionInfo(filepath).FileVersion;
            }
            return "";
        }

        /// <summary>
        /// Clears the cached dialog only when the sender's exact type is AboutDialog, so the next
        /// OpenAbout creates a fresh one.
        /// </summary>
        private void OnDialogClosedHandler(object sender, EventArgs e)
        {
            Type type = sender.GetType();
            if (type == typeof(Framework.AppBar.Dialog.AboutDialog))
            {
                aboutDialog = null;
            }
        }

        /// <summary>
        /// Reuses a help window that is already open, found by its window class and title;
        /// otherwise it starts the culture's help file.
        /// </summary>
        private void LaunchHelp()
        {
            // Looking for instance of help file
            helpProcHwnd = Win32Lib.FindWindow("HH Parent", "Alririo Empowering Technology Framework");

            if (helpProcHwnd == IntPtr.Zero)
            {
                string helpFileName = "{0}\\ETFramework_{1}.chm";
                System.Globalization.CultureInfo culture = Utility.eAPHelper.GetCurrentUICulture();
                // A specific culture uses its parent's name and a neutral culture its own: "de-DE"
                // has parent "de" and gives ETFramework_de.chm, while "fr" has the invariant
                // culture as parent, whose name is empty, so "fr" is used.
                string fileName = culture.Parent.Name == String.Empty ? culture.Name : culture.Parent.Name;
                string helpPath = String.Format(helpFileName, System.Windows.Forms.Application.StartupPath, fileName);

                if (!File.Exists(helpPath))
                {
                    // Falls back to the English help file, and shows an error and returns if that
                    // is missing too.
                    helpPath = String.Format(helpFileName, System.Windows.Forms.Application.StartupPath, "en");

                    if (!File.Exists(helpPath))
                    {
                        MessageBox.Show(
                            "Sorry! Help file is missing. Please reinstall Empowering Technology Framework to solve this problem.",
                            "Alririo Empowering Technology",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        return;
                    }
                }
                // The lock keeps CloseHelpFile from reading the static process while it is being
                // replaced; start failures are ignored and leave the new, unstarted Process
                // stored.
                lock (helpFileProcessLock)
                {
                    helpFileProcess = new Process();
                    helpFileProcess.StartInfo.FileName = helpPath;

                    try
                    {
                        helpFileProcess.Start();
                    }
                    catch { }
                }
            }
            else
            {
                //Once Loading completed, the SW_RESTORE will make invisible circle hidden
                const int SW_RESTORE = 9;
                // Restores a minimized help window and brings it to the front.
                Win32Lib.ShowWindow(helpProcHwnd, SW_RESTORE);
                Win32Lib.SetForegroundWindow(helpProcHwnd);
            }
        }

        /// <summary>
        /// Asks the help viewer's main window to close and does not kill the process. Any exception
        /// ends the method, and the static reference is kept.
        /// </summary>
        public void CloseHelpFile()
        {
            lock (helpFileProcessLock)
            {
                if (helpFileProcess != null)
                {
                    try
                    {
                        helpFileProcess.CloseMainWindow();
                    }
                    catch { return; }
                }
            }
        }

        /// <summary>
        /// Closes help, saves the tab position and dock edge, then disposes the view; disposing
        /// comes last because the saved values are read from the view.
        /// </summary>
        private void Exit()
        {
            CloseHelpFile();
            switch (appBarView.AlririoMachineType)
            {
                case ComputerType.COMMERCIAL: //the machine with the show tab
                // A centred tab is stored as -1. For example, on a 1280-wide primary monitor with
                // an 80-wide tab, centred X is (1280 - 80) / 2 = 600. A tab at 600 stores -1, a
                // tab the user moved stores its X, and otherwise the stored value is left
                // unchanged.
                if (appBarView.showTab.Location.X == (SystemInformation.PrimaryMonitorSize.Width - appBarView.showTab.Size.Width) / 2)
                    {
                        Library.ETFRegistryConfig.HKCU.eTabPosX = -1;
                    }
                    else if (appBarView.showTab.isTabChangedPos)
                    {
                        Library.ETFRegistryConfig.HKCU.eTabPosX = appBarView.showTab.Location.X;
                    }
                    break;
            }

            // The dock edge comes from a static member of the bar type, so it is read the same way
            // whichever bar instance is shown.
            Library.ETFRegistryConfig.HKCU.Dock = AppBar.AppBar.DockEgde;

            if (appBarView != null)
            {
                appBarView.Dispose();
            }
        }
    }
}
