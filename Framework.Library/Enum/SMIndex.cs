namespace Framework.Library.Enum
{
    /// <summary>
    /// GetSystemMetrics indexes (the SM_ numbers)
    /// </summary>
    public enum SMIndex
    {
        SM_CXSCREEN = 0
    }
}
