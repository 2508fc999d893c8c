namespace Framework.Library.Enum
{
    /// <summary>
    /// Severity of a notification
    /// </summary>
    public enum NotifySeverity
    {
        Information = 0,
        Warning = 1,
        Error = 2
    }
}
