namespace Framework.Library.Enum
{
    /// <summary>
    /// Screen DPI setting
    /// </summary>
    public enum DPISetting
    {
        NormalFonts = 0,
        LargeFonts = 1,
        CustomFonts = 2
    }
}
