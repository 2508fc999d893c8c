using System.Drawing;

namespace Framework.Host
{
    /// <summary>
    /// One registered eAP: its program, its images and its plug-in assemblies
    /// </summary>
    public class Application
    {
        public int ID { get; set; }
        public string AppName { get; set; }
        /// <summary>The eAP's program, started by its app button</summary>
        public string FilePath { get; set; }
        /// <summary>The image on the commercial skin's app button</summary>
        public Image CommercialAppImage { get; set; }
        /// <summary>The consumer skin's button images: normal, hover and pressed</summary>
        public Image[] ConsumerAppImages { get; set; }
        /// <summary>The eAP's name as an image</summary>
        public Image AppNameImage { get; set; }
        /// <summary>The assembly of the eAP's menu plug-in (ISlideMenu); "" for none</summary>
        public string MenuPluginAssemblyFilePath { get; set; }
        /// <summary>The assembly of the eAP's service plug-in (IServicePlugin); "" for none</summary>
        public string ServicePluginAssemblyFilePath { get; set; }

        public bool HasMenu
        {
            get { return MenuPluginAssemblyFilePath != ""; }
        }
    }
}
