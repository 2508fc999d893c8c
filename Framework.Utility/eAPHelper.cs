/*
 * Static helpers for applications: UI theme, machine type, a single-instance check with retries,
 * UI culture, OS support, DPI class, and a start position that keeps clear of a docked app bar.
 */
using System;
using System.Drawing;
using Framework.Library;
using Framework.Library.Enum;
using System.Windows.Forms;
using System.Threading;

namespace Framework.Utility
{
	/// <summary>
	/// Summary description for eAPHelper.
	/// </summary>
	public class eAPHelper
	{
		public static UIStyle GetCurrentUITheme()
		{
			// A stored value equal to SystemDefault returns WindowsXPStyle; any other value
			// returns SystemDefault.
			if( Helper.AppearanceChangeValue == (uint)UIStyle.SystemDefault)
			{
				return UIStyle.WindowsXPStyle;
			}
			else
			{
				return UIStyle.SystemDefault;
			}

		}

		/// <summary>
		/// Sample Code:<br></br>
		///	Framework.Library.Enum.MachineType MType;<br></br>
		///	MType = Utility.eAPHelper.GetMachineType();<br></br>
		///	if( MType == Framework.Library.Enum.MachineType.NAP)<br></br>
		///		System.Windows.Forms.MessageBox.Show("NAP");<br></br>
		///	else if( MType == Framework.Library.Enum.MachineType.Misc)<br></br>
		///		System.Windows.Forms.MessageBox.Show("Misc");<br></br>
		/// </summary>
		public static MachineType GetMachineType()
		{
			if( ETFRegistryConfig.HKLM.Alririo )
				return MachineType.NAP;
			else
				return MachineType.Misc;
		}

		public static SingleInstanceCheck SingleInstanceCheck(string apGUID, string str_captionName)
		{
			// Up to three attempts, with a two-second sleep after each failure including the last,
			// so three failures block for about six seconds before Fail is returned.
			int max_Trial = 3;	
			int trial = 0;

			while(trial<max_Trial)
			{
				bool result = Helper.SingleInstance(str_captionName,apGUID, null);
				if(result == false)
				{
					
					Thread.Sleep(2000);
				}
				else
				{
					return Framework.Library.Enum.SingleInstanceCheck.PASS;
				}
				trial ++;

			}

			return Framework.Library.Enum.SingleInstanceCheck.Fail;
		}

		
		public static string  GetUICulture()
		{
			return System.Threading.Thread.CurrentThread.CurrentUICulture.ToString();
		}

		public static bool IsOSSupport()
		{
			return Helper.IsOSSupported();
		}

		public static DPISetting GetDPISetting()
		{
			IntPtr hDesktop = Win32Lib.GetDesktopWindow();
			IntPtr hDc = Win32Lib.GetDC(hDesktop);
			
			int X = Win32Lib.GetDeviceCaps(hDc, Win32Lib.LOGPIXELSX);
			int Y = Win32Lib.GetDeviceCaps(hDc, Win32Lib.LOGPIXELSY);

			Win32Lib.ReleaseDC(hDesktop, hDc);


			// Both axes must match: 120 by 120 is LargeFonts, 96 by 96 is NormalFonts, and
			// anything else, such as 144 by 144 or a mixed pair, is CustomFonts.
			if((X==120) && (Y==120))
				return DPISetting.LargeFonts;

			if((X==96) && (Y==96))
				return DPISetting.NormalFonts;

			return DPISetting.CustomFonts;
			
			
		}

        public static System.Globalization.CultureInfo GetCurrentUICulture()
        {
            // Taken from the HKLM language override, not from the thread's culture as in
            // GetUICulture.
            return ETFRegistryConfig.HKLM.LanguageOverride;
        }

        public static Point GetApStartPosition(Size ApFormSize)
        {
            Point MyPos = new Point();
            Rectangle workingArea = new Rectangle();

            ABEdge CurrentAppBarPosition = ETFRegistryConfig.HKCU.Dock;

            // Passing an empty rectangle at the origin gives the working area of the display that
            // contains that point.
            workingArea = Screen.GetWorkingArea(workingArea);

            // The integer division already truncates, so Floor changes nothing; for a 1024-wide
            // area and a 500-wide form, X is 262.
            MyPos.X = Convert.ToInt32(Math.Floor(Convert.ToDecimal( (workingArea.Width - ApFormSize.Width)/2 )));

            // Only top and bottom docking set Y; any other edge leaves Y at 0.
            switch(CurrentAppBarPosition)
            {
                case ABEdge.ABE_TOP:
                    MyPos.Y = Constant.AppBarHeight + 10;
                    break;
                case ABEdge.ABE_BOTTOM:
                    // Bottom docking places the form 10 pixels above the app bar. It falls back to
                    // 0 when form, app bar and gap together exceed the working height.
                    if(  (ApFormSize.Height + Constant.AppBarHeight + 10) > workingArea.Height)
                    {
                        MyPos.Y = 0;
                    }
                    else
                    {
                        MyPos.Y = workingArea.Height - 10 - Constant.AppBarHeight - ApFormSize.Height;
                    }
                    break;
            }

            return MyPos;
        }
	}
}
