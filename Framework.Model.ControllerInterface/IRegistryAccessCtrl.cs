using Microsoft.Win32;
using Framework.Library.Enum;

namespace Framework.Model.ControllerInterface
{
    /// <summary>
    /// The service's registry controller: keys that need the service's rights
    /// </summary>
    public interface IRegistryAccessCtrl
    {
        RegistryKey OpenSubKey(RegistryRoot regRoot, string name, bool writeable);
        RegistryKey CreateSubKey(RegistryRoot regRoot, string subkey);
    }
}
