/*
 * Exposes port state, passwords, boot sequence, asset tag, fast boot and OBR events through one of
 * two back ends, chosen once in the static constructor. When the remote controller reports a WMI
 * instance, bUseWMI is set and most calls go to that controller; otherwise they go to the local
 * function set in instInt15. The flag and both back ends are static, so every instance shares the
 * choice, and each public method branches on bUseWMI. OBR pushes reach an instance only after it
 * calls EnableOBREvent(true).
 */
namespace Framework.Utility
{
	using Framework.Utility.CommonFunctions;
	using Framework.Library.Enum;
    using Framework.Model.ControllerInterface;

	/// <summary>
	/// Summary description for Int15.
	/// </summary>
	public class Int15
	{
		#region delegate&event
        public delegate void OBRStatePushedHandle();
        /// <summary>
        /// Raised on this instance when an OBR push is relayed to it; nothing is relayed until
        /// EnableOBREvent(true) has subscribed the instance.
        /// </summary>
        public event OBRStatePushedHandle OBRStatePushedEvent;

        #endregion

		#region variable


        private static readonly IINT15Ctrl Int15Controller = RemoteManager.Int15Controller;

        /// <summary>
        /// Written only by the static constructor; true means the controller reported a WMI
        /// instance.
        /// </summary>
        static bool bUseWMI = false;

        /// <summary>
        /// Assigned in both branches of the static constructor, with the WMI or the Local call-from
        /// value. GetOBRState and ClearOBRState use it on either path.
        /// </summary>
        public static Int15Interface instInt15 = null;

        public System.Management.ManagementObject tempInstance = new System.Management.ManagementObject();
		#endregion

		/// <summary>
		/// Runs once, before first use of the type. If the Framework key holds ForceInt15, the
		/// controller is probed only when that value reads "0"; any other value, for example 1,
		/// picks the local back end without contacting the controller. With no key, or no
		/// ForceInt15 value, the controller is probed.
		/// </summary>
		static Int15()
		{
            bool bWMIAvailable = false;

            Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Alririo\Empowering Technology 3.0\Framework", false);

            if (regKey != null && regKey.GetValue("ForceInt15") != null)
            {
                if (regKey.GetValue("ForceInt15").ToString() == "0")
                {
                    bWMIAvailable = Int15Controller.GetInt15Instance();
                }
            }
            else
            {
                bWMIAvailable = Int15Controller.GetInt15Instance();
            }
            if (regKey != null)
                regKey.Close();

            if (bWMIAvailable)
            {
                bUseWMI = true;
                // The wrapper and its subscription to the controller's OBR event are made once
                // here, and instances later attach to the wrapper's local event. On the local path
                // obrwrapper stays null, which is why only the bUseWMI branch of EnableOBREvent
                // touches it.
                obrwrapper = new OnOBRPushedEventWrapper();
                Int15Controller.OnOBRPushed += new OnOBRPushedEventHandler(obrwrapper.LocallyOBRPushedEvent);
                
                Utility_Int15_Lib localInt15 = new Utility_Int15_Lib();
                instInt15 = localInt15.GetInt15Funcs(Utility_Int15_Lib.CallFrom.WMI);
            }
            else
            {
                Utility_Int15_Lib localInt15 = new Utility_Int15_Lib();
                instInt15 = localInt15.GetInt15Funcs(Utility_Int15_Lib.CallFrom.Local);
            }
		}

		public Int15()
		{
		}

        /// <summary>
        /// Wrapper handler for the WMI path; it re-raises the push to this instance's subscribers.
        /// </summary>
        private void obrwrapper_OBRPushedEventLocally()
        {
            if (null != OBRStatePushedEvent)
                OBRStatePushedEvent();
        }

        public static OnOBRPushedEventWrapper obrwrapper;

		#region public method
		#region Int15 Function

        public void GetInt15Instance()
        {
            // Probes the controller again and discards the result; bUseWMI and instInt15 keep the
            // values chosen at type initialization.
            Int15Controller.GetInt15Instance();
        }


        /// <summary>
        /// The handler that EnableOBREvent attaches to instInt15's event on the local path.
        /// </summary>
        public void OBRPushedEventAction()
        {
            if (null != OBRStatePushedEvent)
                OBRStatePushedEvent();
        }

		public byte[] GetSerPortState(int indOfSerPort)
		{
            // On the WMI path nothing is queried and null is returned, so callers must handle a
            // null array.
            if (!bUseWMI)
                return instInt15.GetSerPortState(indOfSerPort);
            else
                return null;
		}

		public int GetParPortState(int indOfParPort)
		{
            // On the WMI path the result is always 0.
            if (!bUseWMI)
                return instInt15.GetParPortState(indOfParPort);
            else
                return 0;
		}

		public bool EnDisablePassword(bool bEnable, PasswordType PasswordType)
		{
            // On the WMI path nothing is changed and true is returned.
            if (!bUseWMI)
                return instInt15.EnDisablePassword(bEnable, PasswordType);
            else
                return true;
		}

		public bool CheckPasswordExistence(PasswordType PasswordType)
		{
            // From here on, each method sends the call to the controller on the WMI path and to
            // instInt15 otherwise, passing arguments and results through unchanged.
            if (bUseWMI)
                return Int15Controller.CheckPasswordExistence(PasswordType);
            else
                return instInt15.CheckPasswordExistence(PasswordType);
		}

		public bool SetPassword(PasswordType PasswordType, string strPassword)
		{
            if (bUseWMI)
                return Int15Controller.SetPassword(PasswordType, strPassword);
            else
                return instInt15.SetPassword(PasswordType, strPassword);
		}

		public bool CheckPassword(PasswordType PasswordType, string strPassword)
		{
			if(bUseWMI)
			{
				return Int15Controller.CheckPassword(PasswordType, strPassword);
			}
			else
			{
                return instInt15.CheckPassword(PasswordType, strPassword);				
			}	
		}

		public bool RemoveBIOSPassword(PasswordType PasswordType)
		{
			if(bUseWMI)
			{
			    return Int15Controller.RemoveBIOSPassword(PasswordType);
			}
			else
			{
                return instInt15.RemoveBIOSPassword(PasswordType);
			}	
		}

		public int[] GetBootSequence()
		{
            if (bUseWMI)
                return Int15Controller.GetBootSequence();
            else
                return instInt15.GetBootSequence();
		}

		public bool SetBootSequence(int[] aryBootSequence)
		{
            if (bUseWMI)
                return Int15Controller.SetBootSequence(aryBootSequence);
            else
                return instInt15.SetBootSequence(aryBootSequence);
		}

		public string GetAssetTag()
		{
            if (bUseWMI)
                return Int15Controller.GetAssetTag();
            else
                return instInt15.GetAssetTag();
		}

		public bool SetAssetTag(string AssetTag)
		{
            if (bUseWMI)
                return Int15Controller.SetAssetTag(AssetTag);
            else
                return instInt15.SetAssetTag(AssetTag);
		}


		public bool GetFastBootStatus()
		{
            if (bUseWMI)
                return Int15Controller.GetFastBootStatus();
            else
                return instInt15.GetFastBootStatus();
		}

		public bool SetFastBootStatus(bool FastBootStatus)
		{
            if (bUseWMI)
                return Int15Controller.SetFastBootStatus(FastBootStatus);
            else
                return instInt15.SetFastBootStatus(FastBootStatus);
		}

		public bool GetD2DEnableStatus()
		{
            if (bUseWMI)
                return Int15Controller.GetD2DEnableStatus();
            else
                return instInt15.GetD2DEnableStatus();
		}

		public bool EnableOBREvent(bool bEnable)
		{
            // One handler an instance however often it is enabled, and none once disabled
            if (bUseWMI)
            {
                obrwrapper.OBRPushedEventLocally -= new OnOBRPushedEventHandler(obrwrapper_OBRPushedEventLocally);
                if (bEnable)
                    obrwrapper.OBRPushedEventLocally += new OnOBRPushedEventHandler(obrwrapper_OBRPushedEventLocally);
                return Int15Controller.EnableOBREvent(bEnable);
            }
            else
            {
                // Same remove-then-add pattern, on instInt15's event. Because instInt15 is static,
                // every enabled Int15 instance has its own handler on that one event.
                instInt15.OnOBRPushedEvent -= new OBRPushedEventHandler(OBRPushedEventAction);
                if (bEnable)
                    instInt15.OnOBRPushedEvent += new OBRPushedEventHandler(OBRPushedEventAction);
                return instInt15.EnableOBREvent(bEnable);
            }

		}

		public int GetOBRState()
		{
            // Served by instInt15 on both paths; on the WMI path that is the set created with the
            // WMI call-from value.
            return instInt15.GetOBRState();
		}

		public void ClearOBRState()
		{
            instInt15.ClearOBRState();
		}

        #endregion
		#endregion
	}
}
