using System;
using Microsoft.Win32;
using Framework.Library;
using Framework.Library.Enum;
using Framework.UIComponent;

namespace Framework.Presenter
{
    public static class Program
    {
        /// <summary>
        /// Creates the bar for this machine, with the Presenter that attaches the registered eAPs.
        /// MachineType "1" (not a notebook, as WMIAlririoCheck reads it) is the commercial machine,
        /// with the commercial skin and the show tab.
        /// </summary>
        public static AppBar.AppBar CreateBar()
        {
            bool commercial = false;
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ETFRegistryConfig.FrameworkKey, false))
            {
                commercial = key != null && Convert.ToString(key.GetValue("MachineType", "")) == "1";
            }
            AppBar.AppBar.Skin = commercial ? Common.SkinEnum.Commercial : Common.SkinEnum.Consumer;
            Common.SkinStyle = AppBar.AppBar.Skin;

            AppBar.AppBar appBar = new AppBar.AppBar();
            appBar.AlririoMachineType = commercial ? ComputerType.COMMERCIAL : ComputerType.CONSUMER;

            Presenter presenter = new Presenter(appBar);
            presenter.AttachApps();
            return appBar;
        }

        [STAThread]
        static void Main()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.Run(CreateBar());
        }
    }
}
