using System.Collections;
using Framework.Library.Enum;

namespace Framework.Model.ControllerInterface
{
    /// <summary>
    /// The service's configuration controller: eAP settings that need the service's rights
    /// </summary>
    public interface IConfigCtrl
    {
        void Write(string eAPName, SettingScope GlobalSetting, string VariableName, string VariableValue, ArrayList aryParams);
        bool Exist(string eAPName, SettingScope GlobalSetting, string VariableName);
        void Remove(string eAPName, SettingScope GlobalSetting, string VariableName);
    }
}
