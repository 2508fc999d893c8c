/*
 * Command-line tool that puts the framework's assemblies, log4net and the culture-folder resource
 * assemblies into the global assembly cache through Publish, or takes them out, together with the
 * policy files Policy lists. Main reads only the first argument. With -i it installs the fixed
 * file list and then the policy list, -u removes them in the same order, and -p only has Policy
 * generate its policy files. Each install and uninstall helper makes its own Publish and calls it
 * once per entry, one entry after another.
 */
using System;
using System.Collections.Generic;
using System.EnterpriseServices;
using System.EnterpriseServices.Internal;

namespace GACInstaller
{
    class Program
    {
        /// <summary>
        /// 38 entries: eleven assemblies in the current folder and one
        /// Framework.PasswordCenter.resources.dll in each of 27 culture subfolders. The paths are
        /// relative, so they resolve against the current directory, and the tool has to run from
        /// the folder that holds them. The Publish shown here swaps each backslash for the
        /// platform's separator before calling gacutil.
        /// </summary>
        static string[] files = new string[] {  "Framework.Host.dll",
                                                "Framework.Library.dll",
                                                "Framework.Model.Controller.dll",
                                                "Framework.Model.ControllerInterface.dll",
                                                "Framework.PasswordCenter.dll",
                                                "Framework.PluginInterface.dll",
                                                "Framework.Service.Utility.dll",
                                                "Framework.UIComponent.dll",
                                                "Framework.Utility.CommonFunctions.dll",
                                                "Framework.Utility.dll", 
                                                "log4net.dll", 
                                                @"bg\Framework.PasswordCenter.resources.dll",
                                                @"cs\Framework.PasswordCenter.resources.dll",
                                                @"da\Framework.PasswordCenter.resources.dll",
                                                @"de\Framework.PasswordCenter.resources.dll",
                                                @"el\Framework.PasswordCenter.resources.dll",
                                                @"es\Framework.PasswordCenter.resources.dll",
                                                @"et\Framework.PasswordCenter.resources.dll",
                                                @"fi\Framework.PasswordCenter.resources.dll",
                                                @"fr\Framework.PasswordCenter.resources.dll",
                                                @"hr\Framework.PasswordCenter.resources.dll",
                                                @"hu\Framework.PasswordCenter.resources.dll",
                                                @"it\Framework.PasswordCenter.resources.dll",
                                                @"ja\Framework.PasswordCenter.resources.dll",
                                                @"lt\Framework.PasswordCenter.resources.dll",
                                                @"lv\Framework.PasswordCenter.resources.dll",
                                                @"nl\Framework.PasswordCenter.resources.dll",
                                                @"no\Framework.PasswordCenter.resources.dll",
                                                @"pl\Framework.PasswordCenter.resources.dll",
                                                @"pt\Framework.PasswordCenter.resources.dll",
                                                @"ro\Framework.PasswordCenter.resources.dll",
                                                @"ru\Framework.PasswordCenter.resources.dll",
                                                @"sk\Framework.PasswordCenter.resources.dll",
                                                @"sl\Framework.PasswordCenter.resources.dll",
                                                @"sv\Framework.PasswordCenter.resources.dll",
                                                @"tr\Framework.PasswordCenter.resources.dll",
                                                @"zh-CHS\Framework.PasswordCenter.resources.dll",
                                                @"zh-CHT\Framework.PasswordCenter.resources.dll"  };

        static string[] Uninstallfiles = new string[] {  "Framework.Host",
                                                         "Framework.Library",
                                                         "Framework.Model.Controller",
                                                         "Framework.Model.ControllerInterface",
                                                         "Framework.PasswordCenter",
                                                         "Framework.PluginInterface",
                                                         "Framework.Service.Utility",
                                                         "Framework.UIComponent",
                                                         "Framework.Utility.CommonFunctions",
                                                         "Framework.Utility",
                                                         "log4net", 
                                                         @"bg\Framework.PasswordCenter.resources",
                                                         @"cs\Framework.PasswordCenter.resources",
                                                         @"da\Framework.PasswordCenter.resources",
                                                         @"de\Framework.PasswordCenter.resources",
                                                         @"el\Framework.PasswordCenter.resources",
                                                         @"es\Framework.PasswordCenter.resources",
                                                         @"et\Framework.PasswordCenter.resources",
                                                         @"fi\Framework.PasswordCenter.resources",
                                                         @"fr\Framework.PasswordCenter.resources",
                                                         @"hr\Framework.PasswordCenter.resources",
                                                         @"hu\Framework.PasswordCenter.resources",
                                                         @"it\Framework.PasswordCenter.resources",
                                                         @"ja\Framework.PasswordCenter.resources",
                                                         @"lt\Framework.PasswordCenter.resources",
                                                         @"lv\Framework.PasswordCenter.resources",
                                                         @"nl\Framework.PasswordCenter.resources",
                                                         @"no\Framework.PasswordCenter.resources",
                                                         @"pl\Framework.PasswordCenter.resources",
                                                         @"pt\Framework.PasswordCenter.resources",
                                                         @"ro\Framework.PasswordCenter.resources",
                                                         @"ru\Framework.PasswordCenter.resources",
                                                         @"sk\Framework.PasswordCenter.resources",
                                                         @"sl\Framework.PasswordCenter.resources",
                                                         @"sv\Framework.PasswordCenter.resources",
                                                         @"tr\Framework.PasswordCenter.resources",
                                                         @"zh-CHS\Framework.PasswordCenter.resources",
                                                         @"zh-CHT\Framework.PasswordCenter.resources"  };

        /// <summary>
        /// Only args[0] is read, compared case-sensitively with the listed spellings: -i and -I
        /// both install, but any other form such as /i ends in "Unrecognized command". Any further
        /// arguments are ignored. With no argument only the usage line is printed and the cache is
        /// not touched.
        /// </summary>
        static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                switch (args[0])
                {
                    // Installs the fixed assemblies before the policy files; the policy list is
                    // asked of Policy each time and is not stored.
                    case "-i":
                    case "-I":
                        //install files
                        install();

                        //then install policy files
                        List<String> policyFiles = Policy.GeneratePolicyFileList();
                        install(policyFiles);

                        break;
                    // Uninstall keeps install's order: the fixed files first, then the policy
                    // list. That list is generated again here, so it has to give the same names it
                    // gave at install for each policy file to be removed.
                    case "-u":
                    case "-U":
                        uninstall();

                        List<String> policyFiles1 = Policy.GeneratePolicyFileList();
                        uninstall(policyFiles1);
                        break;
                    case "-P":
                    case "-p":
                        // -p only has Policy write its files; nothing is put into or taken out of
                        // the cache.
                        Policy.GeneratePolicyFiles();
                        break;
                    default:
                        Console.WriteLine("Unrecognized command");
                        break;
                }
            }
            else
            {
                Console.WriteLine("Use -i to install, -u to uninstall");
            }
        }

        /// <summary>
        /// Sends each entry to GacInstall in list order. An empty list does nothing, and a null
        /// list throws NullReferenceException at the foreach.
        /// </summary>
        private static void install(List<String> policyfiles)
        {
            Publish p = new Publish();

            foreach (String policyFile in policyfiles)
            {
                // With the Publish shown here each call starts gacutil -i and waits for it to
                // exit, leaving gacutil's messages on the console, so a missing or refused file
                // does not stop the loop.
                p.GacInstall(policyFile);
            }
        }

        /// <summary>
        /// Removes each listed policy file. GacRemove takes a path, and the shown Publish cuts it
        /// down to the file name without folders or extension before running gacutil -u.
        /// </summary>
        private static void uninstall(List<String> policyfiles)
        {
            Publish p = new Publish();

            foreach (String policyFile in policyfiles)
            {
                p.GacRemove(policyFile);
            }
        } 

        /// <summary>
        /// Walks files, the .dll paths, and not bare names, because GacRemove derives the assembly
        /// name itself. For example "Framework.Host.dll" becomes gacutil -u "Framework.Host", and
        /// "bg\Framework.PasswordCenter.resources.dll" becomes
        /// "Framework.PasswordCenter.resources".
        /// </summary>
        private static void uninstall()
        {
            Publish p = new Publish();
            foreach (String file in files)
            {
                p.GacRemove(file);
            }
        }

        /// <summary>
        /// Installs in array order, so the main assemblies go in before the culture resource
        /// assemblies that follow them in files.
        /// </summary>
        private static void install()
        {
            Publish p = new Publish();
            foreach (String file in files)
            {
                p.GacInstall(file);
            }
        }
    }
}
