/*
 * Runs once to classify the machine and record the result as flags in one registry key under HKLM.
 * Main creates that key, queries WMI for model and manufacturer, may start a monitor executable,
 * and then marks the run complete. The steps share state through that key and through the static
 * nbSelected flag, which CheckMachineType sets and LaunchETFMonitor reads, so the call order in
 * Main matters. Most steps swallow their exceptions, so one failure doesn't stop the later steps.
 */
using System;
using Microsoft.Win32;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Management;

namespace WMIAlririoCheck
{
	class WMIAlririoCheck
	{

		#region Var and Const

		private static readonly string ETFReg		= @"Software\Alririo\Empowering Technology 3.0\Framework";
		private static readonly string CPUReg		= @"Hardware\Description\System\CentralProcessor";
		private static readonly string filter		= "celeron";

		private static readonly string wmiCSPQuery	= "Win32_ComputerSystemProduct";
		private static readonly string wmiCSQuery	= "Win32_ComputerSystem";
		
		/// <summary>
		/// Starts true and is cleared only when MachineType is "1"; only the false state lets
		/// LaunchETFMonitor start the monitor.
		/// </summary>
		private static bool nbSelected				= true;

		#endregion

		/// <summary>
		/// Used only to test whether a window titled "Monitor" already exists, so the monitor is
		/// not started twice.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

		[STAThread]
		static void Main(string[] args)
		{
			// No matter Celeron or Pentium M, create ETF's regkey first
			CreateETFKey();
			
			CheckProcessorType();
			
			// check machine type to show appearance change
			CheckMachineType();
			
			LaunchETFMonitor();

			Finish();
		}

		private static void CheckProcessorType()
		{
			try
			{
				RegistryKey cpuInfo = Registry.LocalMachine.OpenSubKey( @CPUReg, false );

				if ( cpuInfo != null )
				{
					string[] cpuNumbers = cpuInfo.GetSubKeyNames();
							
					// Walks each processor subkey and stops at the first one whose
					// ProcessorNameString contains the filter, closing every subkey it opens.
					foreach ( string cpuNumber in cpuNumbers )
					{
						RegistryKey eachCpu = cpuInfo.OpenSubKey( @cpuNumber, false );

						if ( eachCpu != null )
						{
							object procNameObj = eachCpu.GetValue( "ProcessorNameString", null );
							if ( procNameObj != null && procNameObj.ToString() != string.Empty )
							{
								if ( procNameObj.ToString().ToLower().IndexOf( filter ) > -1 )
								{
									eachCpu.Close();
									break;
								}
							}
						
							eachCpu.Close();
						}
					}

					cpuInfo.Close();
				}
			}
			catch
			{
			}
		}

		private static void CreateETFKey()
		{
			RegistryKey etfKey = Registry.LocalMachine.OpenSubKey( ETFReg, true );
			if ( etfKey == null )
			{
				etfKey = Registry.LocalMachine.CreateSubKey( ETFReg );
			}

			etfKey.Close();
		}

		private static void CheckMachineType()
		{
			try
			{
				RegistryKey etfKey = Registry.LocalMachine.OpenSubKey( ETFReg, true );

				if ( etfKey != null )
				{
					object oFlag = etfKey.GetValue( "MachineType", null );
					// For example, MachineType "1" gives nbSelected false; a missing value or any
					// other value leaves it true.
					if ( oFlag != null && oFlag.ToString() == "1" )
						nbSelected = false;

					bool stillCheckApp	= true;
					bool stillCheckOem	= true;
					string cmpStr		= "";
					string oemStr		= "";
									
					object appearCfg = etfKey.GetValue( "AppearanceChange", null);
					// An existing AppearanceChange value disables model detection in either case,
					// and anything other than "1" is reset to 0, so only a missing value leads to
					// a model lookup.
					if ( appearCfg != null )
					{
						if ( appearCfg.ToString() == "1" )
							stillCheckApp = false;
						else
						{
							stillCheckApp = false;
							etfKey.SetValue( "AppearanceChange", 0 );
						}
					}

					WqlObjectQuery CSQuery = new WqlObjectQuery( "Select * from " + wmiCSQuery );
					ManagementObjectSearcher CSSearcher = new ManagementObjectSearcher( CSQuery );
					
					if ( CSSearcher != null )
					{
						// In this pass the model is compared only when nbSelected is true; a
						// non-matching instance writes 0 and checking goes on. The manufacturer is
						// checked on every instance.
						foreach ( ManagementObject mo in CSSearcher.Get() )
						{
							if ( stillCheckApp )
							{
								if ( mo[ "Model" ] != null ) 
								{
									cmpStr = mo[ "Model" ].ToString().ToLower();

									if ( nbSelected )
									{
										if ( cmpStr.IndexOf( "aspire" ) >= 0 )
										{
											etfKey.SetValue( "AppearanceChange", 1 );
											stillCheckApp = false;
										}
										else
										{
											etfKey.SetValue( "AppearanceChange", 0 );
										}
									}
								}
							}

							if ( mo[ "Manufacturer" ] != null )
							{
								oemStr = mo[ "Manufacturer"].ToString().ToLower();

								if ( oemStr.IndexOf( "alririo" ) >= 0 )
								{
									etfKey.SetValue( "Alririo", 1 );
									// Only a match clears this flag, so a non-matching
									// manufacturer still lets the second query run.
									stillCheckOem = false;
								}
								else
								{
									etfKey.SetValue( "Alririo", 0 );
								}
							}
						}
					}

					//If machine name or OEM field is empty, query Win32_ComputerSystemProduct
					if ( stillCheckApp || stillCheckOem )
					{
						// The same searcher is reused with a new query, and this runs only while
						// the model or the OEM result is still open.
						CSQuery.QueryString = "Select * from " + wmiCSPQuery;
						CSSearcher.Query = CSQuery;

						if ( CSSearcher != null )
						{
							foreach ( ManagementObject mo in CSSearcher.Get() )
							{
								if ( stillCheckApp )
								{
									if ( mo[ "Name" ] != null )
									{
										cmpStr = mo[ "Name" ].ToString().ToLower();
										Console.WriteLine("Query model name from Win32_ComputerSystemRoot={0}", cmpStr);
										// Both branches write the same values, so here a model
										// match is recorded whatever nbSelected is. The first
										// instance with a Name ends the model check.
										if ( nbSelected )
										{
											if ( cmpStr.IndexOf( "aspire" ) >= 0 )
											{
												etfKey.SetValue( "AppearanceChange", 1 );
											}
											else
											{
												etfKey.SetValue( "AppearanceChange", 0 );
											}
										}
										else
										{
											if ( cmpStr.IndexOf( "aspire" ) >= 0 )
											{
												etfKey.SetValue( "AppearanceChange", 1 );
											}
											else
											{
												etfKey.SetValue( "AppearanceChange", 0 );
											}
										}

										stillCheckApp = false;
									}
								}

								if ( stillCheckOem )
								{
									if ( mo[ "Vendor" ] != null )
									{
										oemStr = mo[ "Vendor" ].ToString().ToLower();

										// The vendor must start with the string rather than
										// contain it, and any non-null Vendor ends the OEM check.
										if ( oemStr.StartsWith( "alririo" ) )
										{
											etfKey.SetValue( "Alririo", 1 );
										}
										else
										{
											etfKey.SetValue( "Alririo", 0 );
										}
										stillCheckOem = false;
									}
								}
							}
						}
					}

					// Defaults for when no instance supplied a usable value.
					if ( stillCheckApp )
						etfKey.SetValue( "AppearanceChange", 0 );

					if ( stillCheckOem )
						etfKey.SetValue( "Alririo", 0 );

					etfKey.Close();
				
					if ( CSSearcher != null )
						CSSearcher.Dispose();
				}
			}
			catch
			{
			}
		}

		private static void LaunchETFMonitor()
		{
			RegistryKey etfKey = Registry.LocalMachine.OpenSubKey( ETFReg, false );
			
			if ( etfKey != null )
			{
				object oFlag = etfKey.GetValue( "MachineType", null );

				// Launch needs all of these: MachineType present, nbSelected false, a BaseFolder
				// value, SysMonitor.exe inside it, and no existing "Monitor" window.
				if ( oFlag != null )
				{
					if ( !nbSelected )
					{
						object oBasePath = etfKey.GetValue( "BaseFolder", null );

						if ( oBasePath != null )
						{
							string sMonitorPath = string.Format( "{0}\\{1}", oBasePath.ToString(), "SysMonitor.exe" );

							if ( File.Exists( sMonitorPath ) )
							{
								if ( FindWindow( null, "Monitor" ) == IntPtr.Zero )
								{
									try
									{
										Process p = new Process();
										// The executable is given by bare file name, with
										// BaseFolder as the working directory; a failed start is
										// ignored.
										p.StartInfo.WorkingDirectory = oBasePath.ToString();
										p.StartInfo.FileName = @"SysMonitor.exe";
										p.Start();
									}
									catch
									{
									}
								}
							}
						}
					}
				}
				etfKey.Close();
			}
		}

		private static void Finish()
		{
			try
			{
				RegistryKey etfKey		= Registry.LocalMachine.OpenSubKey( ETFReg, true );

				if ( etfKey != null )
				{
					// Written last, so the flag is set only after the earlier steps have run.
					etfKey.SetValue( "AlririoCheckDone", 1 );
					etfKey.Close();
				}
			}
			catch
			{
			}
		}
	
	}
}
