namespace Framework.Library.Enum
{
    /// <summary>
    /// How a process is run: waiting for it to end, or not
    /// </summary>
    public enum ProcessRunType
    {
        Sync = 0,
        Async = 1
    }
}
