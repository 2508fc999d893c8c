/*
 * The BIOS functions that Utility_Int15_Lib hands out, implemented by Int15Funcs over the BIOS
 * driver. The boolean setters report whether the driver accepted the write.
 */
using Framework.Library.Enum;

namespace Framework.Utility.CommonFunctions
{
    /// <summary>
    /// The BIOS functions (INT 15h) that the eAPs call
    /// </summary>
    public interface Int15Interface
    {
        /// <summary>
        /// Raised from the polling timer's thread-pool thread, not the UI thread.
        /// </summary>
        event OBRPushedEventHandler OnOBRPushedEvent;

        byte[] GetSerPortState(int indOfSerPort);
        int GetParPortState(int indOfParPort);
        bool EnDisablePassword(bool bEnable, PasswordType PasswordType);
        bool CheckPasswordExistence(PasswordType PasswordType);
        bool SetPassword(PasswordType PasswordType, string strPassword);
        bool CheckPassword(PasswordType PasswordType, string strPassword);
        bool RemoveBIOSPassword(PasswordType PasswordType);
        /// <summary>
        /// Ends at the first 255 entry.
        /// </summary>
        int[] GetBootSequence();
        bool SetBootSequence(int[] aryBootSequence);
        string GetAssetTag();
        bool SetAssetTag(string AssetTag);
        bool GetFastBootStatus();
        bool SetFastBootStatus(bool FastBootStatus);
        bool GetD2DEnableStatus();
        bool EnableOBREvent(bool bEnable);
        int GetOBRState();
        void ClearOBRState();
    }
}
