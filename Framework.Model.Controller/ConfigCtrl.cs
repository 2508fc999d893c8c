/*
 * Makes configuration storage reachable as a remoted object. Write, Exist and Remove pass their
 * arguments unchanged to the matching static Utility_Config_Lib methods, including Write's
 * aryParams list. The rules for names, scopes and values are therefore entirely those of that
 * library.
 */
using System;
using System.Collections;
using Framework.Library.Enum;
using Framework.Model.ControllerInterface;
using Framework.Utility.CommonFunctions;

namespace Framework.Model.Controller
{
    public class ConfigCtrl : MarshalByRefObject, IConfigCtrl
    {
        public void Write(string eAPName, SettingScope GlobalSetting, string VariableName, string VariableValue, ArrayList aryParams)
        {
            Utility_Config_Lib.Write(eAPName, GlobalSetting, VariableName, VariableValue, aryParams);
        }

        public bool Exist(string eAPName, SettingScope GlobalSetting, string VariableName)
        {
            return Utility_Config_Lib.Exist(eAPName, GlobalSetting, VariableName);
        }

        public void Remove(string eAPName, SettingScope GlobalSetting, string VariableName)
        {
            Utility_Config_Lib.Remove(eAPName, GlobalSetting, VariableName);
        }
    }
}
