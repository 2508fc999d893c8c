/*
 * Drives firmware settings through WMI methods on one SystemSetting object in root\WMI: BIOS
 * passwords, boot order, asset tag, fast boot, a D2D status flag and the OBR button event.
 * GetInt15Instance must run first; it finds that object, keeps it in the static tempInstance, and
 * records in the registry value ForceInt15 whether it was found ("0") or not ("1"). Each setting
 * method fills the WMI method's input parameters, invokes it and reads uErrorCode or a result
 * field. Exceptions are caught, optionally logged, and turned into false or null. OBRPushed fans a
 * button press out to remote subscribers.
 */
using System;
using System.Management;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Lifetime;
using Framework.Library;
using Framework.Library.Enum;
using Framework.Model.ControllerInterface;
using HKLM = Framework.Library.ETFRegistryConfig.HKLM;

namespace Framework.Model.Controller
{
    public class INT15Ctrl : MarshalByRefObject, IINT15Ctrl
    {
        /// <summary>
        /// Backing delegate for OnOBRPushed; OBRPushed reads it directly, while subscribers go
        /// through the synchronized accessors.
        /// </summary>
        private OnOBRPushedEventHandler OnOBRPushedEvent;

        #region Private Variable
        /// <summary>
        /// Scratch parameter objects shared by the methods of this instance; each call overwrites
        /// both before use, so their contents only mean something within a single call.
        /// </summary>
        private ManagementBaseObject inParams = null;
        private ManagementBaseObject outParams = null;
        /// <summary>
        /// Default options, passed unchanged to every InvokeMethod call.
        /// </summary>
        private InvokeMethodOptions invokeOptions = new InvokeMethodOptions();
        #endregion Private Variable

        #region Event Declaration
        public event OnOBRPushedEventHandler OnOBRPushed
        {
            // Synchronized locks on this instance, so concurrent subscribe and unsubscribe calls
            // cannot lose each other's changes to the delegate chain.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                OnOBRPushedEvent += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                OnOBRPushedEvent -= value;
            }
        }
        #endregion Event Declaration

        #region Method Declaration
        /// <summary>
        /// Win32 call that turns a character into its keyboard scan code (low word) and shift state
        /// (high word); SetPassword and CheckPassword send passwords as these values rather than as
        /// characters.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern UInt32 OemKeyScan(UInt16 wOemChar);
        #endregion Method Declaration

        #region public method
        /// <summary>
        /// Raises OnOBRPushed without waiting on any subscriber. The invocation list is copied
        /// first, so handlers removed during the loop do not disturb it.
        /// </summary>
        public void OBRPushed()
        {
            if (OnOBRPushedEvent != null)
            {
                Delegate[] clients = OnOBRPushedEvent.GetInvocationList();
                foreach (OnOBRPushedEventHandler onOBRPushedhandler in clients)
                {
                    try
                    {
                        // A client that is gone, or whose handler throws, fails only at EndInvoke
                        onOBRPushedhandler.BeginInvoke(delegate(IAsyncResult result)
                        {
                            try { onOBRPushedhandler.EndInvoke(result); }
                            catch { OnOBRPushed -= onOBRPushedhandler; }
                        }, null);
                    }
                    catch
                    {
                        // Reached when BeginInvoke itself throws. The handler is removed through
                        // the field here, while the async callback removes it through the
                        // synchronized event accessor.
                        OnOBRPushedEvent -= onOBRPushedhandler;
                    }
                }
            }
        }

        /// <summary>
        /// Static, so it is shared by every INT15Ctrl. It starts as an empty ManagementObject, and
        /// every WMI call below depends on GetInt15Instance having replaced it.
        /// </summary>
        public static ManagementObject tempInstance = new ManagementObject();
        public delegate void LocalOBRPushedHandler();
        /// <summary>
        /// Connects to root\WMI with impersonation and privileges enabled, then walks the
        /// SystemSetting objects until one has the instance name checked below, and returns true
        /// only then. Any exception, including a failed connection, ends in the catch, which
        /// records ForceInt15 = "1" and returns false.
        /// </summary>
        public bool GetInt15Instance()
        {
            Microsoft.Win32.RegistryKey rkFrameworkConfig =
            Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Alririo\\Empowering Technology 3.0\\Framework", true);
            try
            {
                ManagementScope scope = null;

                ConnectionOptions options = new ConnectionOptions();
                options.Impersonation = ImpersonationLevel.Impersonate;
                options.EnablePrivileges = true;
                scope = new ManagementScope(@"\root\WMI", options);
                scope.Connect();
                WqlObjectQuery query = new WqlObjectQuery("select * from SystemSetting");
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
                string insName = "";

                foreach (ManagementObject setting in searcher.Get())
                {
                    if (setting != null)
                    {
                        if (setting["InstanceName"] != null)
                        {
                            insName = setting["InstanceName"].ToString();
                            // Upper-casing the name makes the comparison case-insensitive, since
                            // the literal is already upper case.
                            if (insName.ToUpper().Equals("ACPI\\PNP0C14\\0_0"))
                            {
                                // The match is kept for all later calls, and ForceInt15 = "0"
                                // records that this WMI route is available.
                                tempInstance = setting;
                                rkFrameworkConfig.SetValue("ForceInt15", "0");
                                rkFrameworkConfig.Close();
                                searcher.Dispose();
                                return true;
                            }
                        }
                    }
                }
                searcher.Dispose();
                rkFrameworkConfig.Close();
                // The key was closed just above, so it is reopened for writing before recording
                // that no instance was found.
                rkFrameworkConfig = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Alririo\\Empowering Technology 3.0\\Framework", true);
                rkFrameworkConfig.SetValue("ForceInt15", "1");
                rkFrameworkConfig.Close();
                return false;
            }
            catch
            {
                rkFrameworkConfig.Close();
                rkFrameworkConfig = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Alririo\\Empowering Technology 3.0\\Framework", true);
                rkFrameworkConfig.SetValue("ForceInt15", "1");
                rkFrameworkConfig.Close();
                return false;
            }
        }

        public IntPtr GetSerPortState(int indOfSerPort)
        {
            return IntPtr.Zero;
        }

        public IntPtr GetParPortState(int indOfParPort)
        {
            return IntPtr.Zero;
        }

        public bool EnDisablePassword(bool bEnable, PasswordType PasswordType)
        {
            bool bRtn = false;

            return bRtn;
        }

        public bool CheckPasswordExistence(PasswordType PasswordType)
        {
            bool bRtn = false;

            try
            {
                // IsPasswordExist takes uSupervisor = 1 for the supervisor password and 0 for any
                // other PasswordType.
                inParams = tempInstance.GetMethodParameters("IsPasswordExist");
                if (PasswordType == PasswordType.Supervisor)
                {
                    inParams.SetPropertyValue("uSupervisor", 1u);
                }
                else
                {
                    inParams.SetPropertyValue("uSupervisor", 0u);
                }
                outParams = tempInstance.InvokeMethod("IsPasswordExist", inParams, invokeOptions);
                // True needs both a zero uErrorCode and uExist equal to 1; every other combination
                // returns false.
                if (Convert.ToInt32(outParams["uErrorCode"].ToString()) == 0)
                {
                    if (Convert.ToInt32(outParams["uExist"].ToString()) == 1)
                    {
                        bRtn = true;
                    }
                }
            }
            catch
            {
                // Logs only when HKLM.EnableLog is set, writing the method name and "fail" to the
                // service log INI file; the other catch blocks follow the same pattern.
                if(HKLM.EnableLog) Win32Lib.WritePrivateProfileString("Int15Ctrl.cs", "CheckPasswordExistence", "fail", "C:\\Alririo\\Servicelog.ini");
                return false;
            }

            return bRtn;
        }

        public bool SetPassword(PasswordType PasswordType, string strPassword)
        {
            int cLen = 0;
            char[] cPwd = new char[32];
            UInt32[] ucPwd = new UInt32[32];

            // Only the first 32 characters are sent; a longer password is cut to 32 both in
            // uPasswordLen and in the buffer built below.
            cLen = strPassword.ToCharArray().Length;
            if (cLen > 32)
            {
                cLen = 32;
            }
            cPwd = strPassword.ToCharArray();

            try
            {
                inParams = tempInstance.GetMethodParameters("SetPassword");
                if (PasswordType == PasswordType.Supervisor)
                {
                    inParams.SetPropertyValue("uSupervisor", 1u);
                }
                else
                {
                    inParams.SetPropertyValue("uSupervisor", 0u);
                }
                inParams.SetPropertyValue("uPasswordLen", cLen);
                // The buffer always holds 32 entries: one scan-code value per password character,
                // then zeros. Example: "ab" gives uPasswordLen 2, two scan-code values and 30
                // zeros. An empty string gives length 0 and an all-zero buffer, the same request
                // RemoveBIOSPassword sends.
                for (int i = 0; i < 32; i++)
                {
                    if (i < cLen)
                    {
                        ucPwd[i] = OemKeyScan(Convert.ToUInt16(cPwd[i]));
                    }
                    else
                    {
                        ucPwd[i] = 0;
                    }
                }
                inParams.SetPropertyValue("szPassword", ucPwd);
                outParams = tempInstance.InvokeMethod("SetPassword", inParams, invokeOptions);
                // Success means a zero uErrorCode; a non-zero code returns false without logging.
                if (Convert.ToInt32(outParams["uErrorCode"].ToString()) == 0)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                if(HKLM.EnableLog) Win32Lib.WritePrivateProfileString("Int15Ctrl.cs", "SetPassword", "fail", "C:\\Alririo\\Servicelog.ini");
                return false;
            }
        }

        /// <summary>
        /// Builds the same 32-entry request as SetPassword, including the 32-character cut, but
        /// calls CheckPassword. It judges the outcome by uCheckResult rather than uErrorCode, where
        /// 0 means the password matched.
        /// </summary>
        public bool CheckPassword(PasswordType PasswordType, string strPassword)
        {
            int cLen = 0;
            char[] cPwd = new char[32];
            UInt32[] ucPwd = new UInt32[32];

            cLen = strPassword.ToCharArray().Length;
            if (cLen > 32)
            {
                cLen = 32;
            }
            cPwd = strPassword.ToCharArray();

            try
            {
                inParams = tempInstance.GetMethodParameters("CheckPassword");
                if (PasswordType == PasswordType.Supervisor)
                {
                    inParams.SetPropertyValue("uSupervisor", 1u);
                }
                else
                {
                    inParams.SetPropertyValue("uSupervisor", 0u);
                }
                inParams.SetPropertyValue("uPasswordLen", cLen);
                for (int i = 0; i < 32; i++)
                {
                    if (i < cLen)
                    {
                        ucPwd[i] = OemKeyScan(Convert.ToUInt16(cPwd[i]));
                    }
                    else
                    {
                        ucPwd[i] = 0;
                    }
                }
                inParams.SetPropertyValue("szPassword", ucPwd);
                outParams = tempInstance.InvokeMethod("CheckPassword", inParams, invokeOptions);
                if (Convert.ToInt32(outParams["uCheckResult"].ToString()) == 0)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                if(HKLM.EnableLog) Win32Lib.WritePrivateProfileString("Int15Ctrl.cs", "CheckPassword", "fail", "C:\\Alririo\\Servicelog.ini");
                return false;
            }
        }

        /// <summary>
        /// Clears a password by calling the firmware's SetPassword with length 0 and 32 zero
        /// entries.
        /// </summary>
        public bool RemoveBIOSPassword(PasswordType PasswordType)
        {
            UInt32[] ucPwd = new UInt32[32];
            try
            {
                inParams = tempInstance.GetMethodParameters("SetPassword");
                if (PasswordType == PasswordType.Supervisor)
                {
                    inParams.SetPropertyValue("uSupervisor", 1u);
                }
                else
                {
                    inParams.SetPropertyValue("uSupervisor", 0u);
                }
                inParams.SetPropertyValue("uPasswordLen", 0);
                for (int i = 0; i < 32; i++)
                {
                    ucPwd[i] = 0;
                }
                inParams.SetPropertyValue("szPassword", ucPwd);
                outParams = tempInstance.InvokeMethod("SetPassword", inParams, invokeOptions);
                if (Convert.ToInt32(outParams["uErrorCode"].ToString()) == 0)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                if(HKLM.EnableLog) Win32Lib.WritePrivateProfileString("Int15Ctrl.cs", "RemovePassword", "fail", "C:\\Alririo\\Servicelog.ini");
                return false;
            }
        }

        /// <summary>
        /// Reads the boot order as a byte array in which 255 ends the list, and returns the entries
        /// before that marker as ints; returns null if anything throws.
        /// </summary>
        public int[] GetBootSequence()
        {
            int sLen = 0;
            int[] ucBootSeq;
            byte[] ucBootqSq;

            try
            {
                inParams = tempInstance.GetMethodParameters("GetBootSequence");
                outParams = tempInstance.InvokeMethod("GetBootSequence", inParams, invokeOptions);
                byte[] uqBootSeq = (byte[])outParams["uBootSequence"];
                // The first pass counts entries up to the first 255, and setting i to Length ends
                // the loop. Example: {2, 0, 1, 255, ...} gives sLen 3. With no 255, every byte is
                // counted.
                for (int i = 0; i < uqBootSeq.Length; i++)
                {
                    if (uqBootSeq[i] == 255)
                    {
                        i = uqBootSeq.Length;
                    }
                    else
                    {
                        sLen++;
                    }
                }
                ucBootSeq = new int[sLen];
                // Entries are copied only when uErrorCode is 0; otherwise the sLen-sized array is
                // returned as created, with its default zeros.
                if (Convert.ToInt32(outParams["uErrorCode"].ToString()) == 0)
                {
                    ucBootqSq = (byte[])outParams["uBootSequence"];
                    for (int i = 0; i < ucBootqSq.Length; i++)
                    {
                        // The second pass stops at the same marker, so {2, 0, 1, 255, ...} returns
                        // {2, 0, 1}.
                        if (ucBootqSq[i] == 255)
                        {
                            return ucBootSeq;
                        }
                        ucBootSeq[i] = ucBootqSq[i];
                    }
                }
                return ucBootSeq;
            }
            catch
            {
                if(HKLM.EnableLog) Win32Lib.WritePrivateProfileString("Int15Ctrl.cs", "GetBootSequence", "fail", "C:\\Alririo\\Servicelog.ini");
                return null;
            }
        }

        /// <summary>
        /// Sends the order as a 16-entry array: the caller's entries first, then 255 as a
        /// terminator when there is room, with the remaining slots left at zero. Example: {2, 0, 1}
        /// becomes {2, 0, 1, 255, 0, ..., 0}. Exactly 16 entries get no terminator; more than 16,
        /// or a null array, throws inside the try and returns false.
        /// </summary>
        public bool SetBootSequence(int[] aryBootSequence)
        {
            int[] nBootSeq;

            try
            {
                inParams = tempInstance.GetMethodParameters("SetBootSequence");
                nBootSeq = new int[16];
                for (int i = 0; i < aryBootSequence.Length; i++)
                {
                    nBootSeq[i] = aryBootSequence[i];
                }
                if (aryBootSequence.Length < 16)
                    nBootSeq[aryBootSequence.Length] = 255;
                inParams.SetPropertyValue("uBootSequence", nBootSeq);
                outParams = tempInstance.InvokeMethod("SetBootSequence", inParams, invokeOptions);
                if (Convert.ToInt32(outParams["uErrorCode"].ToString()) == 0)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                if (HKLM.EnableLog) Win32Lib.WritePrivateProfileString("Int15Ctrl.cs", "SetBootSequence", "fail", "C:\\Alririo\\Servicelog.ini");
                return false;
            }
        }

        /// <summary>
        /// Returns the tag only when uErrorCode is 0 and szAssetTag is present; an error code, a
        /// missing value or an exception each return null.
        /// </summary>
        public string GetAssetTag()
        {
            try
            {
                inParams = tempInstance.GetMethodParameters("GetAssetTag");
                outParams = tempInstance.InvokeMethod("GetAssetTag", inParams, invokeOptions);
                if (Convert.ToInt32(outParams["uErrorCode"].ToString()) == 0)
                {
                    if (outParams["szAssetTag"] != null)
                    {
                        return (string)outParams["szAssetTag"];
                    }
                    return null;
                }
                return null;
            }
            catch
            {
                if(HKLM.EnableLog) Win32Lib.WritePrivateProfileString("Int15Ctrl.cs", "GetAssetTag", "fail", "C:\\Alririo\\Servicelog.ini");
                return null;
            }
        }

        public bool SetAssetTag(string AssetTag)
        {
            try
            {
                inParams = tempInstance.GetMethodParameters("SetAssetTag");
                inParams.SetPropertyValue("szAssetTag", AssetTag);
                outParams = tempInstance.InvokeMethod("SetAssetTag", inParams, invokeOptions);
                if (Convert.ToInt32(outParams["uErrorCode"].ToString())== 0)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                if(HKLM.EnableLog) Win32Lib.WritePrivateProfileString("Int15Ctrl.cs", "SetAssetTag", "fail", "C:\\Alririo\\Servicelog.ini");
                return false;
            }
        }

        /// <summary>
        /// Reads uBootFlag directly: 0 returns false and any other value returns true. uErrorCode
        /// is not consulted, and a failure also returns false.
        /// </summary>
        public bool GetFastBootStatus()
        {
            try
            {
                inParams = tempInstance.GetMethodParameters("GetFastBoot");
                outParams = tempInstance.InvokeMethod("GetFastBoot", inParams, invokeOptions);
                if (Convert.ToInt32(outParams["uBootFlag"].ToString()) == 0)
                {
                    return false;
                }
                return true;
            }
            catch
            {
                if(HKLM.EnableLog) Win32Lib.WritePrivateProfileString("Int15Ctrl.cs", "GetFastBootStatus", "fail", "C:\\Alririo\\Servicelog.ini");
                return false;
            }
        }

        /// <summary>
        /// Sends uFastBootFlag as 1 or 0; success is a uErrorCode whose text is "0".
        /// </summary>
        public bool SetFastBootStatus(bool FastBootStatus)
        {
            try
            {
                inParams = tempInstance.GetMethodParameters("SetFastBoot");
                if (FastBootStatus == true)
                {
                    inParams.SetPropertyValue("uFastBootFlag", 1u);
                }
                else
                {
                    inParams.SetPropertyValue("uFastBootFlag", 0u);
                }
                outParams = tempInstance.InvokeMethod("SetFastBoot", inParams, invokeOptions);
                if (outParams["uErrorCode"].ToString().Equals("0"))
                {
                    return true;
                }
                return false;
            }
            catch
            {
                if(HKLM.EnableLog) Win32Lib.WritePrivateProfileString("Int15Ctrl.cs", "SetFastBootStatus", "fail", "C:\\Alririo\\Servicelog.ini");
                return false;
            }
        }

        /// <summary>
        /// Returns true when uErrorCode is 0 and uStatus is non-zero, and false for a non-zero
        /// error code or a zero status. Both catch blocks, for COM errors and for everything else,
        /// log under separate keys and return true.
        /// </summary>
        public bool GetD2DEnableStatus()
        {
            try
            {
                inParams = tempInstance.GetMethodParameters("GetD2DStatus");
                outParams = tempInstance.InvokeMethod("GetD2DStatus", inParams, invokeOptions);
                if (outParams["uErrorCode"].ToString().Equals("0"))
                {
                    if (outParams["uStatus"].ToString().Equals("0"))
                    {
                        return false;
                    }
                    return true;
                }
                return false;
            }
            catch(System.Runtime.InteropServices.COMException)
            {
                if(HKLM.EnableLog) Win32Lib.WritePrivateProfileString("Int15Ctrl.cs", "GetD2DEnableStatus", "fail", "C:\\Alririo\\Servicelog.ini");
                return true;
            }
            catch (System.Exception)
            {
                if (HKLM.EnableLog) Win32Lib.WritePrivateProfileString("Int15Ctrl.cs", "GetD2DEnableStatus1", "fail", "C:\\Alririo\\Servicelog.ini");
             return true;
            }

        }

        /// <summary>
        /// Asks the firmware to switch the OBR event on (uEnable 1) or off (0); returns true only
        /// for a zero uErrorCode.
        /// </summary>
        public bool EnableOBREvent(bool bEnable)
        {
            try
            {
                inParams = tempInstance.GetMethodParameters("EnableOBREvent");
                if(bEnable)
                {
                    inParams.SetPropertyValue("uEnable",1u);
                }
                else
                {
                    inParams.SetPropertyValue("uEnable",0u);
                }
                outParams = tempInstance.InvokeMethod ("EnableOBREvent",inParams,invokeOptions);
                if(outParams["uErrorCode"].ToString().Equals ("0"))
                {
                    return true;
                }
                return false;
            }
            catch
            {
                if(HKLM.EnableLog) Win32Lib.WritePrivateProfileString("Int15Ctrl.cs", "EnableOBREvent", "fail", "C:\\Alririo\\Servicelog.ini");
                return false;
            }
        }
        #endregion public method

        /// <summary>
        /// Infinite lease, as in the other controllers, so the remoted instance and its subscriber
        /// list are not dropped while idle.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            ILease lease = (ILease)base.InitializeLifetimeService();
            if (lease.CurrentState == LeaseState.Initial)
            {
                lease.InitialLeaseTime = TimeSpan.Zero;
            }
            return lease;
        }
    }
}
