namespace Framework.Library.Enum
{
    /// <summary>
    /// Kind of machine the bar runs on; only a commercial machine has the show tab
    /// </summary>
    public enum ComputerType
    {
        CONSUMER = 0,
        COMMERCIAL = 1
    }
}
