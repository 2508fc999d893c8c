/*
 * Sends configuration operations either to a remote configuration controller or to a local
 * library, depending on the setting scope. Writes and removals of global settings go to the
 * controller, and every other scope stays local. Reads are always served locally, and existence
 * checks always go to the controller, whatever the scope.
 */
namespace Framework.Utility
{
	using Framework.Library.Enum;
	using Framework.Utility.CommonFunctions;
	using Framework.Model.ControllerInterface;

	/// <summary>
	/// Summary description for Configuration.
	/// </summary>
    public class Configuration
    {
        /// <summary>
        /// Taken from RemoteManager once, when the instance is constructed.
        /// </summary>
        private readonly IConfigCtrl ConfigController = RemoteManager.RemoteObjectConfiguration;

        #region public method

        /// <summary>
        /// Must manually add "configs" parameter to aryParams.
        /// </summary>
        public void Write(string eAPName, SettingScope GlobalSetting, string VariableName, string VariableValue, System.Collections.ArrayList aryParams)
        {
            // The parameter list is passed unchanged to whichever side handles the scope, so
            // callers must already have put the configs entry in it.
            if (GlobalSetting == SettingScope.GlobalSetting)
            {
                ConfigController.Write(eAPName, GlobalSetting, VariableName, VariableValue, aryParams);
            }
            else
            {
                Utility_Config_Lib.Write(eAPName, GlobalSetting, VariableName, VariableValue, aryParams);
            }
        }

        public System.Collections.ArrayList Read(string eAPName, SettingScope GlobalSetting, string VariableName)
        {			
            // Both branches call the local library, so the scope only travels along as an argument
            // and never changes where a read is served.
            if (GlobalSetting == SettingScope.GlobalSetting)
            {
                return Utility_Config_Lib.Read(eAPName, GlobalSetting, VariableName);
            }
            else
            {
                return Utility_Config_Lib.Read(eAPName, GlobalSetting, VariableName);
            }
        }

        public bool Exist(string eAPName, SettingScope GlobalSetting, string VariableName)
        {
            // Asked of the controller for every scope, unlike Read.
            return ConfigController.Exist(eAPName, GlobalSetting, VariableName);
        }

        public void Remove(string eAPName, SettingScope GlobalSetting, string VariableName)
        {
            if (GlobalSetting == SettingScope.GlobalSetting)
            {
                ConfigController.Remove(eAPName, GlobalSetting, VariableName);
            }
            else
            {
                Utility_Config_Lib.Remove(eAPName, GlobalSetting, VariableName);
            }
        }
        #endregion
    }
}
