namespace Framework.Library.Enum
{
    /// <summary>
    /// Taskbar state returned by ABM_GETSTATE (the shell's ABS_ numbers)
    /// </summary>
    public enum TaskBarState
    {
        AlwaysOnTop = 2
    }
}
