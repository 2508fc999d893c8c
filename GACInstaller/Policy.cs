/*
 * Builds publisher policy files that redirect a fixed range of versions of several strong-named
 * assemblies to one new version. The three static arrays are read by the same index, so entry i of
 * files, publicKeyTokens and keyFiles together describe one assembly. GeneratePolicyFiles saves
 * one policy XML per assembly in the working directory, writes the matching al.exe commands into
 * genPolicy.cmd, and returns the policy DLL names those commands will produce.
 * GeneratePolicyFileList returns the same names without writing anything.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace GACInstaller
{
    class Policy
    {
        /// <summary>
        /// Assembly names, paired by position with the tokens and key files below, so any insertion
        /// or reordering has to be repeated in the other two arrays. The fifth and sixth entries
        /// share one token and one key file.
        /// </summary>
        static string[] files = new string[] {  "Framework.Host",
                                                "Framework.Library",
                                                "Framework.Model.Controller",
                                                "Framework.Model.ControllerInterface",
                                                "Framework.PasswordCenter",
                                                "Framework.PasswordCenter.resources",
                                                "Framework.PluginInterface",
                                                "Framework.Service.Utility",
                                                "Framework.UIComponent",
                                                "Framework.Utility.CommonFunctions",
                                                "Framework.Utility"  };
        static string[] publicKeyTokens = new string[] {"672b450de5a7e94a",
                                                        "3036420f80dd6947",
                                                        "14bcaafdb44b5951",
                                                        "d842b71b4d6ed079",
                                                        "39e15b057aabce10",
                                                        "39e15b057aabce10",
                                                        "9ecdf03bb2054f94",
                                                        "40d56bd2d2a1d6f8",
                                                        "739b31b1908c49e5",
                                                        "770d2a375f176870",
                                                        "4df5dcab8860d239"};   
        static string[] keyFiles = new string[] {  "Framework.Host\\Framework.host.snk",
                                                   "Framework.Library\\Framework.Library.snk",
                                                   "Framework.Model.Controller\\Framework.Model.Controller.snk",
                                                   "Framework.Model.ControllerInterface\\Framework.Model.ControllerInterface.snk",
                                                   "Framework.PasswordCenter\\Framework.Passwordcenter.snk",
                                                   "Framework.PasswordCenter\\Framework.Passwordcenter.snk",
                                                   "Framework.PluginInterface\\Framework.PluginInterface.snk",
                                                   "Framework.Service.Utility\\Framework.Service.Utility.snk",
                                                   "Framework.UIComponent\\Framework.UIComponent.snk",
                                                   "Framework.Utility.CommonFunctions\\Framework.Utility.CommonFunctions.snk",
                                                   "Framework.Utility\\Framework.utility.snk"   };

        /// <summary>
        /// Together these define the redirect: any version from 3.0.3001.0 through 3.0.3008.0 binds
        /// to 3.0.3009.0, and the policy assembly itself is also stamped 3.0.3009.0.
        /// </summary>
        static string startVersion = "3.0.3001.0";
        static string endVersion = "3.0.3008.0";
        static string newVersion = "3.0.3009.0";
        /// <summary>
        /// Major and minor parts of the policy file names, which follow the
        /// policy.major.minor.assembly pattern; for Framework.Host this gives
        /// policy.3.0.Framework.Host.config and policy.3.0.Framework.Host.dll.
        /// </summary>
        static string filenameMajor = "3";
        static string filenameMinor = "0";
        
        /// <summary>
        /// Arguments for al.exe: {0} is the tool path, {1} the XML to link, {2} the output DLL, {3}
        /// the key file, looked up three directories above the working directory, and {4} the
        /// version of the policy assembly.
        /// </summary>
        static String cmdLine = @" {0} /link:{1} /out:{2} /keyfile:..\..\..\{3} /v:{4}";
        static String alLocation = @"c:\WINDOWS\Microsoft.NET\Framework\v2.0.50727\al.exe ";
        
        static String policyXmlFileNameFmt = "policy.{0}.{1}.{2}.config";
        static String policyDllFileNameFmt = "policy.{0}.{1}.{2}.dll"; 

        /// <summary>
        /// Does not build the DLLs itself; they appear only after genPolicy.cmd is run against the
        /// XML files saved here.
        /// </summary>
        public static List<String> GeneratePolicyFiles()
        {
            // Only prints a warning; generation still goes ahead with every index of files.
            if (files.Length != publicKeyTokens.Length)
            {
                Console.WriteLine("We got {0} files but have only {1} publicKeyTokens", files.Length, publicKeyTokens.Length);
            }
            // Also just a warning; the redirect is generated even when the target version equals
            // an end of the range.
            if (startVersion == newVersion || endVersion == newVersion)
            {
                Console.WriteLine("No need to redirect same version?");
            }
            List<String> cmds = new List<string>();
            List<String> policyDlls = new List<string>();

            for (int index = 0; index < files.Length; index++)
            {

                    // A null culture leaves the culture attribute out. The XML is saved under the
                    // exact name the command links, so the file exists before the script needs it.
                    XmlDocument doc = createPolicyXml(files[index], publicKeyTokens[index], null, startVersion, endVersion, newVersion);
                    doc.Save(String.Format(policyXmlFileNameFmt, filenameMajor, filenameMinor, files[index]));

                    // For Framework.Host this yields al.exe with
                    // /link:policy.3.0.Framework.Host.config /out:policy.3.0.Framework.Host.dll
                    // /keyfile:..\..\..\Framework.Host\Framework.host.snk /v:3.0.3009.0.
                    String cmd = String.Format(cmdLine, alLocation, String.Format(policyXmlFileNameFmt, filenameMajor, filenameMinor, files[index]), String.Format(policyDllFileNameFmt, filenameMajor, filenameMinor, files[index]), keyFiles[index], newVersion);
                    cmds.Add(cmd);
                    policyDlls.Add(String.Format(policyDllFileNameFmt, filenameMajor, filenameMinor, files[index]));
                }

            // The script is written only when there is at least one command, so an empty files
            // array leaves any existing genPolicy.cmd alone. Otherwise CreateText replaces its
            // contents.
            if (cmds.Count > 0)
            {
                FileInfo file = new FileInfo("genPolicy.cmd");
                StreamWriter writer = file.CreateText();
                foreach (String cmd in cmds)
                {
                    writer.WriteLine(cmd);
                }
                writer.Close();
            }

            return policyDlls;
        }

        /// <summary>
        /// Gives the same names, in the same order, as GeneratePolicyFiles, without touching the
        /// disk.
        /// </summary>
        public static List<String> GeneratePolicyFileList()
        {
            if (files.Length != publicKeyTokens.Length)
            {
                Console.WriteLine("We got {0} files but have only {1} publicKeyTokens", files.Length, publicKeyTokens.Length);
            }
            if (startVersion == newVersion || endVersion == newVersion)
            {
                Console.WriteLine("No need to redirect same version?");
            }
            List<String> policyDlls = new List<string>();

            for (int index = 0; index < files.Length; index++)
            {
                policyDlls.Add(String.Format(policyDllFileNameFmt, filenameMajor, filenameMinor, files[index]));
            }


            return policyDlls;
        }

        /// <summary>
        /// Produces configuration/runtime/assemblyBinding/dependentAssembly holding an
        /// assemblyIdentity and a bindingRedirect. The old range becomes a single version when
        /// start and end match.
        /// </summary>
        private static XmlDocument createPolicyXml(String assemblyName, String publicKeyToken, String culture, String oldStartVersion, String oldEndVersion, String newVersion)
        {
            //Generate the document with a root element : configuration
            XmlDocument doc = new XmlDocument();
            XmlDeclaration docNode = doc.CreateXmlDeclaration("1.0", "utf-8", null);

            XmlElement configurationElement = doc.CreateElement("configuration");
            XmlElement runtimeElement = doc.CreateElement("runtime");
            
            // assemblyBinding and the elements in it belong to the binding namespace, where the runtime reads them
            XmlElement assemblyBindingElement = doc.CreateElement("assemblyBinding", "urn:schemas-microsoft-com:asm.v1");
            assemblyBindingElement.SetAttribute("xmlns", "urn:schemas-microsoft-com:asm.v1");
            // Children are created in the parent's namespace so that the serializer does not write
            // xmlns="" on them, which would move them out of the binding namespace.
            XmlElement dependentAssemblyElement = doc.CreateElement("dependentAssembly", assemblyBindingElement.NamespaceURI);
            XmlElement assemblyIdentityElement = doc.CreateElement("assemblyIdentity", assemblyBindingElement.NamespaceURI);
            assemblyIdentityElement.SetAttribute("name", assemblyName);
            assemblyIdentityElement.SetAttribute("publicKeyToken", publicKeyToken);
            if (culture != null && culture != String.Empty)
            {
                assemblyIdentityElement.SetAttribute("culture", culture);
            }
            XmlElement bindingRedirectElement = doc.CreateElement("bindingRedirect", assemblyBindingElement.NamespaceURI);
            String oldVersion = "";
            // With the values used here this gives "3.0.3001.0-3.0.3008.0". Equal bounds give just
            // one version.
            if (oldStartVersion != oldEndVersion)
            {
                oldVersion = String.Format("{0}-{1}", oldStartVersion, oldEndVersion);
            }
            else
            {
                oldVersion = oldStartVersion;
            }
            bindingRedirectElement.SetAttribute("oldVersion", oldVersion);
            bindingRedirectElement.SetAttribute("newVersion", newVersion);

            // The declaration is attached before the root because it must come first in the
            // document.
            doc.AppendChild(docNode);

            // The tree is assembled from the innermost elements outward, and the root is attached
            // to the document last.
            dependentAssemblyElement.AppendChild(assemblyIdentityElement);
            dependentAssemblyElement.AppendChild(bindingRedirectElement);
            assemblyBindingElement.AppendChild(dependentAssemblyElement);
            runtimeElement.AppendChild(assemblyBindingElement);
            configurationElement.AppendChild(runtimeElement);

            doc.AppendChild(configurationElement);
            return doc;
        }
    }
}
