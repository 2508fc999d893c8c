namespace Framework.Library.Enum
{
    /// <summary>
    /// Result of a single instance check
    /// </summary>
    public enum SingleInstanceCheck
    {
        PASS = 0,
        Fail = 1
    }
}
