namespace Framework.Library.Enum
{
    /// <summary>
    /// BIOS password kind
    /// </summary>
    public enum PasswordType
    {
        User = 0,
        Supervisor = 1
    }
}
