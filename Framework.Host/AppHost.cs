using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Framework.Library;
using Framework.PluginInterface;

namespace Framework.Host
{
    /// <summary>
    /// The installed eAPs, read from their registrations under the framework key's Plugins
    /// subkeys, in the order of their IDs, and their menu plug-ins.
    /// </summary>
    /// <remarks>
    /// A registration (HKLM\...\Framework\Plugins\&lt;eAP&gt;) holds the values ID (DWORD),
    /// AppName, FilePath, MenuPlugin and ServicePlugin (assembly paths), CommercialImage,
    /// ConsumerImageNormal, ConsumerImageHover, ConsumerImagePressed and AppNameImage (image
    /// files); HideBar "0" keeps the bar when its button is clicked.
    /// </remarks>
    public class AppHost
    {
        public const string PluginsKey = ETFRegistryConfig.FrameworkKey + @"\Plugins";

        private readonly Collection<Application> applications = new Collection<Application>();
        private readonly Collection<ISlideMenu> menus = new Collection<ISlideMenu>();

        /// <summary>A menu plug-in reports an update; the sender is its ISlideMenu</summary>
        public event UpdateHandler OnAppUpdate;

        public AppHost()
        {
            using (RegistryKey plugins = Registry.LocalMachine.OpenSubKey(PluginsKey, false))
            {
                if (plugins == null)
                {
                    return;
                }
                foreach (string name in plugins.GetSubKeyNames())
                {
                    using (RegistryKey registration = plugins.OpenSubKey(name, false))
                    {
                        Insert(Read(registration));
                    }
                }
            }
        }

        public Collection<Application> ApplicationsCollection
        {
            get { return applications; }
        }

        private void Insert(Application app)
        {
            int index = 0;
            while (index < applications.Count && applications[index].ID <= app.ID)
            {
                index++;
            }
            applications.Insert(index, app);
        }

        private static Application Read(RegistryKey registration)
        {
            Application app = new Application();
            app.ID = Convert.ToInt32(registration.GetValue("ID", 0));
            app.AppName = Convert.ToString(registration.GetValue("AppName", ""));
            app.FilePath = Convert.ToString(registration.GetValue("FilePath", ""));
            app.MenuPluginAssemblyFilePath = Convert.ToString(registration.GetValue("MenuPlugin", ""));
            app.ServicePluginAssemblyFilePath = Convert.ToString(registration.GetValue("ServicePlugin", ""));
            app.CommercialAppImage = LoadImage(registration, "CommercialImage");
            app.AppNameImage = LoadImage(registration, "AppNameImage");

            Image[] consumer = new Image[] { LoadImage(registration, "ConsumerImageNormal"),
                                             LoadImage(registration, "ConsumerImageHover"),
                                             LoadImage(registration, "ConsumerImagePressed") };
            app.ConsumerAppImages = Array.IndexOf(consumer, null) < 0 ? consumer : null;
            return app;
        }

        private static Image LoadImage(RegistryKey registration, string name)
        {
            string file = Convert.ToString(registration.GetValue(name, ""));
            if (file == "" || !File.Exists(file))
            {
                return null;
            }
            using (Image image = Image.FromFile(file))
            {
                return new Bitmap(image);
            }
        }

        /// <summary>
        /// Loads the menu plug-in of each eAP that has one, creates its ISlideMenu and passes its
        /// updates on as OnAppUpdate. Runs on the bar's thread, whose handle the menus use.
        /// </summary>
        public void InitMenuPluginInstance()
        {
            foreach (Application app in applications)
            {
                if (!app.HasMenu)
                {
                    continue;
                }
                try
                {
                    Assembly assembly = Assembly.LoadFrom(app.MenuPluginAssemblyFilePath);
                    foreach (Type type in assembly.GetTypes())
                    {
                        if (typeof(ISlideMenu).IsAssignableFrom(type) && !type.IsAbstract)
                        {
                            ISlideMenu menu = (ISlideMenu)Activator.CreateInstance(type);
                            menu.OnUpdateMenu += delegate(object sender, UpdateEventArgs args)
                            {
                                if (OnAppUpdate != null)
                                {
                                    OnAppUpdate(menu, args);
                                }
                            };
                            menus.Add(menu);
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("Menu plug-in of {0} not loaded: {1}", app.AppName, e.Message);
                }
            }
        }
    }
}
