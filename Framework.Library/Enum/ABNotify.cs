namespace Framework.Library.Enum
{
    /// <summary>
    /// Notifications the shell sends to an appbar (the shell's ABN_ numbers)
    /// </summary>
    public enum ABNotify
    {
        ABN_STATECHANGE = 0,
        ABN_POSCHANGED = 1,
        ABN_FULLSCREENAPP = 2,
        ABN_WINDOWARRANGE = 3
    }
}
