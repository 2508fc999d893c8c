namespace Framework.Library.Enum
{
    /// <summary>
    /// Registry root
    /// </summary>
    public enum RegistryRoot
    {
        HKCU = 0,
        HKLM = 1
    }
}
