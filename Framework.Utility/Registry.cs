/*
 * Opens or creates registry keys by root. A null name, or one longer than 255 characters, gets a
 * null result before any registry access.
 */
namespace Framework.Utility
{
    using Framework.Library.Enum;
    using Framework.Model.ControllerInterface;

    /// <summary>
    /// Registry access; HKCU is opened locally, other roots through the remote controller.
    /// </summary>
    public class Registry
    {
        /// <summary>
        /// Taken from RemoteManager when the instance is constructed; PasswordManager keeps one
        /// instance for its writes.
        /// </summary>
        private readonly IRegistryAccessCtrl RegController = RemoteManager.RegController;

        #region public method

        public Microsoft.Win32.RegistryKey OpenSubKey(RegistryRoot regRoot, string name, bool writeable)
        {
            // The limit applies to the whole path string, so a 300-character path yields null
            // instead of an exception. Callers must check for null and close any key they get.
            if (name == null || name.Length > 255)
            {
                return null;
            }

            if (regRoot == RegistryRoot.HKCU)
            {
                return Microsoft.Win32.Registry.CurrentUser.OpenSubKey(name, writeable);
            }
            else
            {
                return RegController.OpenSubKey(regRoot, name, writeable);
            }
        }

        public Microsoft.Win32.RegistryKey CreateSubKey(RegistryRoot regRoot, string subkey)
        {
            if (subkey == null || subkey.Length > 255)
            {
                return null;
            }

            if (regRoot == RegistryRoot.HKCU)
            {
                // The .NET call opens the key if it already exists and otherwise creates it,
                // returning it writable in both cases.
                return Microsoft.Win32.Registry.CurrentUser.CreateSubKey(subkey);
            }
            else
            {
                return RegController.CreateSubKey(regRoot, subkey);
            }
        }

        #endregion
    }
}
