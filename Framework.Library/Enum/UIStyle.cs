namespace Framework.Library.Enum
{
    /// <summary>
    /// UI theme of the eAPs
    /// </summary>
    public enum UIStyle
    {
        SystemDefault = 0,
        WindowsXPStyle = 1
    }
}
