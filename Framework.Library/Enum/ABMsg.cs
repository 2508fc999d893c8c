namespace Framework.Library.Enum
{
    /// <summary>
    /// Appbar messages sent to the shell (the shell's ABM_ numbers)
    /// </summary>
    public enum ABMsg
    {
        ABM_NEW = 0,
        ABM_REMOVE = 1,
        ABM_QUERYPOS = 2,
        ABM_GETSTATE = 4,
        ABM_ACTIVATE = 6,
        ABM_WINDOWPOSCHANGED = 9
    }
}
