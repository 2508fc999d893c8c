using System.IO;

namespace Framework.Model.ControllerInterface
{
    /// <summary>
    /// The service's file controller: writing and deleting files with the service's rights
    /// </summary>
    public interface IFileAccessCtrl
    {
        StreamWriter CreateText(string path);
        FileStream Open(string path, FileMode mode, FileAccess access, FileShare share);
        FileStream OpenWrite(string path);
        bool DeleteFile(string path);
        bool DeleteDIR(string path, bool recursive);
        bool SetHiddenPartPassHint(string szPass, string szHint);
    }
}
