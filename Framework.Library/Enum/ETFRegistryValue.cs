namespace Framework.Library.Enum
{
    /// <summary>
    /// Value names under the framework key
    /// </summary>
    public enum ETFRegistryValue
    {
        ERProtection = 0,
        PDATA = 1,
        HDATA = 2
    }
}
