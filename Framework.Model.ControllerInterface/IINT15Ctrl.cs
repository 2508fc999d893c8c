using Framework.Library.Enum;

namespace Framework.Model.ControllerInterface
{
    /// <summary>
    /// The service's BIOS controller, reaching the BIOS through WMI
    /// </summary>
    public interface IINT15Ctrl
    {
        /// <summary>Raised when the OBR (one button recovery) key is pushed</summary>
        event OnOBRPushedEventHandler OnOBRPushed;

        bool GetInt15Instance();
        bool CheckPasswordExistence(PasswordType PasswordType);
        bool SetPassword(PasswordType PasswordType, string strPassword);
        bool CheckPassword(PasswordType PasswordType, string strPassword);
        bool RemoveBIOSPassword(PasswordType PasswordType);
        int[] GetBootSequence();
        bool SetBootSequence(int[] aryBootSequence);
        string GetAssetTag();
        bool SetAssetTag(string AssetTag);
        bool GetFastBootStatus();
        bool SetFastBootStatus(bool FastBootStatus);
        bool GetD2DEnableStatus();
        bool EnableOBREvent(bool bEnable);
    }
}
