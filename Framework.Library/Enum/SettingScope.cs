namespace Framework.Library.Enum
{
    /// <summary>
    /// Scope of an eAP setting: machine-wide or for the current user
    /// </summary>
    public enum SettingScope
    {
        GlobalSetting = 0,
        UserSetting = 1
    }
}
