namespace Framework.Library.Enum
{
    /// <summary>
    /// Least severity a logger writes
    /// </summary>
    public enum LogSeverityLevel
    {
        Debug = 0,
        Info = 1,
        Warn = 2,
        Error = 3,
        Fatal = 4
    }
}
