using System;
using System.Collections;
using System.IO;
using System.Xml;
using Framework.Library.Enum;

namespace Framework.Utility.CommonFunctions
{
    /// <summary>
    /// eAP settings: one XML file per eAP and scope, global settings in a machine-wide folder and
    /// user settings in the user's own. aryParams names the place of a value: the path of elements
    /// from the root element, which the caller gives as "configs", down to the setting.
    /// </summary>
    /// <example>
    /// Write("eSettings", SettingScope.UserSetting, "Volume", "7", new ArrayList { "configs", "audio" })
    /// stores &lt;configs&gt;&lt;audio&gt;&lt;setting name="Volume"&gt;7&lt;/setting&gt;&lt;/audio&gt;&lt;/configs&gt;.
    /// </example>
    public static class Utility_Config_Lib
    {
        private const string RootElement = "configs";
        private const string SettingElement = "setting";
        private static readonly object fileLock = new object();

        /// <summary>
        /// The settings file of the eAP in the scope
        /// </summary>
        private static string ConfigFile(string eAPName, SettingScope scope)
        {
            Environment.SpecialFolder folder = (scope == SettingScope.GlobalSetting) ?
                Environment.SpecialFolder.CommonApplicationData : Environment.SpecialFolder.ApplicationData;
            return Path.Combine(Environment.GetFolderPath(folder), "Alririo", "Empowering Technology 3.0", "Config", eAPName + ".xml");
        }

        /// <summary>
        /// Stores the value under the name at the place aryParams gives, replacing a value of that
        /// name there
        /// </summary>
        public static void Write(string eAPName, SettingScope GlobalSetting, string VariableName, string VariableValue, ArrayList aryParams)
        {
            lock (fileLock)
            {
                XmlDocument doc = Load(eAPName, GlobalSetting);
                XmlElement place = doc.DocumentElement;
                if (aryParams != null)
                {
                    for (int i = 0; i < aryParams.Count; i++)
                    {
                        string name = Convert.ToString(aryParams[i]);
                        if (i == 0 && name == RootElement)
                        {
                            continue;
                        }
                        XmlElement child = place[name];
                        if (child == null)
                        {
                            child = (XmlElement)place.AppendChild(doc.CreateElement(name));
                        }
                        place = child;
                    }
                }

                XmlElement setting = null;
                foreach (XmlElement candidate in place.SelectNodes(SettingElement))
                {
                    if (candidate.GetAttribute("name") == VariableName)
                    {
                        setting = candidate;
                    }
                }
                if (setting == null)
                {
                    setting = (XmlElement)place.AppendChild(doc.CreateElement(SettingElement));
                    setting.SetAttribute("name", VariableName);
                }
                setting.InnerText = VariableValue;
                Save(doc, eAPName, GlobalSetting);
            }
        }

        /// <summary>
        /// The values stored under the name, wherever they were placed, in document order
        /// </summary>
        public static ArrayList Read(string eAPName, SettingScope GlobalSetting, string VariableName)
        {
            ArrayList values = new ArrayList();
            lock (fileLock)
            {
                foreach (XmlElement setting in Find(Load(eAPName, GlobalSetting), VariableName))
                {
                    values.Add(setting.InnerText);
                }
            }
            return values;
        }

        public static bool Exist(string eAPName, SettingScope GlobalSetting, string VariableName)
        {
            return Read(eAPName, GlobalSetting, VariableName).Count > 0;
        }

        /// <summary>
        /// Removes every value stored under the name
        /// </summary>
        public static void Remove(string eAPName, SettingScope GlobalSetting, string VariableName)
        {
            lock (fileLock)
            {
                XmlDocument doc = Load(eAPName, GlobalSetting);
                foreach (XmlElement setting in Find(doc, VariableName))
                {
                    setting.ParentNode.RemoveChild(setting);
                }
                Save(doc, eAPName, GlobalSetting);
            }
        }

        private static ArrayList Find(XmlDocument doc, string VariableName)
        {
            ArrayList found = new ArrayList();
            foreach (XmlElement setting in doc.GetElementsByTagName(SettingElement))
            {
                if (setting.GetAttribute("name") == VariableName)
                {
                    found.Add(setting);
                }
            }
            return found;
        }

        private static XmlDocument Load(string eAPName, SettingScope scope)
        {
            XmlDocument doc = new XmlDocument();
            string file = ConfigFile(eAPName, scope);
            if (File.Exists(file))
            {
                doc.Load(file);
            }
            else
            {
                doc.AppendChild(doc.CreateElement(RootElement));
            }
            return doc;
        }

        private static void Save(XmlDocument doc, string eAPName, SettingScope scope)
        {
            string file = ConfigFile(eAPName, scope);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            doc.Save(file);
        }
    }
}
