using Framework.Library.Enum;
using Framework.Library.Struct;

namespace Framework.Model.ControllerInterface
{
    /// <summary>
    /// The service's process controller: starts and ends programs
    /// </summary>
    public interface IProcessCtrl
    {
        void ExecuteProcess(ProcessRunType RunType, ProcessParam startInfo);
        void KillProcess(string ProcessName);
    }
}
