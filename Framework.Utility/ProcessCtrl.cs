/*
 * Passes process start and kill requests unchanged to the IProcessCtrl that
 * RemoteManager.RemoteObjectProcess gives when an instance is created; ExecuteProcess and
 * KillProcess add no checks of their own.
 */
namespace Framework.Utility
{
    using Framework.Library.Enum;
    using System.Management;
    using Framework.Model.ControllerInterface;

	/// <summary>
	/// Summary description for ProcessCtrl.
	/// </summary>
	public class ProcessCtrl
	{
        private readonly IProcessCtrl ProcessCtl = RemoteManager.RemoteObjectProcess;

		#region public method
		public void ExecuteProcess(ProcessRunType RunType, Library.Struct.ProcessParam startInfo)
		{
            ProcessCtl.ExecuteProcess(RunType, startInfo);
		}

		public void KillProcess(string ProcessName)
		{
			ProcessCtl.KillProcess(ProcessName);
		}
		#endregion
	}
}
